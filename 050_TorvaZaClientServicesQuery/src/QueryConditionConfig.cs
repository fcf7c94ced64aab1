using System.Linq;
using System.Collections;
using System.Collections.Generic;

using TorvaZa.Logging;
using System.Text;

namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// A query condition item collection that is immutable - must use Builder to create this collection.
   /// </summary>
   public class QueryConditionConfig
   {
      /// <summary>
      /// A list of query condition items
      /// </summary>
      private List<QueryConditionItem> _mapItems ;

      /// <summary>
      /// QueryConditionConfig constructor
      /// </summary>
      private QueryConditionConfig()
      {
      }
      
      /// <summary>
      /// The query conditions to apply to the run time query
      /// </summary>
      public IList<QueryConditionItem> GetQueryConditionItems
      {
         get
         {
            // Read-only wrapper over the builder's list, not a copy; further AddConditionItem
            // calls on the same builder appear here.
            return _mapItems.AsReadOnly();
         }
      }
      
      /// <summary>
      /// To string overrid for debugging and logging
      /// </summary>
      public override string ToString ()
      {
         StringBuilder s = new StringBuilder() ;
         // The null checks never fire for a built config because Build always supplies a list.
         s.AppendLine("\tQueryConditionConfig: (Count: " + (GetQueryConditionItems == null ? "0" : GetQueryConditionItems.Count().ToString()));
         if (GetQueryConditionItems != null)
         {
            foreach (QueryConditionItem conditionItem in GetQueryConditionItems)
            {
               s.Append(conditionItem.ToString());
            }
         }
         s.Append(")");
         
         return s.ToString();
      }
      #region CreateBuilder
      /// <summary>
      /// A QueryConditionConfig builder object to use to generate a QueryConditionConfig
      /// </summary>
      public class CreateBuilder
      {
         #region properties
         /// <summary>
         /// A list of query condition items
         /// </summary>
         private List<QueryConditionItem> _items { get; set; }
         #endregion
         
         #region constructor
         /// <summary>
         /// CreateBuilder constructor
         /// </summary>
         public CreateBuilder()
         {
            _items = new List<QueryConditionItem>() ;
         }
         #endregion
         
         #region setters
         /// <summary>
         /// Add a QueryConditionItem.
         /// </summary>
         /// <param name="conditionItem">condition item to search in DIB schema with</param>
         /// <returns>Builder object</returns>
         public QueryConditionConfig.CreateBuilder AddConditionItem(QueryConditionItem conditionItem)
         {
            _items.Add(conditionItem);
            return this;
         }
         #endregion
         
         #region build
         /// <summary>
         /// Build an return an QueryConditionConfig collection
         /// </summary>
         /// <returns>An QueryConditionConfig collection</returns>
         public QueryConditionConfig Build()
         {
            // An empty config is allowed; zero items still produces a config, and the request then
            // reports HasCondition as true.
            return new QueryConditionConfig()
            {
               _mapItems = this._items
            };
         } 
         #endregion
      }
      #endregion
   }
}
