using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fenlevio.ServiceFramework.Messaging;
using TorvaZa.Client.Services.Query;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.Client.Services.Query.Common;
using TorvaZa.ServiceFramework.DataTypes;
using Xunit;

namespace ClientServices.Tests
{
    /// <summary>
    /// Queries built with 050's builders, run by the provider that QueryProviderFactory loads
    /// (TELVEVIO.ViewDesigner.DIB.Data), through the rasf-dotnet client proxy to the Resource
    /// Service stand-in hosted by the stand-in kernel.
    /// </summary>
    public class QueryTests
    {
        public QueryTests()
        {
            ResourceServiceStandIn.Tables["Tags"] = new[]
            {
                Row("Start_PB", "BOOL", "line 1"), Row("Stop_PB", "BOOL", "line 1"), Row("Motor1_Speed", "REAL", "line 1"),
                Row("Motor2_Speed", "REAL", "line 2"), Row("Motor1_Run", "BOOL", "line 1"), Row("Count", "DINT", "line 1"),
            }.ToList();
        }

        private static Dictionary<string, string> Row(string name, string dataType, string description)
        {
            return new Dictionary<string, string> { { "Name", name }, { "Data Type", dataType }, { "Description", description } };
        }

        private static ColumnConfigMapItem Column(string column, string field, SortDirection direction, int sortIndex)
        {
            return new ColumnConfigMapItem.CreateBuilder().SetColumn(column).SetSortDirection(direction).SetSortIndex(sortIndex)
                .AddFieldItem(new FieldConfigItem.CreateBuilder().SetFieldType(FieldType.Property).SetField(field).Build()).Build();
        }

        private static QueryResponse Run(QueryRequest request, TSObservableCollection<DataItemBase> result)
        {
            IQuery query = QueryProviderFactory.Instance().Create();
            query.Initialize(UUID.CreateBuilder().SetHi(1).SetLo(2).Build(), UUID.CreateBuilder().SetHi(3).SetLo(4).Build(), "en-US");
            QueryResponse response = null;
            ManualResetEvent done = new ManualResetEvent(false);
            query.DataLoadComplete += (sender, e) => { response = (QueryResponse)sender; done.Set(); };
            query.Execute(request, result);
            Assert.True(done.WaitOne(10000));
            query.Shutdown();
            return response;
        }

        [Fact]
        public void QueryWithConditionSortingAndPagingComesBackThroughTheRpcClient()
        {
            // (Type = BOOL or Name contains "motor") and Description contains "line 1",
            // sorted by Type ascending, then by Tag descending; pages of 2.
            QueryConditionConfig condition = new QueryConditionConfig.CreateBuilder()
                .AddConditionItem(new QueryConditionItem.CreateBuilder()
                    .AddConditionItem(new QueryConditionItem.CreateBuilder().SetIdentifier("Type").SetIsIdentifierColumnConfigKey(true).SetValue("bool").SetIsExactMatch(true).SetLogicOperator(LogicOperatorType.OR).Build())
                    .AddConditionItem(new QueryConditionItem.CreateBuilder().SetIdentifier("Name").SetValue("motor").Build())
                    .Build())
                .AddConditionItem(new QueryConditionItem.CreateBuilder().SetIdentifier("Description").SetValue("line 1").Build())
                .Build();
            ColumnConfig columns = new ColumnConfig.CreateBuilder()
                .AddColumnMapItem(Column("Tag", "Name", SortDirection.Descending, 2))
                .AddColumnMapItem(Column("Type", "Data Type", SortDirection.Ascending, 1))
                .Build();
            List<string> chunks = new List<string>();
            QueryRequest request = new QueryRequest.CreateBuilder()
                .SetPredefinedQuery(PredefinedQueryType.Tags).SetCondition(condition).SetColumnConfig(columns)
                .SetInitialLoadCallback((items, total) => chunks.Add("initial " + total + ": " + string.Join(",", items.Select(i => i.GetStringMapValue("Tag")))))
                .SetInitialLoadChunkSize(2).SetInitialLoadTotalItemSize(2)
                .SetFinalLoadCallback((items, total) => chunks.Add("final " + total + ": " + string.Join(",", items.Select(i => i.GetStringMapValue("Tag")))))
                .SetFinalLoadChunkSize(2)
                .Build();
            TSObservableCollection<DataItemBase> result = new TSObservableCollection<DataItemBase>();

            QueryResponse response = Run(request, result);

            Assert.Null(response.GetException);
            Assert.Equal(new[] { "initial 4: Stop_PB,Start_PB", "final 4: Motor1_Run,Motor1_Speed" }, chunks);
            Assert.Equal(new[] { "Stop_PB", "Start_PB", "Motor1_Run", "Motor1_Speed" }, result.Select(i => i.CommonName));
            Assert.Equal(4, response.GetTotalItemCount);
        }

