using SELDALOR.IOFramework.Globalization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SELDALOR.IOFramework.Variable.ViewModel;
using SELDALOR.IOFramework.Variable;

namespace SELDALOR.IOFramework.GenericProfileBasedModule.ViewModel
{
    /// <summary>
    /// View model for the general page of a generic module. Several properties query the module
    /// manager on every read, so bindings always see the current revisions and online state.
    /// </summary>
    internal class GenericModuleGeneralPageViewModel : INotifyPropertyChanged, IDisposable
    {
        private IGenericIOModule genericIoModule;
        private int slotID;
        private RelayCommand _openHelpFileCommand;

        /// <summary>
        /// The slot comes from the page manager, which counts from zero. genericIoModule is null
        /// when the page manager holds a non-generic module.
        /// </summary>
        public GenericModuleGeneralPageViewModel(IModuleConfigPageMgr mgr)
        {
            genericIoModule = mgr.IOModuleObj as IGenericIOModule;
            slotID = mgr.GetModuleSlotId();
            SubscribeEvents();
        }

        private void SubscribeEvents()
        {
            IModuleKeeper moduleKeeper = IOModuleManager.Instance.GetModuleKeeper();
            if (moduleKeeper != null)
            {
                // Removing the handler before adding it means a repeated subscribe never leaves
                // the handler attached twice.
                moduleKeeper.OnlineStateChanged -= ModuleKeeperOnOnlineStateChanged;
                moduleKeeper.OnlineStateChanged += ModuleKeeperOnOnlineStateChanged;
            }
        }

        private void UnSubscribeEvents()
        {
            // Unlike SubscribeEvents, this does not check for a null keeper.
            IOModuleManager.Instance.GetModuleKeeper().OnlineStateChanged -= ModuleKeeperOnOnlineStateChanged;
        }

        public int DisplayModuleSlot
        {
            get
            {
                // The slot is shown counting from one, so internal slot 0 is displayed as 1.
                return slotID + 1;
            }
        }

        /// <summary>
        /// All three properties depend on the online state and compute their values on each read,
        /// so a change notification is enough to refresh them.
        /// </summary>
        private void ModuleKeeperOnOnlineStateChanged(object sender, OnlineStateChangeEventArgs onlineStateChangeEventArgs)
        {
            NotifyPropertyChanged("IsCompatibleMessageLabelVisible");
            NotifyPropertyChanged("CompatibleOrNotMessage");
            NotifyPropertyChanged("IsViewEditable");
        }

        #region Profile Revision Compatible Or Not

        /// <summary>
        /// Gets a value indicating whether this instance is compatible message label visible.
        /// Visible if the NGIO module is compatible or Not.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is compatible message label visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsCompatibleMessageLabelVisible
        {
            get
            {
                // The message is shown only while online, because the physical module is read from
                // the attached hardware.
                return IOModuleManager.Instance.GetModuleKeeper().IsOnline && !string.IsNullOrEmpty(CompatibleOrNotMessage);
            }
        }

        public string CompatibleOrNotMessage
        {
            get
            {
                return GetGenericProfileRevisionCompatibleOrNotMessage();
            }
        }

        private string GetGenericProfileRevisionCompatibleOrNotMessage()
        {
            // Any failure while reading the hardware or comparing revisions results in no message
            // rather than an error.
            try
            {
                UInt16 physicalVendorID, physicalProductType, physicalProductCode, physicalRevision;
                IOModuleManager.Instance.GetModuleKeeper().GetPhysicalExpansionModuleInfo((ushort)slotID, out physicalVendorID, out physicalProductType, out physicalProductCode, out physicalRevision);
                int revSelectedAndPhysicalModuleCompareResult = ComparePhysicalAndConfiguredRevision(physicalVendorID, physicalProductType, physicalProductCode, physicalRevision);
                // 1 means the hardware major revision is newer than the configured one (backward
                // compatible); -1 means it is older and not compatible.
                if (revSelectedAndPhysicalModuleCompareResult == 1)
                {
                    return string.Format(Resource.GenericProfileRevisionBackwardCompatible, genericIoModule.MajorRev, GetMajorRevision(physicalRevision));
                }
                else if (revSelectedAndPhysicalModuleCompareResult == -1)
                {
                    return string.Format(Resource.GenericProfileRevisionNotCompatible, genericIoModule.MajorRev, GetMajorRevision(physicalRevision));
                }
            }
            catch (Exception)
            {
            }

            return string.Empty;
        }

