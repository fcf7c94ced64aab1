/*
 * Presents a string-valued reference/feedback item whose datum carries the text unchanged as both
 * its value and its display string. Its read source is the manager's ReferenceFeedback item,
 * reached by casting the manager to IDsiControlIoClass. Default, Minimum and Maximum are all the
 * empty string with a DateTime.MinValue time stamp, and trend conversion is not supported.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.StdDrive.ControlIo;
using LORLEVEX.Model.Core;

namespace LORLEVEX.Model.DSI.ControlIo
{
    internal class ReferenceFeedbackStringValue : BasicChangingData<String, IStdDriveControlIoClass>, IStdDriveRefFdbkDataValue<String>
    {
        private string m_description;
        private IStdDriveRefFdbkItem m_owner;

        /// <summary>
        /// Unlike the numeric limits, the base takes owner.Manager without a cast; the cast is made
        /// later in ReadSource, which throws if the manager is not an IDsiControlIoClass.
        /// </summary>
        public ReferenceFeedbackStringValue(IStdDriveRefFdbkItem owner, String pathID, String description)
            : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
        }

        public override IReadable ReadSource
        {
            get { return ((IDsiControlIoClass)Manager).ReferenceFeedback.ReadSource; }
            set { throw new NotSupportedException("read source is from this.Manager.ReferenceFeedback"); }
        }

        public override Datum<String> GetData(String value, DateTime utcTimeStamp)
        {
            // The same string serves as raw value and display text, so "Local" yields a datum
            // whose value and String are both "Local".
            return new Datum<String>(value, value, utcTimeStamp);
        }

        public override String Description
        {
            get { return m_description; }
        }

        public override Datum<String> Default
        {
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public IStdDriveRefFdbkItem Item { get { return m_owner as IStdDriveReferenceItem; } }

        public DatumVariantType DataUsage
        {
            get { return DatumVariantType.StringOnly; }
        }

        public Datum Minimum
        {
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public Datum Maximum
        {
            get { return GetData(string.Empty, DateTime.MinValue); }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // Always throws NotSupportedException, so callers must not ask this value to convert
            // trend data.
            throw new NotSupportedException();
        }
    }

}
