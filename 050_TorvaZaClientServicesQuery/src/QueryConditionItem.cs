using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

using TorvaZa.Logging;

namespace TorvaZa.Client.Services.Query
{
   /// <summary>
   /// Query Condition Item
   /// Represents a single condition to apply to the query
   /// Comprises GetIdentifier (GetDataBase) for comparison to in DIB schema, Value to compare to the values in DIB schema, exact match or not, and item's categorization and operator.
   /// This class is immutable and must use QueryConditionItem.CreateBuilder to use this class.
   /// </summary>   
   public class QueryConditionItem
   {
      /// <summary>
      /// The parenthetical condition item(s)
      /// </summary>
      private List<QueryConditionItem> _childItems;

      /// <summary>
      /// QueryConditionItem constructor
      /// </summary>
      private QueryConditionItem()
      {
      }
      
      #region properties
      
      /// <summary>
      /// The parenthetical condition item(s).  This attribute is an optional.
      /// </summary>
      public IList<QueryConditionItem> GetQueryConditionItems
      {
         get
         {
            // The builder hands over its own list, so a child added to the same builder after
            // Build still shows up through this view; the wrapper only stops callers from adding
            // or removing.
            return _childItems.AsReadOnly();
         }
      }
      
      /// <summary>
      /// Column GetIdentifier to query against in DIB schema.
      /// </summary>
      public string GetIdentifier { get; private set; }

      /// <summary>
      /// Column GetAlternateIdentifier to query against in DIB schema.  This is artifact from an IntelCol query string that need to be support.
      /// </summary>
      public string GetAlternateIdentifier { get; private set;}

      /// <summary>
      /// Condition value to compare against Column GetIdentifier value in DIB schema
      /// </summary>
      public string GetValue { get; private set;}
      
      /// <summary>
      /// Compare value against Column GetIdentifier value in DIB schema as an exact match
      /// </summary>
      public bool IsExactMatch{ get;private set;}

      /// <summary>
      /// Is GetIdentifier a value in a keyed in ColumnConfig lookup map.
      /// </summary>
      public bool IsIdentifierColumnConfigKey { get; private set; }
   
      /// <summary>
      /// Condition operator (AND or OR) to apply to the next item in the QueryConditionItems list.
      /// </summary>
      public LogicOperatorType GetLogicOperator { get; private set;}

      #endregion

      /// <summary>
      /// To string override - builds string 
      /// </summary>
      public override string ToString()
      {

        // Identifier's opening quote is never closed, so the dump reads "Identifier: 'x,
        // AlternateIdentifier: 'y'"; log parsers must not expect balanced quotes there.
        string itemString = "[QueryConditionItem" +
         ": Identifier: '" + (GetIdentifier == null ? string.Empty : GetIdentifier) +
         ", AlternateIdentifier: '" + (GetAlternateIdentifier == null ? string.Empty : GetAlternateIdentifier) +
         "', Value: '" + (GetValue == null ? string.Empty : GetValue) +
         "', IsExactMatch: " + IsExactMatch.ToString() +
         ", IsIdentifierColumnConfigKey: " + IsIdentifierColumnConfigKey.ToString() +
         ", GetLogicOperator: " + GetLogicOperator.ToString();
         
        StringBuilder conditions = new StringBuilder();
        // Each item starts on its own tab-indented line and nested children sit between "(" and
        // ")]" lines; a leaf item gets no closing bracket at all.
        conditions.AppendLine("\t" + itemString);
        if (GetQueryConditionItems.Count > 0) conditions.AppendLine("\t(");
        foreach (QueryConditionItem conditionItem in GetQueryConditionItems)
        {
          // Recursion follows the nesting depth of the condition tree, so a very deep tree makes
          // an equally deep call chain.
          conditions.Append(conditionItem.ToString());
        }
        if (GetQueryConditionItems.Count > 0) conditions.AppendLine("\t)]");

        return conditions.ToString(); 
      }

      #region CreateBuilder
      /// <summary>
      /// CreateBuilder - to use to create an immutable QueryConditionItem class
      /// </summary>
      public class CreateBuilder
      {
         #region properties
         /// <summary>
         /// Parenthetical Condition Items
         /// </summary>
         /// <value>A list of Query Condition Items</value>
         private List<QueryConditionItem> _items { get; set; }
         
         /// <summary>
         /// Column Identifier to query against
         /// </summary>
         /// <value>An identifier for a column in DIB schema</value>
         private string _identifier { get; set; }
         
         /// <summary>
         /// ColumnConfig Key alternate identifier
         /// </summary>
         /// <value>An alternate identifier for a column in DIB schema or Column Config.  This is probably a property type as PropertyDefKey.  This alternate identifier is usefull if Identifier is a value in a Column Config.</value>
         private string _alternateIdentifier { get; set; }
         
         /// <summary>
         /// A value to compare to column values in DIB schema
         /// </summary>
         /// <value>A valid value of type specified in Identifier column in DIB schema</value>
         private string _value { get; set; }
         
         /// <summary>
         /// True if condition value is an exact match to value in DIB schema; otherwise false
         /// </summary>
         /// <value>True if condition value is equal to value in DIB schema; otherwise false</value>
         private bool _isExactMatch { get; set; }

         /// <summary>
         /// True if Identifier value is a key for a value in a column config map; otherwise false.
         /// </summary>
         /// <value>True if Identifier value is a key for a value in a column config map; otherwise false.</value>
         private bool _isIdentifierColumnConfigKey{ get; set; }
         
         /// <summary>
         /// A condition operator (AND or OR) to test the item against the next item in the list of QueryCondition items.
         /// </summary>
         /// <value>A LogicOperator Enumeration item</value>
         private LogicOperatorType _logicOperator { get; set;}
         #endregion
         
