/*
 * Backs a parameter cell whose value is chosen in a data item browser, either as a link to another
 * parameter or as an indirect reference to one. The constructor sets the mode. When the edited
 * parameter is a reference item, ParameterItem is set and the indirect rules apply; otherwise it
 * is null and the link rules apply. The browser reads LegalValues for its choices and calls
 * DIBItemSelected on a pick. That call writes the numeric value to the parent cell's EditValue and
 * the shown text to SelectedParameter.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.OperationComponents;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using TorvaZa.Client.Services.Query.AbstractItem;
using TorvaZa.UI;
using TorvaZa.UI.Views;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    public class ParameterCellDIBField : NotifyPropertyChanged, IParameterDIB
    {
        #region Attributes and Properties

        /// <summary>
        /// The parameter value this cell edits; its ParameterItem supplies the node for the client
        /// manager and decides between link and indirect mode.
        /// </summary>
        private IDpiBasicParameterItemValue m_dpiParameterData;

        #region ParameterCellParent
        private ParameterCell m_parent;

        public ParameterCell ParameterCellParent
        {
            get
            {
                return this.m_parent;
            }

            set
            {
                this.m_parent = value;
                RaisePropertyChanged("ParameterCellParent");
            }
        }
        #endregion // ParameterCellParent

        public Boolean CanWrite
        { 
            get
            {
                // Writable exactly when the parent cell is not read-only; it is read from the
                // parent on each access, so it raises no notification of its own.
                return !this.m_parent.IsReadOnly;
            }
        }

        #region SelectedParameter
        private string m_selectedParameter;

        public string SelectedParameter
        {
            get
            {
                return m_selectedParameter;
            }

            set
            {
                this.m_selectedParameter = value;
                RaisePropertyChanged("SelectedParameter");
            }
        } 
        #endregion // SelectedParameter
        #region ParameterItem
        public IDpiParameterItemParRef ParameterItem { get; private set; } 
        #endregion // ParameterItem
        #region Manager
        public DpiParSelClientManager Manager { get; private set; } 
        #endregion // Manager

        /// <summary>
        /// Zero (no parameter) is offered unless the reference's descriptor disallows it.
        /// </summary>
        public bool HasDisabledOption
        {
            get { return !(this.ParameterItem.IsNotNull() && this.ParameterItem.ExtendedDescriptor.HasFlag(DpiParameterExtendedDescriptor.DisallowZero)); }
        }

        /// <summary>
        /// A digital indirect reference picks a bit of the referenced parameter.
        /// </summary>
        public bool DoesParItemUseBits
        {
            get { return this.ParameterItem.IsNotNull() && this.ParameterItem.IsDigitalIndirect; }
        }

        #region DisplayOnInitialLoad
        private bool m_displayOnInitialLoad;

        public bool DisplayOnInitialLoad
        {
            get
            {
                return this.m_displayOnInitialLoad;
            }

            set
            {
                this.m_displayOnInitialLoad = value;
                RaisePropertyChanged("DisplayOnInitialLoad");
            }
        }
        #endregion // DisplayOnInitialLoad

        #endregion // Attributes and Properties

        #region Constructor

        static ParameterCellDIBField()
        {
            // A static constructor runs once per process, before the first instance is created or
            // a static member is used.
            TorvaZa.UI.XceedDeploymentLicense.SetLicense();
        }
        public ParameterCellDIBField(ParameterCell parent, IDpiBasicParameterItemValue dpiParameterData)
        {
            this.m_parent = parent;
            this.m_dpiParameterData = dpiParameterData;
            // The client manager is built on the node of the edited item's own manager.
            this.Manager = new DpiParSelClientManager(this.m_dpiParameterData.ParameterItem.Manager.Node);
            // The as-cast leaves ParameterItem null for items that are not references; that null
            // routes selection and legal values to the link path.
            this.ParameterItem = this.m_dpiParameterData.ParameterItem as IDpiParameterItemParRef;
            // The field is set directly, so the initial text comes from the parent's display value
            // without a change notification.
            this.m_selectedParameter = this.m_parent.DisplayValue.ToString();
            DisplayOnInitialLoad = true;
        }

        #endregion // Constructor

        #region DIB Methods

        // Dib Events
        public void DIBItemSelected(DataItemBrowser sender)
        {
            // The browser's chosen item is turned back into a drive parameter item; both handlers
            // below accept a null result.
            IStdDriveParameterItem selectedParameter = sender.SelectedDataItemBase.GetParameterItem();

            if (this.ParameterItem.IsNotNull())
                this.SetParameterIndirect(sender, selectedParameter);
            else
                this.SetParameterLink(selectedParameter);
        }

        // Set Parameters (Dependend on DIB selection)

        private void SetParameterLink(IStdDriveParameterItem parItem)
        {
            // With no selection the link is cleared: the value becomes 0 and the text "0". A
            // chosen parameter with instance 12 named Speed gives 12 and "12 - Speed".
            UInt16 instance = 0;
            string displayValue = "0";

            if (parItem.IsNotNull())
            {
                instance = parItem.Instance;
                displayValue = parItem.Instance + " - " + parItem.Name;
            }

            this.m_parent.EditValue = instance;
            this.SelectedParameter = displayValue;
        }

        private void SetParameterIndirect(DataItemBrowser sender, IStdDriveParameterItem parItem)
        {
            DpiIndirect dpiIndirect = null;

            if (parItem is IDpiBasicParameterItem)
            {
                // Digital indirect references also take the bit picked in the browser; other
                // references take only the parameter.
                if (this.ParameterItem.IsDigitalIndirect)
                {
                    Byte bitValue = sender.SelectedDataItemBase.GetBitValue();
                    dpiIndirect = new DpiIndirect((IDpiBasicParameterItem)parItem, bitValue);
                }
                else
                {
                    dpiIndirect = new DpiIndirect((IDpiBasicParameterItem)parItem);
                }
            }
            else if (parItem.IsNull())
            {
                dpiIndirect = new DpiIndirect(this.ParameterItem.GetTextForZero());
            }

            if (dpiIndirect.IsNotNull())
            {
                // Set the associated view model data properties
                this.m_parent.EditValue = this.ParameterItem.GetInternalValue(dpiIndirect.NumericValue);
                this.SelectedParameter = dpiIndirect.ScaledValue.String;
            }
        }
        #endregion

        #region IParameterDIB

        public IEnumerable<DataItemBase> LegalValues
        {
            get
            {
                // Defined in IParameterDIB
                return this.GetLegalValues().Keys;
            }
        }

        /// <summary>
        /// Maps each browser item to the number that selecting it stores: the instance for links,
        /// the reference's numeric value for indirects.
        /// </summary>
        public Dictionary<DataItemBase, UInt32> GetLegalValues()
        {
            // Only indirect Parameters are valid
            if (this.ParameterItem != null)
                return this.GetIndirectValues();

            // Links
            return this.GetLinkValues();
        }

        private Dictionary<DataItemBase, UInt32> GetLinkValues()
        {
            Dictionary<DataItemBase, UInt32> source = new Dictionary<DataItemBase, uint>();
            IDpiParameterItem dpiPar = this.m_dpiParameterData.ParameterItem as IDpiParameterItem;
            ICollection<IStdDriveParameterItem> linkableParameters = dpiPar.Link.GetAllAvailableLinks();

            // Each linkable parameter becomes a new DataItemBase mapped to its instance number,
            // widened to UInt32.
            foreach (var par in linkableParameters)
            {
                DataItemBase dataItemBase = new DataItemBase();
                dataItemBase.SetParameterItem(par);
                source.Add(dataItemBase, par.Instance);
            }

            return source;
        }

        private Dictionary<DataItemBase, UInt32> GetIndirectValues()
        {
            Dictionary<DataItemBase, UInt32> source = new Dictionary<DataItemBase, uint>();
            ICollection<DpiIndirect> indirects = this.ParameterItem.GetAllAvailableReferences();

            foreach (var indirect in indirects)
            {
                DataItemBase dataItemBase = new DataItemBase();
                dataItemBase.SetParameterItem(indirect.ParameterItem);
                source.Add(dataItemBase, indirect.NumericValue);
            }

            return source;
        }
        #endregion
    }
}
