/*
 * Presents one configured expansion module to the general page as display strings and variable
 * lists. The constructor reads the module and its zero-based slot from the page manager once.
 * Every property then reads only those two fields on each get. The variable lists are therefore
 * rebuilt by VariableHelper on every access rather than cached.
 */
using System.Collections.Generic;
using SELDALOR.IOFramework.Globalization;
using SELDALOR.IOFramework.Variable;
using SELDALOR.IOFramework.Variable.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace SELDALOR.IOFramework.GenericDLLBasedModule.ViewModel
{
    public class GeneralModulePageViewModel : ExpansionIOViewModelBase
    {
        private IIOModule _iioModule;
        private int slotID;

        public GeneralModulePageViewModel(IModuleConfigPageMgr mgr)
        {
            _iioModule = mgr.IOModuleObj;
            // The slot is zero-based here. DisplayModuleSlot adds one to it, and VariableHelper
            // turns it into a logical slot.
            slotID = mgr.GetModuleSlotId();
        }

        #region Properties

        public string VendorName
        {
            get { return GetVendorName(_iioModule.VendorID); }
        }

        public string Description
        {
            // The module must also implement IModuleCatalogInfo, or this cast throws
            // InvalidCastException.
            get { return ((IModuleCatalogInfo)_iioModule).Description; }
        }


        public int DisplayModuleSlot
        {
            get { return slotID + 1; }
        }

        public string ProdType
        {
            get { return GetProductType(_iioModule.ProductType); }
        }

        public string Revision
        {
            get { return GetRevision(_iioModule.MajorRev); }
        }

        public List<VariableViewModel> InputData
        {
            // inOut, IIOModule, slotIndex
            get { return VariableHelper.GetExpansionVariableData(ExpansionIODeviceTypeConstants.eInputOutput.input, _iioModule, slotID); }
        }

        public List<VariableViewModel> OutputData
        {
            get { return VariableHelper.GetExpansionVariableData(ExpansionIODeviceTypeConstants.eInputOutput.output, _iioModule, slotID); }
        }

        public List<VariableViewModel> StatusData
        {
            get { return VariableHelper.GetExpansionStatusVariableData(_iioModule, slotID); }
        }

        public List<VariableViewModel> ControlData
        {
            get { return VariableHelper.GetExpansionControlVariableData(_iioModule, slotID); }
        }

        /// <summary>
        /// True when the input or the output list is non-empty. Each check rebuilds its list, and
        /// the status and control lists are not considered.
        /// </summary>
        public bool IsIODataVisible { get { return (InputData != null && InputData.Count > 0) || (OutputData != null && OutputData.Count > 0); } }
        #endregion

        #region Private methods


        private string GetVendorName(ushort vendor)
        {
            // Only vendor ID 1 maps to a named caption. Every other ID, including 0, gets the
            // unknown caption.
            if (vendor == 1)
            {
                return IOFrameworkSDK.IOFrameWorkVendorNameJaltaTroCaption;
            }
            return IOFrameworkSDK.IOFrameWorkVendorNameUnknownCaption;
        }

        private string GetProductType(ushort prodType)
        {
            switch (prodType)
            {
                case (ushort)ProductType.GeneralModule:
                    return Resource.IOFrameworkSDKProdTypeGeneral;
                case (ushort)ProductType.DigitalModule:
                    return Resource.IOFrameworkSDKProdTypeDescrit;
                case (ushort)ProductType.AnalogModule:
                    return Resource.IOFrameworkSDKProdTypeAnalog;
                case (ushort)ProductType.CommunicateModule:
                    return Resource.IOFrameworkSDKProdTypeComms;
                case (ushort)ProductType.PowerSupply:
                    return Resource.IOFrameworkSDKProdTypePowerSupply;
            }
            // Any product type outside the five listed enum values falls back to the default
            // caption.
            return Resource.IOFrameworkSDKProdTypeDef;
        }

        private string GetRevision(ushort revision)
        {
            // Only the major revision is shown, as a plain decimal number: 3 gives "3".
            return revision.ToString();
        }

        #endregion Private methods
    }
}
