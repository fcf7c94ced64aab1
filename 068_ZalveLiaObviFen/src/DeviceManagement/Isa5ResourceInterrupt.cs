/*
 * Wraps one row of the Instance_of_Interrupt table as a read-only external variable of a resource,
 * linking a target interrupt to a program. The name, data type and comment come from the interrupt
 * wrapper that the row's RefInterrupt key resolves to. The initial value is stored as text in the
 * row's InitValue column. Setting Program to a POU points the row at that POU and adds a detached
 * row to the database. Setting Program to null, or clearing the parent, deletes the row and drops
 * the reference. Most getters treat a null or deleted row as empty or null, but
 * CreateInitialValue, AttachToPou and GetDatabase read the row unchecked, so SetRow must supply a
 * row first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.FeatureMatrix;
using ZalveLia.ObviFen.FeatureMatrix.Features.DeviceManagement;

namespace ZalveLia.ObviFen.DeviceManagement
{
    public class Isa5ResourceInterrupt : Isa5Variable, IIsa5ResourceInterrupt, IIsa5DatabaseWrapper
    {
        /// <summary>
        /// Backing table row; it becomes null after DetachFromPou or Dispose, which the guarded
        /// getters then report as empty or null.
        /// </summary>
        private ZalveLia.ObviFen.ProjectStructure.Instance_of_InterruptRow _row;
        private Isa5VariableProxy _proxy;
        /// <summary>
        /// Cached status, passed by reference to parent-access, row and deletion helpers, which
        /// update it in place.
        /// </summary>
        private AcfElementStatus _status = AcfElementStatus.Valid;
        /// <summary>
        /// Starts as the protected read-only mask and is revalidated against Status on every read.
        /// </summary>
        private int _attributes = Isa5AttributesUtility.ProtectedReadOnlyVariableAttributes;

        public Isa5ResourceInterrupt()
        {
            // Lets an emptied InitialValue clear the row's column once the variable has a parent.
            PropertyChanged += OnPropertyChanged;
        }

        protected override void Dispose(bool disposing)
        {
            // Dropping the row makes later guarded getters return empty values instead of touching
            // the table.
            _row = null;
            base.Dispose(disposing);
        }

        protected override bool IsValidVariableKind(AcfVariableKind variableKind)
        {
            // Any kind is accepted, but GetKindCore always reports VarExternal.
            return true;
        }

        public override AcfReadWriteAccess AccessRights
        {
            // Access is fixed, so the setter below discards assignments.
            get { return AcfReadWriteAccess.ReadOnly; }
            set { }
        }

        public override AcfVariableModifier Modifier
        {
            get { return AcfVariableModifier.None; }
            set { }
        }

        protected override IAcfDataType GetDataType()
        {
            // Returning early also avoids dereferencing Interrupt, which is null for a missing or
            // deleted row.
            if (_row == null || _row.RowState == DataRowState.Deleted)
            {
                return null;
            }
            return Interrupt.DataType;
        }

        /// <summary>
        /// The data type belongs to the interrupt, so assignments here are ignored.
        /// </summary>
        protected override void SetDataType(IAcfDataType dataType)
        {
        }

        protected override IAcfValue CreateInitialValue()
        {
            // A null column is parsed as empty text; the row itself is not null-checked here.
            var textValue = _row.IsInitValueNull() ? String.Empty : _row.InitValue;
            // Complex types parse the text against the type's field list; other types use the
            // simple body value.
            if (DataType.IsComplexType)
            {
                var complexValue = new Isa5ComplexBodyValue(textValue, ((IAcfFieldCollectionProvider)DataType).Fields, false);
                return complexValue;
            }

            return new Isa5SimpleBodyValue(textValue, DataType);
        }

        protected override void SetInitialValueCore(IAcfValue value)
        {
            // Validation runs before anything is stored; the first invalid result throws, so only
            // its message is reported and neither the base value nor the row changes.
            var validationResults = new List<IAcfValidationResult>();

            IAcfVerifiablePart verifiablePart = value;
            if (verifiablePart != null && verifiablePart.Validator != null)
            {
                verifiablePart.Validator.Validate((IAcfElement)value, validationResults);
            }

            IEnumerable<IAcfValidationResult> invalidResults =
                from valueResult in validationResults
                where valueResult.IsValid == false
                select valueResult;

            foreach (var validationResult in invalidResults)
            {
                throw new ArgumentException(validationResult.Message, "value");
            }

            // The base keeps the value object, and its text form is then mirrored into the row.
            base.SetInitialValueCore(value);
            SetInitialStringValue(value.ToString());

        }

        private void SetInitialStringValue(string textValue)
        {
            if (_row == null || _row.RowState == DataRowState.Deleted)
            {
                return;
            }

            // An unchanged text skips both the row edit and the property-change notification.
            if (textValue == GetStringInitialValue())
            {
                return;
            }

            // Empty text is stored as a null column, which GetStringInitialValue maps back to an
            // empty string, so the two stay symmetric.
            if (String.IsNullOrEmpty(textValue))
            {
                _row.SetInitValueNull();
            }
            else
            {
                _row.InitValue = textValue;
            }
            // Deferred notification reaches OnPropertyChanged through the subscription made in the
            // constructor.
            DeferPropertyChanged("InitialValue");
        }

        private string GetStringInitialValue()
        {
            if (_row == null || _row.RowState == DataRowState.Deleted)
            {
                return String.Empty;
            }

            if (_row.IsInitValueNull())
            {
                return String.Empty;
            }
            return _row.InitValue;
        }

        protected override AcfElementStatus GetStatusCore()
        {
            // Parent access denials are folded into _status before the row contributes its own
            // state.
            Isa5Element.FollowParentDenyAccesses(this, ref _status);

            if (_row == null)
            {
                return _status;
            }

            return _row.UpdateStatus(ref _status);
        }

        protected override string GetNameCore()
        {
            if (_row == null || _row.RowState == DataRowState.Deleted)
            {
                return String.Empty;
            }
            // The name is taken from the linked interrupt, which is why SetNameCore does nothing.
            return Interrupt.Name;
        }

        protected override void SetCommentCore(string comment)
        {
            if (Interrupt != null)
            {
                Interrupt.Comment = comment;
            }
        }

        protected override string GetCommentCore()
        {
            if (Interrupt == null)
            {
                return String.Empty;
            }
            return Interrupt.Comment ?? String.Empty;
        }

        protected override void SetNameCore(string newName)
        {

        }

        protected override void SetParentCore(IAcfElement newParent)
        {
            // Re-setting the same parent is a no-op, so no detach or status change happens.
            if (ReferenceEquals(newParent, Parent))
            {
                return;
            }

            if (newParent == null)
            {
                // detach ourselves from the current program
                DetachFromPou();
            }
            else
            {
                // Only an Isa5Resource whose RefResource matches the current resource is accepted;
                // any other type throws InvalidCastException.
                var newResource = newParent as Isa5Resource;

                if (newResource != null)
                {
                    if (newResource.RefResource != ((Isa5Resource)Resource).RefResource)
                    {
                        throw new ArgumentException("Invalid hierarchy", "newParent");
                    }
                }
                else
                {
                    throw new InvalidCastException("Unable to cast to Isa5Resource");
                }
            }

            // Moving from a parent to none marks the cached status deleted, matching the row
            // deleted just above.
            if (Parent != null && newParent == null)
            {
                Isa5RowWrapper.UpdateDeletedStatus(ref _status);
            }

            base.SetParentCore(newParent);
        }

        private void AttachToPou(Isa5Pou pou)
        {
            // The database is read from the POU before the state check, so the POU must already
            // belong to a database.
            var database = ((IIsa5DatabaseWrapper)pou).GetDatabase();
            if (_row.RowState == DataRowState.Deleted)
            {
                return;
            }
            // The POU's key becomes this row's RefProg, and the POU is flagged as an interrupt
            // program.
            _row.RefProg = pou.GetPouRow().RefPOUs;
            pou.IsInterrupt = true;
            // Only a detached row is added to the table; a row already in the table just gets its
            // RefProg changed.
            if (_row.RowState == DataRowState.Detached)
            {
                database.Instance_of_Interrupt.AddInstance_of_InterruptRow(_row);
            }
        }

        private void DetachFromPou()
        {
            if (_row == null)
            {
                return;
            }
            // DataRow.Delete marks a stored row Deleted and removes a newly added one; the
            // reference is then cleared.
            _row.Delete();
            SetRow(null);
        }

        internal void SetRow(ProjectStructure.Instance_of_InterruptRow Row)
        {
            // Uses the same SyncRoot lock as GetDatabase, so the row is not swapped while the
            // dataset is read from it.
            lock (SyncRoot)
            {
                _row = Row;
            }
        }

        internal ProjectStructure.Instance_of_InterruptRow GetRow()
        {
            return _row;
        }

        protected override bool HasViewpointCore(Guid viewpoint)
        {
            // Adds the dictionary editor viewpoint to those the base reports.
            return viewpoint == AcfViewpoint.DictionaryEditor || base.HasViewpointCore(viewpoint);
        }

        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        protected override AcfVariableKind GetKindCore()
        {
            return AcfVariableKind.VarExternal;
        }

        public override IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            // Resolves the row's owning POU and makes sure its variable collection exists before
            // returning it.
            var pou = GetRow().GetOwner();
            return pou.GetWrapper().InitializeVariablesIfNecessary();
        }

        public override IAcfCategory Category
        {
            get { return Isa5VariableCategories.Interrupt; }
        }

        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            if (!IsAllowFeature(featureId, args))
            {
                return false;
            }
            // Empty arguments are replaced with an element argument naming this variable.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        protected override bool IsAllowFeature(Guid feature, IAcfFeatureArgs args)
        {
            IAcfPropertyFeatureArgs propertyFeatureArgs = args as IAcfPropertyFeatureArgs;
            // An edit request aimed at the InitialValue property is allowed outright; other
            // EditVariable requests need MakeModifiable to succeed.
            bool isAllowEditInitialValue = propertyFeatureArgs != null &&
                                           string.Equals(propertyFeatureArgs.PropertyName, "InitialValue");

            if (feature == AcfControlFeatures.EditVariable)
            {
                return isAllowEditInitialValue || EditUtils.MakeModifiable(this, false);
            }

            return base.IsAllowFeature(feature, args);
        }

        protected override int GetAttributesCore()
        {
            // Recomputed on every read so the mask follows status changes such as deletion.
            _attributes = Isa5AttributesUtility.ValidateAttributes(_attributes, Status);
            return _attributes;
        }

        /// <summary>
        /// Attributes are derived from status, so assignments are ignored.
        /// </summary>
        protected override void SetAttributesCore(int attributes)
        {
        }

        #region IIsa5ResourceInterrupt Members

        public IIsa5TargetInterrupt Interrupt
        {
            get
            {
                if (_row == null || _row.RowState == DataRowState.Deleted)
                {
                    return null;
                }

                IIsa5DatabaseWrapper wrapper = this;
                var database = wrapper.GetDatabase();
                // The interrupt row is looked up by key on every read rather than cached.
                var interruptRow = database.Interrupt.FindByRefInterrupt(_row.RefInterrupt);
                return interruptRow.GetWrapper();
            }

            set
            {
                if (_row == null || _row.RowState == DataRowState.Deleted)
                {
                    return;
                }

                //Demand feature EditResourceInterrupt
                if (!base.DemandFeature("SetInterrupt", Isa5DeviceManagementFeatures.EditResourceInterrupt, AcfFeatureArgs.Empty))
                {
                    return;
                }

                // Only an Isa5TargetInterrupt is accepted; its row key is copied into this row.
                var interruptWrapper = value as Isa5TargetInterrupt;
                if(interruptWrapper != null)    
                {
                    _row.RefInterrupt = interruptWrapper.GetRow().RefInterrupt;
                }
                else
                {    
                    throw new ArgumentException("Interrupt is not valid");
                }
            }
        }

        public IIsa5Program Program
        {
            get
            {
                if (_row == null || _row.RowState == DataRowState.Deleted)
                {
                    return null;
                }
                // The program wrapper comes from the row's parent POU row.
                return (IIsa5Program)_row.POUsRow.GetWrapper();
            }

            set
            {
                //Demand feature EditResourceInterrupt
                if (!base.DemandFeature("SetProgram", Isa5DeviceManagementFeatures.EditResourceInterrupt, AcfFeatureArgs.Empty))
                {
                    return;
                }

                if (value == null)
                {
                    DetachFromPou();
                    return;
                }
                var program = value as Isa5Pou;
                if (program != null)
                {
                    AttachToPou(program);
                }
                else
                {
                    throw new ArgumentException("Program is not valid");
                }
            }
        }

        public IIsa5Resource Resource
        {
            get
            {
                //Check state of variable before get resource
                if (_row != null && _row.RowState != DataRowState.Deleted)
                {
                    //Find Pou by database that contain POUsRow.
                    //POUs is a property of database when access POUs return new value of POUsRow => invalid resource
                    var database = ((IIsa5DatabaseWrapper) this).GetDatabase();
                    // The resource is found through the chain RefProg, then the POU row, then its
                    // RefResource; a missing link at either step returns null.
                    var pouRow = database.POUs.FindByRefPOUs(_row.RefProg);
                    if (pouRow != null)
                    {
                        var resourceRow = database.Resources.FindByRefResource(pouRow.RefResource);
                        if (resourceRow != null)
                        {
                            return resourceRow.GetWrapper();
                        }
                    }
                }
                return null;
            }
        }

        #endregion


        #region IIsa5DatabaseWrapper Members

        ZalveLia.ObviFen.ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
        {
            lock (SyncRoot)
            {
                // The row's table belongs to the project dataset, which is cast to the typed
                // project structure.
                return (ZalveLia.ObviFen.ProjectStructure) _row.Table.DataSet;
            }
        }

        #endregion

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications are ignored while the variable has no parent.
            if (Parent == null)
            {
                return;
            }

            if (e.PropertyName == "InitialValue")
            {
                OnInitialValuePropertyChanged(InitialValue, e);
            }
        }

        private void OnInitialValuePropertyChanged(IAcfValue initialValue, PropertyChangedEventArgs e)
        {
            // Only empty text is handled here, by clearing the column; non-empty text is written
            // by SetInitialStringValue.
            string textValue = initialValue.ToString();
            if (string.IsNullOrEmpty(textValue))
            {
                _row.SetInitValueNull();
                return;
            }
        }

        protected override bool GetIsDeletedCore()
        {
            // Having no row counts as deleted, as does a row in the Deleted state.
            if (_row == null)
            {
                return true;
            }
            return _row.RowState == DataRowState.Deleted;
        }
    }
}
