using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Fenlevio.ServiceFramework.Messaging;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.Logging;
using TorvaZa.ServiceFramework.DataTypes;

namespace TorvaZa.Client.Services.Query
{
    /// <summary>
    /// The Query Service Provider that QueryProviderFactory creates by default. Each QueryRequest
    /// goes to the Query operation of the Resource Service through a rasf-dotnet client proxy, one
    /// call per chunk, on a pool thread; the items that come back are added to the result
    /// collection and handed to the chunk callbacks, and DataLoadComplete then carries the
    /// QueryResponse as its sender.
    /// </summary>
    public class Query : IQuery
    {
        public const string ResourceServiceID = "ResourceService";

        private const int QueryOperation = 0;

        private static readonly ServiceMethod[] Methods =
        {
            new ServiceMethod(QueryOperation, "Query", "RequestResponse", PropertyBag.DefaultInstance, null)
        };

        private readonly object _lock = new object();
        private ClientProxy _proxy;
        private UUID _packageContext;
        private UUID _projectContext;
        private string _locale;
        private ResourceServiceType _resourceServiceType;
        private bool _busy;
        private bool _cancelRequested;

        public event PropertyChangedEventHandler DataLoadComplete;

        public void SetResourceServiceType(ResourceServiceType resourceServiceType)
        {
            _resourceServiceType = resourceServiceType;
        }

        public void Initialize(UUID packageContext, UUID projectContext, string locale)
        {
            if (packageContext == null || !packageContext.IsInitialized || projectContext == null || !projectContext.IsInitialized || string.IsNullOrEmpty(locale))
            {
                throw Error("Initialize needs a package context, a project context and a locale.", null, QueryException.ErrorInfoType.QueryInitializeValidationError);
            }
            LogWrapper.DibQueryStartUpLog.Info("Connecting to the Resource Service (" + _resourceServiceType + ").");
            ClientProxy proxy = new ClientProxy();
            try
            {
                Framework.instance().initializeProxy(proxy, ResourceServiceID, Methods, new ProxyOptions().Map);
            }
            catch (MessagingException ex)
            {
                throw Error("Connecting to the Resource Service failed: " + ex.Message, ex, QueryException.ErrorInfoType.QueryInitializationError);
            }
            lock (_lock)
            {
                _proxy = proxy;
                _packageContext = packageContext;
                _projectContext = projectContext;
                _locale = locale;
            }
        }

        public bool Cancel()
        {
            lock (_lock)
            {
                if (!_busy)
                {
                    return false;
                }
                _cancelRequested = true;
                return true;
            }
        }

        public bool IsBusy()
        {
            lock (_lock)
            {
                return _busy;
            }
        }

        public void Shutdown()
        {
            lock (_lock)
            {
                if (_proxy != null)
                {
                    _proxy.close();
                    _proxy = null;
                }
            }
        }

        public void Execute(QueryRequest queryRequest, IObservableCollection<DataItemBase> collectionResult)
        {
            ClientProxy proxy;
            PropertyBag query;
            lock (_lock)
            {
                if (_proxy == null)
                {
                    throw Error("Initialize must be called before Execute.", null, QueryException.ErrorInfoType.QueryInitializationError);
                }
                if (_busy)
                {
                    throw Error("The query service provider is still busy with another request.", null, QueryException.ErrorInfoType.InternalQSPError);
                }
                query = QueryBag(queryRequest);
                proxy = _proxy;
                _busy = true;
                _cancelRequested = false;
            }
            ThreadPool.QueueUserWorkItem(state => Load(proxy, queryRequest, query, collectionResult));
        }

