/*
 * Wraps one row of the dataset's User_defined_system_variables table as a symbolic element
 * attached to an Isa5Target. Name, comment, read-only flag, string size, VA and target are read
 * from and written to the row, and null columns map to empty, false or 0. DataType and
 * InitialValue are built lazily from the row, cached and subscribed to. Setting a data type clears
 * both caches and rewrites RefDefType and StringSize. Changes from a string type or from the
 * initial value come back through the element's own PropertyChanged handler and update the row.
 * Re-parenting adds or deletes the row, and the reported status is recomputed from ReadOnly on
 * every read.
 */
using ZalveLia.Acf;
using System;
using ZalveLia.ObviFen.Control;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.ObviFen.DeviceManagement
{
   public class Isa5TargetUserSystemVariable : AcfSymbolicElement,
                                   IIsa5TargetUserSystemVariable,
                                   IIsa5DatabaseWrapper
   {
      /// <summary>
      /// Set by SetRow and cleared by Dispose; every member dereferences it.
      /// </summary>
      private ProjectStructure.User_defined_system_variablesRow _row;
      /// <summary>
      /// Cache built from RefDefType on first read of DataType and cleared when a new data type is
      /// set.
      /// </summary>
      private IAcfDataType _dataType = null;
      /// <summary>
      /// Cache of the initial value; it is disposed together with the element.
      /// </summary>
      private IAcfValue _initialValue = null;
      /// <summary>
      /// Starts as New; detaching passes it by reference to Isa5RowWrapper.UpdateDeletedStatus, and
      /// GetStatusCore toggles its Modified flag.
      /// </summary>
      AcfElementStatus _status = AcfElementStatus.New;

      ///<summary>Defines a new instance of the class.</summary>
      public Isa5TargetUserSystemVariable()
      {
         // The handler filters by sender and reacts only to a string type or to the current
         // initial value.
         PropertyChanged += OnPropertyChanged;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            // Only an explicit dispose releases the initial value, but the row reference is
            // dropped on both paths.
            Isa5Element.DisposePart(_initialValue);
         }
         _row = null;
         base.Dispose(disposing);
      }

      protected override string GetNameCore()
      {
         // A null name reads as empty; otherwise a stored "Speed" reads as "__Speed", while
         // SetNameCore stores the new name unchanged.
         if (_row.IsNameNull())
            return string.Empty;
         else
            return "__" + _row.Name;
      }

      protected override void SetNameCore(string newName)
      {
         _row.Name = newName;
      }

      protected override string GetCommentCore()
      {
         // A null comment column reads as an empty string.
         if (_row.IsSingleTextLineNull())
            return string.Empty;
         else
            return _row.SingleTextLine;
      }

      protected override void SetCommentCore(string comment)
      {
         _row.SingleTextLine = comment;
      }


      protected override void SetParentCore(IAcfElement newParent)
      {
         // The row is added or deleted before the base update, so Parent below is still the old
         // parent.
         if (newParent == null)
         {
            DetachFromTarget();
         }
         else
         {
            AttachToTarget((Isa5Target)newParent);
         }

         // If we detach the element, force status to deleted
         if (Parent != null && newParent == null)
         {
            Isa5RowWrapper.UpdateDeletedStatus(ref _status);
         }

         base.SetParentCore(newParent);
      }

      private void AttachToTarget(Isa5Target target)
      {
         // A row that is already in a table keeps its current target link.
         if (_row.RowState != System.Data.DataRowState.Detached)
            return; //already attached to a target
         ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();

         _row.RefTarget = target.GetRow().RefTarget;
         database.User_defined_system_variables.AddUser_defined_system_variablesRow(_row);
      }

      private void DetachFromTarget()
      {
         // Then delete the row
         _row.SetRefTargetNull();
         _row.Delete();

      }

      ///<summary>Sets the associated <see cref="Isa5TargetUserSystemVariable"/> row of the wrapper.</summary>
      ///<param name="row">Specifies the row to use.</param>
      internal void SetRow(ProjectStructure.User_defined_system_variablesRow Row)
      {
         // Lock access while updating the wrapper
         lock (SyncRoot)
         {
            this._row=Row;
         }
      }

      ///<summary>Gets the associated <see cref="Isa5TargetUserSystemVariable"/> row of the wrapper.</summary>
      ///<returns>A <see cref="Isa5TargetUserSystemVariable"/> row.</returns>
      internal ProjectStructure.User_defined_system_variablesRow GetRow()
      {
         return _row;
      }

      #region Data type update
      private void UpdateFromStringType(Control.Isa5StringType stringType)
      {
         // The string type's length goes through the StringSize setter, which checks again that
         // the stored type is STRING.
         StringSize = stringType.Length;
      }
      #endregion

      ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
      {
         lock (SyncRoot)
            return (ProjectStructure)_row.Table.DataSet;
      }

      public bool ReadOnly
      { 
         get
         {
            lock (SyncRoot)
            {
               // A null column means not read-only.
               if (_row.IsReadOnlyNull()) return false;
               return _row.ReadOnly;
            }
         }
         set
         {
            lock (SyncRoot)
               _row.ReadOnly = value;
         }
      }
      
      public int StringSize
      {
         get
         {
            lock (SyncRoot)
            {
               // A null size reads as 0.
               if (_row.IsStringSizeNull()) return 0;
               return _row.StringSize;
            }
         }
         set
         {
            // Lock access while updating the wrapper
            lock (SyncRoot)
            {
               // A positive size is stored only when the row's data type is named STRING, so 40 on
               // an INT variable throws InvalidOperationException; 0 is always stored and a
               // negative value throws.
               if (value > 0)
               {
                  // This reads the data type named by the row's current RefDefType without
                  // caching it.
                  if (GetInitialVariableDataType().Name == "STRING")
                     _row.StringSize = value;
                  else
                     throw new InvalidOperationException("The DataType should be STRING to set the string size.");
               }
               else
               {
                  if (value < 0)
                     throw new ArgumentOutOfRangeException("StringSize", "StringSize should be positive number");
                  else
                     _row.StringSize = 0;
               }
            }
         }
      }

      
      #region Remote Variables supported properties
      public int VA
      {
         get
         {
            lock (SyncRoot)
            {
               // A null VA reads as 0.
               if (_row.IsVANull()) return 0;
               return _row.VA;
            }
         }
         set
         {
            lock (SyncRoot)
               _row.VA = value;
         }
      }
      #endregion

      #region New user system variable supported properties
      public IIsa5Target Target
      {
         get
         {
            // With no link the target is null; otherwise the target row is found by key and its
            // wrapper is returned.
            if (_row.IsRefTargetNull())
               return null;
            ProjectStructure database = ((IIsa5DatabaseWrapper)this).GetDatabase();
            ProjectStructure.TargetRow targetRow = database.Target.FindByRefTarget(_row.RefTarget);
            return targetRow.GetWrapper();
         }
         set
         {
            // Null and every non-Isa5Target value throw; unlike re-parenting, this only rewrites
            // RefTarget and never adds the row to a table.
            if (value is Isa5Target)
            {
               _row.RefTarget = ((Isa5Target)value).GetRow().RefTarget;
            }
            else
            {
               throw new ArgumentException("Invalid target");
            }
         }
      }
      #endregion

      #region Data type property and related family of methods

      public IAcfDataType DataType
      {
         get { return GetDataType(); }
         set { SetDataType(value); }
      }

      private IAcfDataType GetDataType()
      {
         // The cached type is returned, or on the first read it is built from the row.
         return _dataType ?? InitializeDataType();
      }
      private void SetDataType(IAcfDataType dataType)
      {
         // Setting the same instance is a no-op, and a denied EditVariable feature returns
         // silently without a change.
         if (object.ReferenceEquals(dataType, _dataType))
            return;

         // If we are not allowed to set the data type, terminate
         if (!DemandFeature("SetDataType", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
            return;

         NotifyPropertyChanging("DataType");
         // Both caches are cleared before the row is written, so the next reads rebuild the type
         // from the new RefDefType and rebuild the initial value against it.
         ResetDataType();
         ResetInitialValue();
         SetVariableDataType(dataType);
         NotifyPropertyChanged("DataType");
      }

      private IAcfDataType InitializeDataType()
      {
         // A RefDefType with no matching definition row yields an Isa5UndefinedDataType.
         _dataType = GetInitialVariableDataType();

         IAcfDataTypeCollectionProvider dataTypeProvider = FindSubpart<IAcfDataTypeCollectionProvider>(_dataType);
         if (dataTypeProvider != null)
         {
            var dataTypes = dataTypeProvider.DataTypes;
            var anydatatype = dataTypes.Any();
         }

         // A string definition is replaced in the cache by an Isa5StringType that wraps it, so
         // that wrapper is the object subscribed and returned.
         if (_dataType.StandardDataType == AcfStandardDataType.String)
         {
            InitializeStringType(_dataType);
         }
         SubscribeToDataType(_dataType);

         return _dataType;
      }

      private void ResetDataType()
      {
         UnsubscribeFromDataTypeIfRequired(_dataType);
         _dataType = null;
      }

      private IAcfDataType GetInitialVariableDataType()
      {
         IIsa5DatabaseWrapper wrapper = this;
         ProjectStructure database = wrapper.GetDatabase();
         ProjectStructure.Definition_typeRow DefTypeRow = database.Definition_type.FindByRefDefType(_row.RefDefType);

         if (DefTypeRow == null)
            return new Isa5UndefinedDataType();
         else
            return DefTypeRow.GetWrapper();
      }

      private void SetVariableDataType(IAcfDataType acfDataType)
      {
         // A string type is unwrapped to its equivalent definition type, and its length is kept
         // until the definition type is stored.
         int stringLength = 0;
         if (acfDataType is Isa5StringType)
         {
            stringLength = ((Isa5StringType)acfDataType).Length;
            acfDataType = ((Isa5StringType)acfDataType).EquivalentStringType;
         }

         if (acfDataType is Isa5DefinitionType)
         {
            Isa5DefinitionType definitionType = acfDataType as Isa5DefinitionType;
            // RefDefType is written first, so the StringSize setter's STRING check sees the new
            // type.
            _row.RefDefType = definitionType.GetRow().RefDefType;

            if (acfDataType.StandardDataType == AcfStandardDataType.String)
            {
               // A plain STRING definition gets a size of 80, a length from an Isa5StringType is
               // kept, and a non-string type gets 0.
               StringSize = stringLength > 0 ? stringLength : 80;
            }
            else
            {
               StringSize = 0;
            }
         }
         else
         {
            // Null and any other data type throw ArgumentException.
            throw new ArgumentException("Specified data type is not valid.");
         }
      }

      protected virtual IAcfStringType CreateStringType(IAcfDataType equivalent)
      {
         // Length has a floor of 1, so a stored size of 0 yields a length of 1.
         return new Isa5StringType()
         {
            Length = Math.Max(1, StringSize),
            EquivalentStringType = equivalent
         };
      }

      private IAcfDataType InitializeStringType(IAcfDataType equivalent)
      {
         _dataType = CreateStringType(equivalent);
         // The wrapper becomes the cached data type and is initialized as a child.
         PostInitializeChild(_dataType);
         return _dataType;
      }

      private void SubscribeToDataType(IAcfDataType dataType)
      {
         UnsubscribeFromDataTypeIfRequired(dataType);
         SubscribeToComponent(dataType);
      }

      private void UnsubscribeFromDataTypeIfRequired(IAcfDataType dataType)
      {
         if (dataType == null)
            return;

         UnsubscribeFromComponent(dataType);
      }
      #endregion

      #region Events

      private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (sender is Isa5StringType)
         {
            OnStringTypePropertyChanged((Isa5StringType)sender, e);
         }
         // Comparing with InitialValue creates the cached value if it is not built yet.
         if (sender == InitialValue)
         {
            OnInitialValuePropertyChanged(InitialValue, e);
         }
      }

      private void OnStringTypePropertyChanged(Isa5StringType stringType, PropertyChangedEventArgs e)
      {
         // Only the string type currently held as DataType updates the size; reading DataType can
         // build it first.
         if (DataType == stringType)
         {
            UpdateFromStringType(stringType);
         }
      }

      private void OnInitialValuePropertyChanged(IAcfValue initialValue, PropertyChangedEventArgs e)
      {
         // The row keeps the value's text form.
         _row.InitValue = initialValue.ToString();
      }


      #endregion
      #region Initial value property and related family of methods

      public IAcfValue InitialValue
      {
         get { return GetInitialValue(); }
         set { SetInitialValue(value); }
      }

      private IAcfValue InitializeInitialValue()
      {
         _initialValue = CreateInitialValue();
         PostInitializeChild(_initialValue);
         return _initialValue;
      }

      private IAcfValue CreateInitialValue()
      {
         // A null InitValue gives an empty body value with no data type; otherwise the text is
         // parsed against DataType, which may be built first.
         if (_row.IsInitValueNull())
         {
            return new Isa5SimpleBodyValue(string.Empty);
         }
         return new Isa5SimpleBodyValue(_row.InitValue, DataType);
      }

      private void SetInitialValue(IAcfValue value)
      {
         // A value whose text equals the stored InitValue is ignored, even when it is a different
         // object.
         if (!_row.IsInitValueNull() && (_row.InitValue == value.ToString()))
            return;

         // If we are not allowed to set the initial value, terminate
         if (!DemandFeature("SetInitialValue", AcfControlFeatures.EditVariable, AcfFeatureArgs.Empty))
            return;

         NotifyPropertyChanging("InitialValue");
         // The row is written here; InitValue is also updated when the value later raises
         // PropertyChanged.
         _row.InitValue = value.ToString();
         _initialValue = value;
         PostInitializeChild(_initialValue);
         NotifyPropertyChanged("InitialValue");
      }

      private IAcfValue GetInitialValue()
      {
         return _initialValue ?? InitializeInitialValue();
      }

      #endregion
      #region Helper methods

      public void ResetInitialValue()
      {
         // The cached value is unsubscribed before it is dropped, so the next read rebuilds it
         // from the row.
         if (_initialValue != null)
            UnsubscribeFromComponent(_initialValue);
         _initialValue = null;
      }

      #endregion

      #region Implementation of AcfElementBase methods

      protected override AcfElementStatus GetStatusCore()
      {
         // Every status read recomputes Modified from ReadOnly: read-only clears the flag,
         // otherwise it is set, and all other flags are kept.
         if (ReadOnly)
         {
            _status &= ~AcfElementStatus.Modified;
         }
         else
         {
            _status |= AcfElementStatus.Modified;
         }

         return _status;
      }


      #endregion

   }
}
