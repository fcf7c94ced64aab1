using System;
using System.Text;

using TorvaZa.Logging;
using TorvaZa.Client.Services.Query.AbstractItem;

namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// A query response item. Comprises the query request, the query total size and whether an exception was encountered or whether the query was cancelled(partial result set returned).
   /// </summary>
   public class QueryResponse
   {
      #region fields
      /// <summary>
      /// Exception encountered during the query process
      /// </summary>
      private Exception _exception ;
      
      /// <summary>
      /// Flag to indicate whether the query succeeded or whether an exception occured
      /// </summary>
      private bool _hasException;
      
      /// <summary>
      /// Flag to indicate whether the query was cancelled and the returned result set is truncated.
      /// </summary>
      private bool _isCancelled ;
      
      /// <summary>
      /// The originating query request
      /// </summary>
      private QueryRequest _queryRequest ;
      
      /// <summary>
      /// The total number of items returned in the query
      /// </summary>
      private int _totalItemCount ;
      #endregion

      /// <summary>
      /// QueryResponse Constructor
      /// </summary>
      private QueryResponse ()
      {
      }

      /// <summary>
      /// Gets the query request that initiated the query
      /// </summary>
      /// <returns>The original query request</returns>
      public QueryRequest GetQueryRequest 
      {
         get 
         {
            return _queryRequest ;
         }
      }

      /// <summary>
      /// Gets the query total count of items returned by the query request.
      /// </summary>
      /// <returns>The query total count of items</returns>
      public int GetTotalItemCount
      {
         get 
         {
            return _totalItemCount ;
         }
      }
      
      /// <summary>
      /// Gets the exception encountered during the query process. 
      /// HasException should be checked prior to interrogating for the exception
      /// </summary>
      /// <returns>A query process exception or null if there was no exception encountered.</returns>
      public Exception GetException
      {
         get 
         {
            return _exception ;
         }
      } 

      /// <summary>
      /// A flag to indicate whether an exception was encountered during the query process.
      /// </summary>
      /// <returns>True if the query encoutered an exception; otherwise false</returns> 
      public bool HasException
      {
         get 
         {
            return _hasException ;
         }
      }
      
      /// <summary>
      /// Indicates whether the query was cancelled and the result set returned is partial or empty
      /// </summary>
      /// <returns>True if the query was cancelled.</returns>
      public bool IsCancelled
      {
        get
        {
          return _isCancelled;
        }
      }

      /// <summary>
      /// ToString override
      /// </summary>
      public override string ToString()
      {
         StringBuilder s = new StringBuilder() ;
         s.AppendLine("\tQueryResponse: ");
         s.AppendLine("\t(Total Count: " + GetTotalItemCount.ToString());
         s.AppendLine("\tIsCancelled: " + IsCancelled.ToString());
         s.Append("\tException: " + (GetException == null ? "null" : GetException.ToString()) + ").");
         // Assumes a request is present, which Build enforces; a response built any other way
         // would make this throw.
         s.Append("     QueryRequestID: " + GetQueryRequest.GetRequestID.ToString());
         return s.ToString();
      }
      
      #region CreateBuilder
      /// <summary>
      /// QueryResponse builder class.
      /// </summary>
      public class CreateBuilder
      {
         #region properties
         /// <summary>
         /// Query total item count
         /// </summary>
         /// <value>A valid query total item count to associate with this query response</value>
         private int _totalItemCount { get ; set ; }
         
         /// <summary>
         /// The query request for which this response is in context
         /// </summary>
         /// <value>A valid query response request object</value>
         private QueryRequest _queryRequest { get; set;}
         
         /// <summary>
         /// Flag to indicate this response has an exception or not
         /// </summary>
         private bool _hasException { get ; set ; }
         
         /// <summary>
         /// Flag to indicate this response has been cancelled
         /// </summary>
         private bool _isCancelled { get ; set ; }
         
         /// <summary>
         /// Query exception if query could not complete
         /// </summary>
         /// <value>A valid query exception should one exist</value>
         private Exception _exception { get ; set ; }
         #endregion

         #region setters
         /// <summary>
         /// Set the total item count for this response.
         /// <param name="totalItemCount">The total number of resulting queries</param>
         /// <returns>this object</returns>
         public QueryResponse.CreateBuilder SetTotalItemCount(int totalItemCount = 0)
         {
            // Not checked, so a negative count is stored as given.
            _totalItemCount = totalItemCount ;
            return this ;
         }
         
         /// <summary>
         /// Toggle whether the query response was cancelled or not
         /// <param name="isCancelled">Flag indicating whether the query was cancelled</param>
         /// <returns>this object</returns>
         public QueryResponse.CreateBuilder SetIsCancelled(bool isCancelled = false)
         {
            this._isCancelled = isCancelled;
            return this;
         }
         
         /// <summary>
         /// Associate this query response with a query request
         /// <param name="queryRequest">The completing query request for this response</param>
         /// <returns>this object</returns>
         public QueryResponse.CreateBuilder SetQueryRequest(QueryRequest queryRequest)
         {
            _queryRequest = queryRequest ;
            return this ;
         }
         
         /// <summary>
         /// Associate an exception with this query response
         /// <param name="exception">A query exception if an exception occurred</param>
         /// <returns>this object</returns>
         public QueryResponse.CreateBuilder SetException(Exception exception = null)
         {
            _exception = exception ;
            return this ;
         }
         #endregion

         #region build
         /// <summary>
         /// A request is mandatory so every response can be matched back to its request ID; this is
         /// reported as a QueryRequestValidationError.
         /// </summary>
         public QueryResponse Build()
         {
            if (_queryRequest == null)
            {
               LogWrapper.DibQueryGeneralLog.Error("QueryResponse must set QueryRequest property.");

                throw new QueryException("QueryResponse must set QueryRequest property.", new ArgumentException(), QueryException.ErrorInfoType.QueryRequestValidationError); 
            }
         
            // Derived from whether an exception was set, so HasException and GetException can
            // never disagree.
            this._hasException = (this._exception == null ? false : true );
            
            return new QueryResponse()
            {
               _totalItemCount = this._totalItemCount,
               _queryRequest = this._queryRequest,
               _hasException = this._hasException,
               _isCancelled = this._isCancelled,
               _exception = this._exception
            };                   
         } 
         #endregion
      }
      #endregion
   }
}
