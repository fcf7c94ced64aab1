/*
 * Exposes a port's manual reference information as a changing data value of the peripheral ports
 * class. Each value is wrapped in a Datum whose text is the value's own formatting, and the
 * fallback value is built from the owning port's number.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    internal class DpiManualReferenceInformationValue : BasicChangingData<ManualReferenceInformation, IDpiPeripheralPortsClass>, IDpiManualReferenceInformationValue
    {
        public const string PathName = "ManualReferenceInformation";

        #region Virtual Members

        public DpiManualReferenceInformationValue(IDpiPeripheralPortsClass owner)
            : base(owner, PathName)
        {
        }

        #endregion

        #region Implementation

        /// <summary>
        /// The display text is the value's ToString; for example, port 2 with preload 0 reads
        /// 02,00000000.
        /// </summary>
        public override Datum<ManualReferenceInformation> GetData(ManualReferenceInformation value, DateTime utcTimeStamp)
        {
            return new Datum<ManualReferenceInformation>(value, value.ToString(), utcTimeStamp);
        }
        public override string Description
        {
            get { return Properties.Resources.ManualRefInfoDescription; }
        }
        public override Datum<ManualReferenceInformation> Default
        {
            get
            {
                // Preload is 0 and the port is the current one, stamped with DateTime.MinValue
                // rather than a read time.
                var defaultInfo = new ManualReferenceInformation(Manager.Port.Number, 0);
                return GetData(defaultInfo, DateTime.MinValue);
            }
        }

        #endregion
    }
}
