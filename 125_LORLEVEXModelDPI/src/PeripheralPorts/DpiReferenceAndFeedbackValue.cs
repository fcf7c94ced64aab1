/*
 * Holds reference and feedback information as a changing data value that belongs either to the
 * peripheral ports class as a whole or to one port item. In both cases the base is attached to the
 * class-level manager; when an item is given, it is kept for callers through Item. Support needs a
 * constant device option before the base check is consulted.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    internal class DpiReferenceAndFeedbackValue : BasicChangingData<ReferenceAndFeedbackInformation, IDpiPeripheralPortsClass>, IDpiReferenceAndFeedbackValue, IDpiItemReferenceAndFeedbackValue
    {
        public const string PathName = "ReferenceFeedback";

        private string m_description;
        private IDpiPeripheralPortItem m_item;

        /// <summary>
        /// Class-level form: no item is stored, so Item stays null, and the description comes from
        /// resources.
        /// </summary>
        public DpiReferenceAndFeedbackValue(IDpiPeripheralPortsClass owner, string pathID)
            : base(owner, pathID)
        {
            m_description = Properties.Resources.RefFdbkInfo_DpiClass;
        }
        /// <summary>
        /// Item-level form: the base hangs on the item's manager, and the caller supplies the
        /// description text.
        /// </summary>
        public DpiReferenceAndFeedbackValue(IDpiPeripheralPortItem owner, string pathID, string description)
            : base(owner.Manager, pathID)
        {
            m_item = owner;
            m_description = description;
        }

        public override Datum<ReferenceAndFeedbackInformation> GetData(ReferenceAndFeedbackInformation value, DateTime utcTimeStamp)
        {
            // No display text is produced, so the datum's string is always empty.
            return new Datum<ReferenceAndFeedbackInformation>(value, String.Empty, utcTimeStamp);
        }
        public override string Description
        {
            [DebuggerStepThrough]
            get { return m_description; }
        }
        public override Datum<ReferenceAndFeedbackInformation> Default
        {
            get
            {
                var fc = new ReferenceAndFeedbackInformation(ReferenceDescriptorFlags.None, 0, 0, 0, 1, 1, 1, 0, String.Empty, FeedbackDescriptorFlags.None, 0, 0, 1, 1, 1, 0, String.Empty);
                return GetData(fc, DateTime.MinValue);
            }
        }
        public IDpiPeripheralPortItem Item
        {
            [DebuggerStepThrough]
            get { return m_item; }
        }
        public override bool IsSupported
        {
            [DebuggerStepThrough]
            get
            {
                // Without the PeriphClassReference constant option, the value is unsupported
                // whatever the base would report.
                if (!Manager.DeviceInfo.SupportBits.ConstantOptions.HasFlag(DpiProductSupportOptions.PeriphClassReference))
                {
                    return false;
                }
                return base.IsSupported;
            }
        }
    }
}