        /// <summary>
        /// Loads chunk after chunk: while fewer than the initial total are loaded, chunks of the
        /// initial size go to the initial callback, then chunks of the final size to the final
        /// callback; a size of 0 takes the rest of its phase in one call. Without callbacks all
        /// items come in one call. A cancel takes effect before the next chunk.
        /// </summary>
        private void Load(ClientProxy proxy, QueryRequest request, PropertyBag query, IObservableCollection<DataItemBase> collection)
        {
            int loaded = 0;
            int total = -1;
            bool cancelled = false;
            Exception error = null;
            try
            {
                while (total < 0 || loaded < total)
                {
                    lock (_lock)
                    {
                        cancelled = _cancelRequested;
                    }
                    if (cancelled)
                    {
                        break;
                    }
                    bool initial = request.GetInitialLoadCallback != null && loaded < request.GetInitialLoadTotalItemSize;
                    int count = initial ? request.GetInitialLoadTotalItemSize - loaded : 0;
                    int chunkSize = initial ? request.GetInitialLoadChunkSize : request.GetFinalLoadChunkSize;
                    if (chunkSize > 0 && (count == 0 || chunkSize < count))
                    {
                        count = chunkSize;
                    }
                    List<DataItemBase> items = Fetch(proxy, request, query, loaded, count, out total);
                    if (items.Count == 0)
                    {
                        break;
                    }
                    loaded += items.Count;
                    collection.AddRange(items);
                    QueryInitialChunkLoadCallback initialCallback = request.GetInitialLoadCallback;
                    QueryFinalChunkLoadCallback finalCallback = request.GetFinalLoadCallback;
                    if (initial)
                    {
                        initialCallback(items, total);
                    }
                    else if (finalCallback != null)
                    {
                        finalCallback(items, total);
                    }
                }
            }
            catch (Exception ex)
            {
                error = ex is QueryException ? ex : Error("The query failed: " + ex.Message, ex, QueryException.ErrorInfoType.ResourceServiceResponseError);
            }
            QueryResponse response = new QueryResponse.CreateBuilder()
                .SetQueryRequest(request)
                .SetTotalItemCount(loaded)
                .SetIsCancelled(cancelled)
                .SetException(error)
                .Build();
            lock (_lock)
            {
                _busy = false;
                _cancelRequested = false;
            }
            PropertyChangedEventHandler handler = DataLoadComplete;
            if (handler != null)
            {
                handler(response, new PropertyChangedEventArgs("DataLoadComplete"));
            }
        }

        private List<DataItemBase> Fetch(ClientProxy proxy, QueryRequest request, PropertyBag query, int offset, int count, out int total)
        {
            PropertyBag page = PropertyBag.CreateBuilder(query)
                .AddPropertyValues(Property("offset", Int(offset)))
                .AddPropertyValues(Property("count", Int(count)))
                .Build();
            PropertyBag answer = proxy.invokeAsync<PropertyBag>(QueryOperation, page, null).Get();
            total = answer.PropertyValuesList.Where(p => p.Key == "total").Select(p => p.Value.IntegerValue).FirstOrDefault();
            List<DataItemBase> items = new List<DataItemBase>();
            foreach (PropertyBag.Types.Property row in answer.PropertyValuesList.Where(p => p.Key == "item"))
            {
                items.Add(DataItem(PropertyBag.ParseFrom(row.Value.BytesValue), request.GetColumnConfig));
            }
            return items;
        }