         #region constructor
         /// <summary>
         /// CreateBuilder constructor
         /// </summary>
         public CreateBuilder()
         {
            // Starts empty, so an item with no AddConditionItem calls is treated as a leaf and
            // must carry an identifier and a value.
            _items = new List<QueryConditionItem>() ;
         }
         #endregion
         
         #region setters
         /// <summary>
         /// Add a single Query Condition Item
         /// </summary>
         /// <param name="conditionItem">A single Query Condition Item</param>
         /// <returns>this object</returns>
         public QueryConditionItem.CreateBuilder AddConditionItem(QueryConditionItem conditionItem)
         {
            // Null and duplicate entries are stored as given; a null child would make ToString on
            // the built item fail.
            _items.Add(conditionItem);
            return this;
         }

         /// <summary>
         /// An identifier to a property or column  in the DIB schema.
         /// </summary>
         /// <param name="identifier">An column or property defined in DIB schema</param>
         /// <returns>This object.</returns>
         public QueryConditionItem.CreateBuilder SetIdentifier(string identifier = null)
         {
            _identifier = identifier;
            return this;
         }

         /// <summary>
         /// An alternate identifier to use to compare the query condition value with.
         /// </summary>
         /// <param name="value">A value to alternately use to search against values in DIB schema</param>
         /// <returns>This object</returns>
         public QueryConditionItem.CreateBuilder SetAlternateIdentifier(string value = null)
         {
             _alternateIdentifier = value;
             return this;
         }
         
         /// <summary>
         /// A value to search against in DIB schema
         /// </summary>
         /// <param name="value">A value to search against DIB schema</param>
         /// <returns>This object</returns>
         public QueryConditionItem.CreateBuilder SetValue(string value = null)
         {
            _value = value;
            return this;
         }
         
         /// <summary>
         /// True if GetValue is deemed an exact match against value in GetDataBaseColumnValue; otherwise false.
         /// </summary>
         /// <param name="value">True if GetValue is to be treated as an exact match comparison</param>
         /// <returns>This object</returns>
         public QueryConditionItem.CreateBuilder SetIsExactMatch(bool value = false)
         {
            _isExactMatch = value;
            return this;
         }

         /// <summary>
         /// True when Identifier key is a key in a column configurating lookup map; otherwise false.
         /// </summary>
         public QueryConditionItem.CreateBuilder SetIsIdentifierColumnConfigKey(bool value = false)
         {
            _isIdentifierColumnConfigKey = value;
            return this;
         }

         /// <summary>
         /// Condition operator (AND or OR) to apply to next item in the list of QueryCondition items.
         /// </summary>
         /// <param name="value">And or OR for logic operation</param>
         /// <returns>This object</returns>
         public QueryConditionItem.CreateBuilder SetLogicOperator(LogicOperatorType value = LogicOperatorType.AND)
         {
            // The operator links this item to the next sibling, so the last item's operator has no
            // partner to combine with.
            _logicOperator = value;
            return this;
         }
         #endregion
         
         #region build
         /// <summary>
         /// Build and return an QueryConditionItem object
         /// </summary>
         /// <returns>an QueryConditionItem object</returns>
         public QueryConditionItem Build()
         {
             // A group item (one or more children) may not carry its own identifier, alternate
             // identifier or value; these are logged and blanked rather than rejected, so Build
             // still succeeds.
             if (_items.Count > 0)
             {
                 if (!String.IsNullOrEmpty(_identifier))
                 {
                     LogWrapper.DibQueryGeneralLog.Error(MethodBase.GetCurrentMethod().ToString() + ": Identifier not used when nested items are declared. Clearing the Identifier.");
                     // Set to empty, not null, so a group item reports "" from GetIdentifier even
                     // if one was given.
                     _identifier = String.Empty;
                 }

                 if (!String.IsNullOrEmpty(_alternateIdentifier))
                 {
                     LogWrapper.DibQueryGeneralLog.Error(MethodBase.GetCurrentMethod().ToString() + ": Alternate Identifier not used when nested items are declared. Clearing the Alternate Identifier.");
                     _alternateIdentifier = String.Empty;
                 }

                 if (!String.IsNullOrEmpty(_value))
                 {
                     LogWrapper.DibQueryGeneralLog.Error(MethodBase.GetCurrentMethod().ToString() + ": Value not valid when nested items are declared. Clearning the Value.");
                     _value = String.Empty;
                 }
             }
             else
             {
                 // Leaf rule: identifier must be non-empty, but a value of "" passes because only
                 // null is rejected below.
                 if (String.IsNullOrEmpty(_identifier))
                 {
                     String errorMssg = MethodBase.GetCurrentMethod().ToString() + ": An identifier value must be provided.";
                     LogWrapper.DibQueryGeneralLog.Error(errorMssg);
                     throw new QueryConditionException(errorMssg, new ArgumentException());
                 }

                 if (_value == null)
                 {
                     String errorMssg = MethodBase.GetCurrentMethod().ToString() + ": A condition value must be provided";
                     LogWrapper.DibQueryGeneralLog.Error(errorMssg);
                     throw new QueryConditionException(errorMssg, new ArgumentException());
                 }
             }

             // No copy is made: the built item shares the builder's child list, so reusing the
             // builder after Build changes items already built.
             return new QueryConditionItem()
             {
                _childItems = this._items,
                GetIdentifier = this._identifier,
                GetAlternateIdentifier = this._alternateIdentifier,
                GetValue = this._value,
                IsExactMatch = this._isExactMatch,
                IsIdentifierColumnConfigKey = this._isIdentifierColumnConfigKey,
                GetLogicOperator = this._logicOperator
             };
         }
         #endregion
      }
      #endregion
   }
}
