using System;
using System.Linq;
using System.Reflection;
using System.Text;

using TorvaZa.Logging;
using TorvaZa.Client.Services.Query.AbstractItem;

using TorvaZa.ServiceFramework.DataTypes;

namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// QueryRequest - A class to encapsulate the running of a query.
   /// A valid QueryRequest is list of predefined query enumeration and an optional QueryConditionConfig of child QueryConditionItems objects defining a block of the condition predicates to run against the database.
   /// This QueryRequest uses a Builder method to create an a deep immutable QueryRequest object and should not be created outside of using Builders and Visitors.
   /// </summary>
   public class QueryRequest
   {
   /// <summary>
      /// Reset the QueryRequest id if necessary.
      /// </summary>
       public static void ResetRequestID()
       {
           // The counter is static and shared by every builder, so resetting it lets new requests
           // reuse IDs already handed out.
           currentRequestID = 0;
       }

       #region properties
       /// <summary>
      /// The closed Enumeration to specify the collection to return
      /// </summary>
      /// <value>Return the predefined query type</value>
      public PredefinedQueryType GetPredefinedQuery { get; private set;}
      
      /// <summary>
      /// The conditions to apply to the query.
      /// Note: if you want to include the query condition predicates that are based on the column config file, set the QueryColumnConfigItems.IsIdentifierColumnConfigKey to true and 
      /// ensure that QueryColumnConfigItems.IsIdentifierColumnConfigKey value is valid in the config file.
      /// </summary>
      /// <value>The QueryConditionConfig (composite of QueryConditionItem objects</value>
      public QueryConditionConfig GetConditionConfig { get; private set;}
      
      /// <summary>
      /// The callback to use when loading the INITIAL chunk of data
      /// </summary>
      /// <value>The User initial chunk data load callback</value>
      public QueryInitialChunkLoadCallback GetInitialLoadCallback {get; private set;}

      /// <summary>
      /// The number of items in each INITIAL call back being returned
      /// </summary>
      /// <value> A size to contain the size of the chunks being returned in the InitialChunkLoad</value>
      public int GetInitialLoadChunkSize { get; private set;}

      /// <summary>
      /// The number of total data item records to return in the initial chunck
      /// </summary>
      /// <value> A size to contain the total number of items return in the InitialChunkLoad</value>
      public int GetInitialLoadTotalItemSize { get; private set;}

      /// <summary>
      /// The callback to use to load the FINAL chunk of data
      /// </summary>
      /// <value>The User final chunk data load callback</value>
      public QueryFinalChunkLoadCallback GetFinalLoadCallback {get; private set;}

      /// <summary>
      /// The number of items in each FINAL call back being returned
      /// </summary>
      /// <value> A size to contain the size of the chunks being returned in the FinalChunkLoad</value>
      public int GetFinalLoadChunkSize{get; private set;}
      
      /// <summary>
      /// A flag to specify whether to display MetaData for Bits and Properties like Owner, Data Type and Dimensions.
      /// If true, built in column will be replaced with Bit or Property specific MetaData columns: Owner, DimensionsCount etc.
      /// </summary>
      public bool GetDisplayMetaDataForBitsAndProperties{ get; private set;}
      
      /// <summary>
      /// Parent query object - use for hierarchical returns - for instance - all the tags in FactoryTalk Directory for a device other than root (null value)
      /// Valid for tags and member queries only (use visitor method)
      /// </summary>
      public UUID GetResourceParentType { get; private set;}

      /// <summary>
      /// Parent database id - use for hierarchical returns - for instance - all tags in FactoryTalk Directory for a device or DataLog other than root (null value).
      /// Valid for tags and member queries only (use visitor method)
      /// </summary>
      /// <returns>UUID for a dbid - database id from the Application Server schema.</returns>
      public UUID GetDataBaseID { get; set; }
      
      /// <summary>
      /// The key column mapping
      /// </summary>
      /// <value>The column configuration for customizing a query return in a device connect (column type may restrict use depending on system plugged into DIB) </value>
      public ColumnConfig GetColumnConfig { get; private set;}

      /// <summary>
      /// The Parent DataItemBase object for a non-root query
      /// </summary>
      public DataItemBase GetParentDataItemBase { get; private set;}

      #endregion
      
      #region dirty flags setters

      /// <summary>
      /// True if GetPredefinedQuery has a valid value; otherwise false
      /// </summary>
      /// <returns>true if GetPredefinedQuery has a valid value; otherwise false</returns>
      public bool HasPreDefinedQuery { get; private set;}

      /// <summary>
      /// True if GetCondition is set; otherwise false
      /// </summary>
      /// <returns>True if GetCondition is set; otherwise false</returns>
      public bool HasCondition { get; private set;}
      
      /// <summary>
      /// True if GetParentResourceType is set; otherwise false
      /// </summary>
      /// <returns>True if GetParentResourceType is set; otherwise false</returns>
      public bool HasParentResourceType { get; private set;}

      /// <summary>
      /// True if GetColumnBConfig is set; otherwise false
      /// </summary>
      /// <returns>True if GetKeyColumnMap is set; otherwise false</returns>
      public bool HasColumnConfig { get; private set;}
      
      /// <summary>
      /// True if GetParentDataItemBase is set; otherwise false
      /// </summary>
      /// <returns>True if GetParentDataItemBase is set; otherwise false</returns>
      public bool HasParentDataItemBase { get; private set;}
      #endregion
      #region constructor
      /// <summary>
      /// QueryRequestParameters constructor
      /// </summary>
      private QueryRequest()
      {
      }
      #endregion 
      
      /// <summary>
      /// Reads Hi and Lo directly, so a null uuid throws; ToString only calls it after a null
      /// check.
      /// </summary>
      public string UUIDToString(UUID uuid)
      {
         return "[hi:" + uuid.Hi.ToString() + " lo:" + uuid.Lo.ToString() + "]"; 
      }
      
      /// <summary>
      /// ToString
      /// </summary>
      /// <returns>string dump of object properties</returns>
      public override string ToString()
      {
         StringBuilder s = new StringBuilder();
         s.Append(" QueryRequest: ");
         // Leaves its "(" unclosed while the condition part closes with ")."; the dump is for
         // logging, not parsing.
         s.Append("     (RequestID: " + GetRequestID);
         s.Append("     (QueryType: " + GetPredefinedQuery.ToString());
         s.Append("     ParentResourceType: " + (GetResourceParentType == null ? "null" : UUIDToString(GetResourceParentType)));
         s.Append("     GetDisplayMetaDataForBitsAndProperties: " + GetDisplayMetaDataForBitsAndProperties.ToString());
         s.Append("     ParentDataItemBase: " + (GetParentDataItemBase == null ? "null" : GetParentDataItemBase.ToString()));
         s.Append("     Condition: " + (GetConditionConfig == null ? "null" : GetConditionConfig.ToString()) + ").");
         
         return s.ToString() ;
      }
      #region CreateBuilder
      /// <summary>
      /// QueryRequestParameters Create Builder
      /// </summary>
      public class CreateBuilder
      {
      #region properties
      /// <summary>
      /// PredefinedQueries Enumeration
      /// </summary>
      /// <value>predefined query enumeration</value>
      private PredefinedQueryType _predefinedQuery { get; set;}
      
      /// <summary>
      /// A query condition config of all the child query condition items to apply to the query.
      /// </summary>
      /// <value>A QueryConditionConfig object of child query conditions</value>
      private QueryConditionConfig _conditionConfig { get; set;}
      
      /// <summary>
      /// The callback to use when loading the INITIAL chunk of data
      /// </summary>
      /// <value>The User initial chunk data load callback</value>
      private QueryInitialChunkLoadCallback _initialLoadCallback { get; set;}

      /// <summary>
      /// The number of items in each INITIAL call back being returned
      /// </summary>
      /// <value> A size to contain the size of the chunks being returned in the InitialChunkLoad</value>
      private int _initialLoadChunkSize { get; set;}

      /// <summary>
      /// The number of total data item records to return in the initial chunck
      /// </summary>
      /// <value> A size to contain the total number of items return in the InitialChunkLoad</value>
      private int _initialLoadTotalItemSize { get; set;}

      /// <summary>
      /// The callback to use to load the FINAL chunk of data
      /// </summary>
      /// <value>The User final chunk data load callback</value>
      private QueryFinalChunkLoadCallback _finalLoadCallback { get; set;}

      /// <summary>
      /// The number of items in each FINAL call back being returned
      /// </summary>
      /// <value> A size to contain the size of the chunks being returned in the FinalChunkLoad</value>
      private int _finalLoadChunkSize{ get; set;}
      
      /// <summary>
      /// An flag used to incidate whether to return column Owner, DataType and Dimensions for Bits and Properties
      /// </summary>
      /// <value>True if querying for infomation on Bits and Properties, otherwise false</value>
      private bool _displayMetaDataForBitsAndProperties{ get; set; }
      
      /// <summary>
      /// A Resource Type object indicating the parent resource type hierarchy to return - for instance - all the tags in FactoryTalk Directory for a device other than root (null value) 
      /// Valid for tags and member queries only (use visitor method)
      /// </summary>
      private UUID _parentResourceType { get; set;}

      /// <summary>
      /// A database id  indicating the parent resource database id hierarchy to return - for instance - all the tags in FactoryTalk Directory for a device or DataLog other than root (null value)
      /// Valid for tags and member queries only (use visitor method)
      /// </summary>
      private UUID _dataBaseID { get; set;}
      
      /// <summary>
      /// A key to column map to transform cell items in return set to Keys defined in options file.
      /// </summary>
      private ColumnConfig _columnConfig { get; set;}
      
      /// <summary>
      /// A DatatItemBase item from which to query its select child items
      /// </summary>
      /// <value>A valid DataItemBase object as a PackageItem, ProjectItem, ProjectTagItem etc.</value>
      private DataItemBase _parentDataItemBase { get; set;}
      
      /// <summary>
      /// The database page size per query
      /// Hidden from clients
      /// </summary>
      private int _pageSize { get; set;}

      /// <summary>
      /// Sets true if GetPredefinedQuery is set; otherwise false.
      /// </summary>
      private bool _hasPredefinedQuery { get; set;}

      /// <summary>
      /// Sets true if GetConditionItems is set; otherwise false
      /// </summary>
      private bool _hasCondition { get; set;}
        
      /// <summary>
      /// Sets true if GetParentResourceType is set; otherwise false
      /// </summary>
      private bool _hasParentResourceType { get; set;}

      /// <summary>
      /// Sets true if GetColumnBConfig is set; otherwise false
      /// </summary>
      private bool _hasColumnConfig { get; set;}
      
      /// <summary>
      /// Sets true if GetParentRequest is set; otherwise false
      /// </summary>
      private bool _hasParentDataItemBase{ get; set;}
      #endregion
      
      #region setters
      /// <summary>
      /// A closed Enumeration indicating the predefined collection to return
      /// </summary>
      /// <param name="predefinedQuery">The predefined type of query to return</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetPredefinedQuery(PredefinedQueryType predefinedQuery)
      {
         _predefinedQuery = predefinedQuery;
         return this;
      }
      
      /// <summary>
      /// Returns the set predefined type of query to run
      /// </summary>
      /// <returns>the set predefined type of query to run</returns>
      public PredefinedQueryType GetPredefinedQuery()
      {
        return this._predefinedQuery;
      }

      /// <summary>
      /// The condition items for querying.
      /// </summary>
      /// <param name="condition">An object containing a list of 1..n QueryConditionItem condition pairs.</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetCondition(QueryConditionConfig condition = null)
      {
         this._conditionConfig = condition;
         return this;
      }
      
      /// <summary>
      /// Returns the QueryConditionConfig object
      /// </summary>
      /// <returns>The QueryConditionConfig object</returns>
      public QueryConditionConfig GetCondition()
      {
        return this._conditionConfig;
      }

      /// <summary>
      /// Set callback delegate that provides the mechanism to handle, process and display the data in the initial chunk of data items to be returned by the query. 
      /// Must be accompanied by SetInitialLoadChunkSize and SetInitialLoadTotalItemSize methods and a SetFinalLoadChunkCallback method to process the FINAL data items.
      /// <param name="delegateItem">Callback delegate for processing the INITIAL chunk data items to be returned.</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetInitialLoadCallback(QueryInitialChunkLoadCallback delegateItem = null)
      {
         this._initialLoadCallback = delegateItem;
         return this;         
      }
      
      /// <summary>
      /// The number of items per chunk to return in the InitialChunkLoad callback
      /// <param name="size">The size of the INITIAL load chuck to return</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetInitialLoadChunkSize(int size=0)
      {
         this._initialLoadChunkSize = size;
         return this;
      }
      
      /// <summary>
      /// The total number of items to return in the InitialChunkLoad callback - mandatory if InitialChunkLoadChunkSize used.
      /// This represents the data items in the load not the total query count of items
      /// <param name="size">The size of the full Initial chuck to return in the INITIAL callback</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetInitialLoadTotalItemSize(int size=0)
      {
         this._initialLoadTotalItemSize = size;
         return this;
      }
      
      /// <summary>
      /// Set the callback to use to handle, process and display the final chunk of data items to be returned by the query
      /// Must be accompanied by SetFinalLoadChunkSize.
      /// <param name="delegateItem">Callback delegate for processing the FINAL chunk data items to be returned.</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetFinalLoadCallback(QueryFinalChunkLoadCallback delegateItem = null)
      {
         this._finalLoadCallback = delegateItem;
         return this;         
      }
      
      /// <summary>
      /// The number of items to return per chunk in the FinalChunkLoad callback - mandatory is FinalChunkLoadDelegate used.
      /// <param name="size">The size of the FINAL load chuck to return</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetFinalLoadChunkSize(int size=0)
      {
         this._finalLoadChunkSize = size;
         return this;
      }

      /// <summary>
      /// A flag to return column Owner, DataType and Dimensions for Bits and Properties
      /// </summary>
      /// <param name="displayMetaDataForBitsAndProperties">True if GetPredefinedQuery to  return data for Bits and Properties, otherwise false</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetDisplayMetaDataForBitsAndProperties(bool displayMetaDataForBitsAndProperties = false)
      {
         this._displayMetaDataForBitsAndProperties = displayMetaDataForBitsAndProperties;
         return this;
      }
      
      /// <summary>
      /// Returns true if want to return column Data Type and DImension count
      /// </summary>
      /// <returns>True if GetPredefinedQuery to return column Data TYpe and Dimension count; otherwise false</returns>
      public bool GetDisplayMetaDataForBitsAndProperties()
      {
        return this._displayMetaDataForBitsAndProperties;
      }

      /// <summary>
      /// A resource type object that indicates which resource type parent hierarchy to return
      /// For instance - to return all the tags in a resource type hierachry (FTD) pass in the id of the device (Factory Talk Network Device Resource Type)
      /// <returns>this object</returns>
      /// <param name="parentType">Return tags on a device other than root</param>
      /// </summary>
      public QueryRequest.CreateBuilder SetParentResourceType(UUID parentType = null)
      {
         this._parentResourceType = parentType;
         return this;
      }
      
      /// <summary>
      /// Returns the parent resource type for a parent resource type hierarchy (FTD tags) query
      /// </summary>
      /// <returns>UUID resource type object for FTD tags</returns>
      public UUID GetParentResourceType()
      {
        return this._parentResourceType;
      }

      /// <summary>
      /// A database id identifier that indicates via the tag db schema, which return of tags via the db id parent-child structure
      /// For instance - to return all the tags in a resource items (logs for DIB Native Logs or an FTD device) pass in the database id of the device (FactoryTalk Network Device database schema field)
      /// <returns>this object</returns>
      /// <param name="DB_ID">Return tags from a log or device other than root</param>
      /// </summary>
      public QueryRequest.CreateBuilder SetDataBaseID(UUID DB_ID = null)
      {
         this._dataBaseID = DB_ID;
         return this;
      }
      
      /// <summary>
      /// Returns the parent DB Schema ID hierarchy for a parent ID structure (DIB) tags) query
      /// </summary>
      /// <returns>UUID resource type object for DIB native logs tags</returns>
      public UUID GetDataBaseID()
      {
        return this._dataBaseID;
      }
      
      /// <summary>
      /// Pass a configured column config object to the Query for field configuration 
      /// </summary>
      /// <param name="columnConfig">A column configuration object to configure the Query run</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetColumnConfig(ColumnConfig columnConfig = null)
      {
         this._columnConfig = columnConfig;
         return this;
      }
      
      /// <summary>
      /// Returns the query column config
      /// </summary>
      /// <returns>Query column config</returns>
      public ColumnConfig GetColumnConfig()
      {
        return this._columnConfig;
      }

      /// <summary>
      /// A DataItem object from which to run a parent-child query.
      /// </summary>
      /// <param name="parentDataItemBase">A valid DataItemBase object as a PackageItem, ProjectItem, ProjectTagItem etc.</param>
      /// <returns>this object</returns>
      public QueryRequest.CreateBuilder SetParentDataItemBase(DataItemBase parentDataItemBase = null)
      {
         this._parentDataItemBase = parentDataItemBase;
         return this;
      }
      
      /// <summary>
      /// Return the DataItemBase object from whicn to commence a parent child relationship.
      /// </summary>
      /// <returns>DataItemBase object from which to commence a parent child relationship</returns>
      public DataItemBase GetParentDataItemBase()
      {
        return this._parentDataItemBase;
      }
      #endregion
      
      #region build
      /// <summary>
      /// Build and return a QueryRequest object
      /// </summary>
      /// <returns>a QueryRequest object</returns>
      public QueryRequest Build()
      {
        // Undefined is accepted; it only leaves HasPreDefinedQuery false.
        if (_predefinedQuery != PredefinedQueryType.Undefined)
        {  
          this._hasPredefinedQuery = true ;
        }
      
        // Negative sizes become 0, meaning "not used", before the cross-checks below, so -5
        // behaves exactly like unset.
        if (this._initialLoadChunkSize <= 0)
        {
           this._initialLoadChunkSize = 0 ;
        }
      
        if (this._initialLoadTotalItemSize <= 0)
        {
           this._initialLoadTotalItemSize = 0 ;
        }

        if (this._finalLoadChunkSize <= 0)
        {
           this._finalLoadChunkSize = 0 ;
        }
        
        // Chunk size may equal but not exceed the total; for example chunk 50 with total 200 gives
        // four initial callbacks, while chunk 50 with total 0 is rejected.
        if (this._initialLoadChunkSize > this._initialLoadTotalItemSize)
        {
           String errorMssg = MethodBase.GetCurrentMethod().ToString() +  ": InitialChunkLoadItemSize must be a smaller value than InitialChunkLoadTotalItemSize";
           LogWrapper.DibQueryGeneralLog.Error(errorMssg);
           
           throw new QueryException(errorMssg, new ArgumentException(), QueryException.ErrorInfoType.QueryRequestValidationError);
        }
        
        // Any positive initial size requires the initial callback, and that callback in turn
        // requires the final one, which the next checks enforce.
        if (this._initialLoadChunkSize > 0 || this._initialLoadTotalItemSize > 0)
        {
           if (this._initialLoadCallback == null)
           {
              String errorMssg = MethodBase.GetCurrentMethod().ToString() +  ": If InitialChunkLoadItemSize or InitialChunkLoadTotalItemSize is specified, then InitialChunkLoadCallback delegate must also be specified";
              LogWrapper.DibQueryGeneralLog.Error(errorMssg);

              throw new QueryException(errorMssg, new ArgumentException(), QueryException.ErrorInfoType.QueryRequestValidationError);
           }
        }

        // The two callbacks come as a pair: setting one without the other fails in either
        // direction.
        if (this._initialLoadCallback != null && this._finalLoadCallback == null)
        {
           String errorMssg = MethodBase.GetCurrentMethod().ToString() +  ": If InitialChunkLoadCallback delegate is specified, you must also specify FinalChunkLoadCallback delegate.";
           LogWrapper.DibQueryGeneralLog.Error(errorMssg);
           
           throw new QueryException(errorMssg, new ArgumentException(), QueryException.ErrorInfoType.QueryRequestValidationError);          
        }
        
        if (this._finalLoadCallback != null && this._initialLoadCallback == null)
        {
           LogWrapper.DibQueryGeneralLog.Error("If FinalChunkLoadCallback delegate is specified, you must also specify InitialChunkLoadCallback delegate.");
           
           throw new QueryException("If FinalChunkLoadCallback delegate is specified, you must also specify InitialChunkLoadCallback delegate.", new ArgumentException(), QueryException.ErrorInfoType.QueryRequestValidationError);          
        }
        
        // Final chunk size needs the final callback; a final callback with chunk size 0 is
        // allowed.
        if (this._finalLoadChunkSize > 0 && this._finalLoadCallback == null)
        {
           String errorMssg = MethodBase.GetCurrentMethod().ToString() +  ": If FinalChunkLoadItemsSize is specified, then FinalChunkLoadCallback Delegate must also be specified";
           LogWrapper.DibQueryGeneralLog.Error(errorMssg);
           
           throw new QueryException(errorMssg, new ArgumentException(), QueryException.ErrorInfoType.QueryRequestValidationError);          
        }
        
        // Set from null checks only, so an empty condition config still counts as a condition.
        this._hasCondition = (this._conditionConfig == null ? false : true );
        this._hasParentResourceType = (this._parentResourceType == null ? false : true );
        
        this._hasParentDataItemBase = (this._parentDataItemBase == null ? false : true );
        this._hasColumnConfig = (this._columnConfig == null ? false : true );
        
        // Done last so that failed validation does not use up an ID. The increment is not atomic,
        // so builds on several threads at once can share an ID.
        ++currentRequestID;
        return new QueryRequest()
        {
            GetPredefinedQuery = this._predefinedQuery,
            GetDataBaseID = this._dataBaseID,
            GetRequestID = currentRequestID,
            GetResourceParentType = this._parentResourceType,
            GetConditionConfig = this._conditionConfig,
            GetInitialLoadChunkSize = this._initialLoadChunkSize,
            GetInitialLoadTotalItemSize = this._initialLoadTotalItemSize,
            GetInitialLoadCallback = this._initialLoadCallback,
            GetFinalLoadChunkSize = this._finalLoadChunkSize,
            GetFinalLoadCallback = this._finalLoadCallback,
            GetColumnConfig = this._columnConfig,
            GetDisplayMetaDataForBitsAndProperties = this._displayMetaDataForBitsAndProperties,
            GetParentDataItemBase = this._parentDataItemBase,
            HasPreDefinedQuery = this._hasPredefinedQuery,
            HasCondition = this._hasCondition,
            HasParentResourceType = this._hasParentResourceType,
            HasColumnConfig = this._hasColumnConfig,
            HasParentDataItemBase = this._hasParentDataItemBase 
        };         
      }
      #endregion
      }
      #endregion /* CreateBuilder*/

      #region privates
      /// <summary>
      /// Unique id of the instance.
      /// </summary>
      private static ulong currentRequestID = 0 ;
      
      /// <summary>
      /// Return the QueryRequestID
      /// </summary>
      /// <returns>return the current queryrequest id</returns>
      public ulong GetRequestID { get; private set;}
      #endregion
   }
}