        /// <summary>
        /// The parts of the request that every chunk sends: the predefined query, the context, the
        /// condition items, and the sort keys, which are the columns with a sort direction in the
        /// order of their sort index.
        /// </summary>
        private PropertyBag QueryBag(QueryRequest request)
        {
            PropertyBag.Builder bag = PropertyBag.CreateBuilder()
                .AddPropertyValues(Property("query", Str(request.GetPredefinedQuery.ToString())))
                .AddPropertyValues(Property("package", AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.UUID_VALUE).SetUuidValue(_packageContext)))
                .AddPropertyValues(Property("project", AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.UUID_VALUE).SetUuidValue(_projectContext)))
                .AddPropertyValues(Property("locale", Str(_locale)));
            if (request.HasCondition)
            {
                foreach (QueryConditionItem item in request.GetConditionConfig.GetQueryConditionItems)
                {
                    bag.AddPropertyValues(Property("condition", Bytes(ConditionBag(item, request.GetColumnConfig))));
                }
            }
            if (request.HasColumnConfig)
            {
                foreach (ColumnConfigMapItem column in request.GetColumnConfig.GetColumnMapItems.Where(c => c.GetSortDirection != SortDirection.None).OrderBy(c => c.GetSortIndex))
                {
                    string key = column.GetSortDirection == SortDirection.Descending ? "sortDescending" : "sortAscending";
                    bag.AddPropertyValues(Property(key, Str(Field(column))));
                }
            }
            return bag.Build();
        }

        /// <summary>
        /// A group item carries its children, a leaf its identifier, value and match kind; an
        /// identifier that is a column config key is replaced by the field of that column.
        /// </summary>
        private static PropertyBag ConditionBag(QueryConditionItem item, ColumnConfig columnConfig)
        {
            PropertyBag.Builder bag = PropertyBag.CreateBuilder();
            if (item.GetQueryConditionItems.Count > 0)
            {
                foreach (QueryConditionItem child in item.GetQueryConditionItems)
                {
                    bag.AddPropertyValues(Property("condition", Bytes(ConditionBag(child, columnConfig))));
                }
            }
            else
            {
                string identifier = item.GetIdentifier;
                if (item.IsIdentifierColumnConfigKey)
                {
                    ColumnConfigMapItem column = columnConfig == null ? null : columnConfig.GetColumnMapItem(identifier);
                    if (column == null)
                    {
                        throw Error("The condition identifier '" + identifier + "' is no column of the column config.", null, QueryException.ErrorInfoType.QueryRequestValidationError);
                    }
                    identifier = Field(column);
                }
                bag.AddPropertyValues(Property("identifier", Str(identifier)));
                if (!string.IsNullOrEmpty(item.GetAlternateIdentifier))
                {
                    bag.AddPropertyValues(Property("alternate", Str(item.GetAlternateIdentifier)));
                }
                bag.AddPropertyValues(Property("value", Str(item.GetValue)))
                   .AddPropertyValues(Property("exact", AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.BOOL_VALUE).SetBoolValue(item.IsExactMatch)));
            }
            bag.AddPropertyValues(Property("operator", Str(item.GetLogicOperator.ToString())));
            return bag.Build();
        }

        /// <summary>The DIB field of a column: its first field item's field, or a list's first column.</summary>
        private static string Field(ColumnConfigMapItem column)
        {
            FieldConfigItem field = column.GetFieldItems[0];
            return field.GetFieldType == FieldType.List ? field.GetField.Split(new[] { field.GetSeparator }, StringSplitOptions.None)[0] : field.GetField;
        }

        /// <summary>
        /// The row's fields become string map entries; each configured column then gets the value of
        /// its first field item that the row has: a property (or its alternate), a column, or a list
        /// of columns joined by the separator, formatted by the transformation pattern if one is set.
        /// </summary>
        private static DataItemBase DataItem(PropertyBag row, ColumnConfig columnConfig)
        {
            DataItemBase item = new DataItemBase();
            foreach (PropertyBag.Types.Property field in row.PropertyValuesList)
            {
                item.SetStringMapValue(field.Key, field.Value.StringValue);
            }
            if (columnConfig == null)
            {
                return item;
            }
            foreach (ColumnConfigMapItem column in columnConfig.GetColumnMapItems)
            {
                foreach (FieldConfigItem field in column.GetFieldItems)
                {
                    string value;
                    if (field.GetFieldType == FieldType.List)
                    {
                        string[] values = field.GetField.Split(new[] { field.GetSeparator }, StringSplitOptions.None)
                            .Select(item.GetStringMapValue).Where(v => v != null).ToArray();
                        value = values.Length == 0 ? null : string.Join(field.GetSeparator, values);
                    }
                    else
                    {
                        value = item.GetStringMapValue(field.GetField) ?? (field.GetFieldType == FieldType.Property ? item.GetStringMapValue(field.GetAlternateField) : null);
                        if (value != null && !string.IsNullOrEmpty(field.GetTransformationPattern))
                        {
                            value = string.Format(field.GetTransformationPattern, value);
                        }
                    }
                    if (value != null)
                    {
                        item.SetStringMapValue(column.GetColumn, value);
                        break;
                    }
                }
            }
            return item;
        }

        private static PropertyBag.Types.Property Property(string key, AnyValue.Builder value)
        {
            return PropertyBag.Types.Property.CreateBuilder().SetKey(key).SetValue(value.Build()).Build();
        }

        private static AnyValue.Builder Str(string value)
        {
            return AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.STRING_VALUE).SetStringValue(value);
        }

        private static AnyValue.Builder Int(int value)
        {
            return AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.INTEGER_VALUE).SetIntegerValue(value);
        }

        private static AnyValue.Builder Bytes(PropertyBag value)
        {
            return AnyValue.CreateBuilder().SetType(AnyValue.Types.ValueType.BYTES_VALUE).SetBytesValue(value.ToByteString());
        }

        private static QueryException Error(string message, Exception innerException, QueryException.ErrorInfoType errorCode)
        {
            LogWrapper.DibQueryGeneralLog.Error(message);
            return innerException == null ? new QueryException(message, errorCode) : new QueryException(message, innerException, errorCode);
        }
    }
}