        /// <summary>
        /// Compare the physical module and configured module
        /// Return 0 if they are the same revision or not the same generic module family
        /// Return 1 if physical module is backward compatible configured module
        /// Return -1 if physical module is not compatible configured module
        /// </summary>
        /// <param name="physicalVendorID">The physical vendor unique identifier.</param>
        /// <param name="physicalProductType">Type of the physical product.</param>
        /// <param name="physicalProductCode">The physical product code.</param>
        /// <param name="physicalRevision">The physical revision.</param>
        /// <returns>compare result among physical and configured module</returns>
        public int ComparePhysicalAndConfiguredRevision(UInt16 physicalVendorID, UInt16 physicalProductType, UInt16 physicalProductCode, UInt16 physicalRevision)
        {
            // Different hardware, or a module with only one revision, never produces a warning.
            if (!IsSameModule(physicalVendorID, physicalProductType, physicalProductCode)
                || this.Revisions.Count <= 1)
            {
                return 0;
            }

            UInt16 physicalMajorRev = GetMajorRevision(physicalRevision);
            UInt16 configuredMajorRev = GetMajorRevision(SelectedRevision);

            // Only the major revision is compared. For example, configured major 2 against
            // physical major 3 returns 1, and against physical major 1 returns -1.
            if (physicalMajorRev == configuredMajorRev)
            {
                return 0;
            }
            else if (physicalMajorRev > configuredMajorRev)
            {
                return 1;
            }
            else
            {
                return -1;
            }
        }

        public virtual bool IsSameModule(UInt16 physicalVendorID, UInt16 physicalProductType, UInt16 physicalProductCode)
        {
            if (genericIoModule.VendorID == physicalVendorID
                && genericIoModule.ProductType == physicalProductType
                && genericIoModule.ProductCode == physicalProductCode)
            {
                return true;
            }

            return false;
        }

        private byte GetMajorRevision(UInt16 revision)
        {
            byte majorRev, minorRev, errorCorrectionRev;
            string series;
            // The revision word is split into its series, major, minor and error-correction parts,
            // and only the major part is kept.
            Utilities.ParseSeriesRevisionWord(revision, out series, out majorRev, out minorRev, out errorCorrectionRev);
            return majorRev;
        }

        #endregion

        #region Profile Generic Module

