/*
 * Holds the identity, channel counts and configuration bytes of one expansion I/O module. It is
 * filled either through its settable properties or in one call to Init.
 */
using System;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    public class ExpansionIOModule : IExpansionIOModule
    {
        public bool IsOptionalModule { get; set; }
        public int VendorID { get; set; }
        public int ProductType { get; set; }
        public int ProductCode { get; set; }
        public int ModuleRev { get; set; }
        public MajorMinorRevision FWOSRevision { get; set; }
        public int NumInputChan { get; set; }
        public int NumOutputChan { get; set; }
        public int NumOfConfigWord { get; set; }
        public eExpansionIOAnalogDigital Type { get; set; }
        /// <summary>
        /// Init stores the array reference as given; it does not copy the bytes.
        /// </summary>
        public byte[] ConfData { get; set; }

        /// <summary>
        /// Sets every property except FWOSRevision, which keeps its previous value; Type is derived
        /// rather than passed in.
        /// </summary>
        public void Init(bool isOptionalModule, int vendorID, int productType, int productCode, int moduleRev,
          int numInputChan, int numOutputChan, int numOfConfigWord, Byte[] confData)
        {
            this.IsOptionalModule = isOptionalModule;
            this.VendorID = vendorID;
            this.ProductType = productType;
            this.ProductCode = productCode;
            this.ModuleRev = moduleRev;
            this.NumInputChan = numInputChan;
            this.NumOutputChan = numOutputChan;
            // Product type 7 gives Digital; any other value, such as 8, gives Analog.
            this.Type = (productType == 7) ? eExpansionIOAnalogDigital.Digital : eExpansionIOAnalogDigital.Analog;
            this.NumOfConfigWord = numOfConfigWord;
            this.ConfData = confData;
        }
    }
}
