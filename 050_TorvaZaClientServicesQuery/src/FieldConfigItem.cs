using System;
using System.Reflection;

using TorvaZa.Logging;
using TorvaZa.Client.Services.Query.AbstractItem;

namespace TorvaZa.Client.Services.Query
{  
   /// <summary>
   /// FIeld Config item
   /// </summary>
   public class FieldConfigItem
   {      
      /// <summary>
      /// Query column config constructor.  
      /// FieldType: type of field
      /// Field: field property (property), column (const) or delimited string of columns(list)
      /// AlternateField: alternate property column with the same value
      /// Separator: delimiter for columns in a field of type ColumnList
      /// TransformationPattern: the transformation to apply to value in DIB db prior to displaying or filtering (not valid with type ColumnList)
      /// </summary>
      private FieldConfigItem()
      {
      }
      
      #region properties
      /// <summary>
      /// The field type
      /// </summary>
      /// <value>The field type for configuration</value>
      public FieldType GetFieldType { get; private set;}

      /// <summary>
      /// The field property, column or delimited string of columns
      /// </summary>
      /// <value>The field property, column or delimited string of columns</value>
      public string GetField { get; private set;}

      /// <summary>
      /// The alternate property column to the property or column or string of columns
      /// </summary>
      /// <value>The alternate property column to the property or column or string of columns</value>
      public string GetAlternateField{ get; private set;}

      /// <summary>
      /// The separator or delimiting character in property or column string valued GetField
      /// </summary>
      /// <value>The separator or delimiting character in property or column string valued GetField</value>
      public string GetSeparator { get; private set;}

      /// <summary>
      /// The transformation formatter to apply to value in DIB db prior to transforming
      /// </summary>
      /// <value>Get the transformation string</value>
      public string GetTransformationPattern { get; private set;}

      #endregion

      #region CreateBuildher
      /// <summary>
      /// QueryColumnConfig Builder Object
      /// </summary>
      public class CreateBuilder
      {
         #region properties
         /// <summary>
         /// Defaults to Property, the first enum member, so a builder that never calls SetFieldType
         /// passes the Undefined check.
         /// </summary>
         private FieldType _type { get; set;}

         private string _field { get; set;}

         private string _alternateField { get; set;}

         private string _separator { get; set;}

         private string _transformationPattern { get; set; }
         #endregion

         /// <summary>
         /// Sets the field type
         /// </summary>
         /// <param name="type">the type of field to configure</param>
         /// <returns>This object</returns>
         public FieldConfigItem.CreateBuilder SetFieldType(FieldType type = FieldType.Undefined)
         {
            this._type = type;
            return this;
         }

         /// <summary>
         /// Sets the field value
         /// </summary>
         /// <param name="field">A Property, Column or string of Columns to query DIB schema to</param>
         /// <returns>This object</returns>
         public FieldConfigItem.CreateBuilder SetField(string field = null)
         {
            this._field = field;
            return this;
         }

         /// <summary>
         /// Sets the alternate field value
         /// </summary>
         /// <param name="field">An alternate Property, Column or string of Columns to query DIB schema to</param>
         /// <returns>This object</returns>
         public FieldConfigItem.CreateBuilder SetAlternateField(string field = null)
         {
             this._alternateField = field;
             return this;
         }

         /// <summary>
         /// Set the field separator to use to semantically differentiate each value in a delimited string of DIB columns
         /// </summary>
         /// <param name="separator">the field separator to use for delimiting values in a string when type is FieldConfigItem</param>
         /// <returns>This object</returns>
         public FieldConfigItem.CreateBuilder SetSeparator(string separator = null)
         {
            this._separator = separator;
            return this;
         }

         /// <summary>
         /// Set the transformation pattern applied to the field in DIB / StorageDb prior to passing value back in a query
         /// </summary>
         /// <param name="transformationPattern">the transformation pattern used to transform the value returned from DIB / StorageDB</param>
         /// <returns>This object</returns>
         public FieldConfigItem.CreateBuilder SetTransformationPattern(string transformationPattern = null)
         {
            this._transformationPattern = transformationPattern;
            return this;
         }

         /// <summary>
         /// Build a Column Configuration Item
         /// </summary>
         /// <returns>A Column Configuration Item</returns>
         public FieldConfigItem Build()
         {
             // Only an explicit Undefined is rejected; see the default noted on _type.
             if (this._type.Equals(FieldType.Undefined))
             {
                 String errorString = MethodBase.GetCurrentMethod().ToString() + ": The type of field must be specified. 'Undefined' is not a valid type.";
                 
                 LogWrapper.DibQueryGeneralLog.Error(errorString);

                 throw new ColumnConfigException(errorString, new ArgumentException());
             }
             
             if (string.IsNullOrEmpty(this._field))
             {
                 String errorString = MethodBase.GetCurrentMethod().ToString() + ": A field value must be provided.";
                 
                 LogWrapper.DibQueryGeneralLog.Error(errorString);

                 throw new ColumnConfigException(errorString, new ArgumentException());
             }

             // Alternate field is kept only for Property; for Const or List it is logged and
             // replaced with "", not null.
             if (!string.IsNullOrEmpty(this._alternateField) && !this._type.Equals(FieldType.Property))
             {
                 LogWrapper.DibQueryGeneralLog.Error(MethodBase.GetCurrentMethod().ToString() + ": The alternate value is only valid for Property types. Clearing the provided alternate value.");
                 
                 this._alternateField = string.Empty;
             }

             // A List must name its separator, for example "," to split "Name,Description" into
             // two columns.
             if (this._type.Equals(FieldType.List) && string.IsNullOrEmpty(this._separator))
             {
                 String errorString = MethodBase.GetCurrentMethod().ToString() + ": List specified as type of field, must provided a separator to delienate the values in the list.";
                  
                 LogWrapper.DibQueryGeneralLog.Error(errorString);

                 throw new ColumnConfigException(errorString, new ArgumentException());
             }

             if (!this._type.Equals(FieldType.List) && !string.IsNullOrEmpty(this._separator))
             {
                 LogWrapper.DibQueryGeneralLog.Error(MethodBase.GetCurrentMethod().ToString() + ": Field type not a list, field separator not valid except on a list. Clearing the provided separator value.");

                 // Cleared to null here, unlike alternate field which is cleared to "", so callers
                 // must handle both forms of "none".
                 this._separator = null ;
             }

             return new FieldConfigItem()
             {
                GetFieldType = this._type,
                GetField = this._field,
                GetAlternateField = this._alternateField,
                GetSeparator = this._separator,
                GetTransformationPattern = this._transformationPattern
             };
         }
      }
      #endregion
   }
}