        /// <summary>
        /// Gets the name of the generic vende.
        /// </summary>
        /// <value>
        /// The name of the generic vende.
        /// </value>
        public string GenericVendeName
        {
            get
            {
                if (genericIoModule != null)
                {
                    return genericIoModule.VendorName;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the description.
        /// Foe generic profiled module, expeted no multiple languages supported.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public string GenericDescription
        {
            get
            {
                if (genericIoModule != null)
                {
                    return genericIoModule.Description;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the type of the product.
        /// </summary>
        /// <value>
        /// The type of the product.
        /// </value>
        public string GenericProductType
        {
            get
            {
                if (genericIoModule != null)
                {
                    return GetProductType(genericIoModule.ProductType);
                }

                return null;
            }
        }

        private string GetProductType(UInt16 prodType)
        {
            // Any product type not listed here maps to the default label.
            switch ((ProductType)prodType)
            {
                case ProductType.GeneralModule:
                    return Resource.IOFrameworkSDKProdTypeGeneral;
                case ProductType.DigitalModule:
                    return Resource.IOFrameworkSDKProdTypeDescrit;
                case ProductType.AnalogModule:
                    return Resource.IOFrameworkSDKProdTypeAnalog;
                case ProductType.SpecialtyModule:
                    return Resource.IOFrameworkSDKProdTypeSpecialty;
                case ProductType.CommunicateModule:
                    return Resource.IOFrameworkSDKProdTypeComms;
                default:
                    return Resource.IOFrameworkSDKProdTypeDef;
            }
        }

        /// <summary>
        /// Gets the revision.
        /// For generic profiled module, Not support subsection and error correction number, so the revision is the major Revision number
        /// </summary>
        /// <value>
        /// The revision.
        /// </value>
        public string GenericRevision
        {
            get
            {
                // This property, unlike its siblings, is not null-guarded.
                return genericIoModule.MajorRev.ToString();
            }
        }

        public RelayCommand OpenHelpFileCommand
        {
            get
            {
                if (_openHelpFileCommand == null)
                {
                    _openHelpFileCommand = new RelayCommand(param => { OpenHelpFile(); });
                }

                return _openHelpFileCommand;
            }
        }

        private void OpenHelpFile()
        {
            GenericModuleHelpLanucher.OpenHelpFile(genericIoModule.ProfileFolderPath, genericIoModule.HelpFileName);
        }


        /// <summary>
        /// Gets the revisions.
        /// </summary>
        /// <value>
        /// The revisions.
        /// </value>
        public IList<GenericModuleRevisonDisplayObject> Revisions
        {
            get
            {
                // Every read queries the module manager again and builds a new list. Entries are
                // kept only for revisions supported in this slot, and duplicates are removed by
                // major revision through Equals.
                List<GenericModuleRevisonDisplayObject> revisions = new List<GenericModuleRevisonDisplayObject>();
                IList<IIOModule> modules = IOModuleManager.Instance.GetIOModules(null, genericIoModule.VendorID, genericIoModule.ProductType, genericIoModule.ProductCode);
                foreach (IIOModule module in modules)
                {
                    if (IsSupportedSlot(module))
                    {
                        GenericModuleRevisonDisplayObject revisionObject = new GenericModuleRevisonDisplayObject(module);
                        // List.Contains uses Equals, so two profiles with the same major revision
                        // produce only one entry, and the first one found is kept.
                        if (!revisions.Contains(revisionObject))
                        {
                            revisions.Add(revisionObject);
                        }
                    }
                }

                // Sorting is by major revision, newest first, following the display object's
                // CompareTo.
                revisions.Sort();
                return revisions;
            }
        }

        private bool IsSupportedSlot(IIOModule module)
        {
            return IOModuleManager.Instance.IsSupportedSlot(null, module.VendorID, module.ProductType, module.ProductCode, module.ModuleRevision, (UInt16)slotID);
        }

        /// <summary>
        /// Gets or sets the selected revision.
        /// </summary>
        /// <value>
        /// The selected revision.
        /// </value>
        public UInt16 SelectedRevision
        {
            get
            {
                return genericIoModule.ModuleRevision;
            }
            set
            {
                // Choosing a revision replaces the wrapped module with the catalog module for that
                // revision and announces the change to the module manager. If no module exists for
                // that revision, nothing happens.
                if (value != genericIoModule.ModuleRevision)
                {
                    IGenericIOModule module = IOModuleManager.Instance.GetIOModule(null, genericIoModule.VendorID, genericIoModule.ProductType, genericIoModule.ProductCode, value) as IGenericIOModule;
                    if (module != null)
                    {
                        genericIoModule = module;
                        ModuleSelectedEventArgs args = new ModuleSelectedEventArgs(
                         true,
                         genericIoModule,
                         value,
                         genericIoModule.InputDataCount,
                         genericIoModule.OutputDataCount,
                         genericIoModule.NumOfInputs,
                         genericIoModule.NumOfOutputs,
                         genericIoModule.NumOfStatus,
                         genericIoModule.NumOfControls,
                         genericIoModule.StatusOffset,
                         genericIoModule.ControlOffset,
                         genericIoModule.DataAccessor);

                        IOModuleManager.Instance.FireModuleSelectedForChangeRevision(args);
                        // Only the description is re-notified; other bound values still show the
                        // old module until the view reads them again.
                        NotifyPropertyChanged("GenericDescription");
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is revisions comboBox visible.
        /// if only one revision, merged as a lebal; otherwise a comboBox for revision selection
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is revisions comboBox visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRevisionsComboxVisible
        {
            get
            {
                // The revision list is rebuilt on each check. More than one revision shows the
                // combo box, exactly one shows the label, and zero shows neither.
                return this.Revisions.Count > 1;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is revision label visible.
        /// if only one revision, merged as a lebal; otherwise a comboBox for revision selection
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is revision label visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRevisionLabelVisible
        {
            get
            {
                return this.Revisions.Count == 1;
            }
        }

        public void Dispose()
        {
            this.UnSubscribeEvents();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChangedEventArgs e = new PropertyChangedEventArgs(propertyName);
                PropertyChanged(this, e);
            }
        }
        #endregion

        #region IsViewEditable
        /// <summary>
        /// Gets a value indicating whether this instance is view Editable.
        /// </summary>
        /// <value>
        /// true when controller is not online; otherwise false;
        /// </value>
        public bool IsViewEditable
        {
            get
            {
                return !IOModuleManager.Instance.GetModuleKeeper().IsOnline;
            }
        }

        #endregion

        #region IODATA
        /// <summary>
        /// Gets the Input data list.
        /// </summary>
        /// <value>
        /// The input data list.
        /// </value>
        public List<VariableViewModel> InputData
        {
            get
            {
                return VariableHelper.GetExpansionVariableData(TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.ExpansionIODeviceTypeConstants.eInputOutput.input, this.genericIoModule, slotID);
            }
        }

        /// <summary>
        /// Gets the Output data list.
        /// </summary>
        /// <value>
        /// The Output data list.
        /// </value>
        public List<VariableViewModel> OutputData
        {
            get
            {
                return VariableHelper.GetExpansionVariableData(TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.ExpansionIODeviceTypeConstants.eInputOutput.output, this.genericIoModule, slotID);
            }
        }

        /// <summary>
        /// Gets the Status data.
        /// </summary>
        /// <value>
        /// The Status data.
        /// </value>
        public List<VariableViewModel> StatusData
        {
            get
            {
                return VariableHelper.GetExpansionStatusVariableData(this.genericIoModule, slotID);
            }
        }

        /// <summary>
        /// Gets the control data.
        /// </summary>
        /// <value>
        /// The control data.
        /// </value>
        public List<VariableViewModel> ControlData
        {
            get
            {
                return VariableHelper.GetExpansionControlVariableData(this.genericIoModule, slotID);
            }
        }

        public bool IsIODataVisible
        {
            get
            {
                // Each call here rebuilds the input and output lists more than once.
                return (this.InputData != null && this.InputData.Count > 0) || (this.OutputData != null && this.OutputData.Count > 0);
            }
        }
        #endregion
    }
}