        [Fact]
        public void LeafConditionsNeedIdentifierAndValueWhileGroupsDropThem()
        {
            Assert.Throws<QueryConditionException>(() => new QueryConditionItem.CreateBuilder().SetValue("x").Build());
            Assert.Throws<QueryConditionException>(() => new QueryConditionItem.CreateBuilder().SetIdentifier("Name").Build());
            QueryConditionItem leaf = new QueryConditionItem.CreateBuilder().SetIdentifier("Name").SetValue("").Build();
            QueryConditionItem group = new QueryConditionItem.CreateBuilder().SetIdentifier("Name").SetValue("x").AddConditionItem(leaf).Build();
            Assert.Equal("", group.GetIdentifier);
            Assert.Equal("", group.GetValue);
        }

        [Fact]
        public void ConditionOnAColumnKeyThatIsNoColumnIsRejected()
        {
            QueryConditionConfig condition = new QueryConditionConfig.CreateBuilder()
                .AddConditionItem(new QueryConditionItem.CreateBuilder().SetIdentifier("Tag").SetIsIdentifierColumnConfigKey(true).SetValue("x").Build())
                .Build();
            QueryRequest request = new QueryRequest.CreateBuilder().SetPredefinedQuery(PredefinedQueryType.Tags).SetCondition(condition)
                .SetColumnConfig(new ColumnConfig.CreateBuilder().AddColumnMapItem(Column("Type", "Data Type", SortDirection.None, 0)).Build())
                .Build();
            IQuery query = QueryProviderFactory.Instance().Create();
            query.Initialize(UUID.CreateBuilder().SetHi(1).SetLo(2).Build(), UUID.CreateBuilder().SetHi(3).SetLo(4).Build(), "en-US");

            QueryException error = Assert.Throws<QueryException>(() => query.Execute(request, new TSObservableCollection<DataItemBase>()));

            Assert.Equal(QueryException.ErrorInfoType.QueryRequestValidationError, error.ErrorInfoCode);
            Assert.False(query.IsBusy());
            query.Shutdown();
        }

        [Theory]
        [InlineData(3, 2, true, true, 0)]   // initial chunk larger than the initial total
        [InlineData(2, 4, false, false, 0)] // initial sizes without the initial callback
        [InlineData(0, 0, true, false, 0)]  // initial callback without the final one
        [InlineData(0, 0, false, true, 0)]  // final callback without the initial one
        [InlineData(0, 0, false, false, 5)] // final chunk size without the final callback
        public void PagingSizesNeedTheirCallbacks(int initialChunk, int initialTotal, bool initialCallback, bool finalCallback, int finalChunk)
        {
            QueryRequest.CreateBuilder builder = new QueryRequest.CreateBuilder()
                .SetInitialLoadChunkSize(initialChunk).SetInitialLoadTotalItemSize(initialTotal).SetFinalLoadChunkSize(finalChunk);
            if (initialCallback) builder.SetInitialLoadCallback((items, total) => { });
            if (finalCallback) builder.SetFinalLoadCallback((items, total) => { });

            QueryException error = Assert.Throws<QueryException>(() => builder.Build());

            Assert.Equal(QueryException.ErrorInfoType.QueryRequestValidationError, error.ErrorInfoCode);
        }

        [Fact]
        public void CancelStopsLoadingBeforeTheNextChunk()
        {
            IQuery query = QueryProviderFactory.Instance().Create();
            query.Initialize(UUID.CreateBuilder().SetHi(1).SetLo(2).Build(), UUID.CreateBuilder().SetHi(3).SetLo(4).Build(), "en-US");
            QueryResponse response = null;
            ManualResetEvent done = new ManualResetEvent(false);
            query.DataLoadComplete += (sender, e) => { response = (QueryResponse)sender; done.Set(); };
            QueryRequest request = new QueryRequest.CreateBuilder().SetPredefinedQuery(PredefinedQueryType.Tags)
                .SetInitialLoadCallback((items, total) => Assert.True(query.Cancel())).SetInitialLoadChunkSize(2).SetInitialLoadTotalItemSize(4)
                .SetFinalLoadCallback((items, total) => { })
                .Build();
            TSObservableCollection<DataItemBase> result = new TSObservableCollection<DataItemBase>();

            query.Execute(request, result);

            Assert.True(done.WaitOne(10000));
            Assert.True(response.IsCancelled);
            Assert.Equal(2, result.Count);
            Assert.False(query.Cancel());
            query.Shutdown();
        }
    }
}
