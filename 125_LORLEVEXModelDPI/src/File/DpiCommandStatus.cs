/*
 * Exposes a file item's command status as a changing data value, turning FileCommandStatus values
 * into datums whose text is the enum name. The owner and description are kept here, while the
 * manager and path ID go to BasicChangingData. Besides the default, it reports a minimum, a
 * maximum and an unsigned 64-bit storage type, and TryGetData rebuilds a datum from a stored
 * 64-bit variant.
 */
using System;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.File
{
    internal class DpiCommandStatus : BasicChangingData<FileCommandStatus, IDpiFileClass>, IDpiCommandStatus
    {
        //====================================================================
        private IDpiFileItem m_owner;
        private String m_description;

        //====================================================================
        public DpiCommandStatus(IDpiFileItem owner, String pathID, string description) : base(owner.Manager, pathID)
        {
            m_owner = owner;
            m_description = description;
        }

        //====================================================================
        public override Datum<FileCommandStatus> GetData(FileCommandStatus value, DateTime utcTimeStamp)
        {
            // The datum's text comes from Enum.ToString, so it is the member name, or the plain
            // number when the value has no named member.
            return new Datum<FileCommandStatus>(value, value.ToString(), utcTimeStamp);
        }

        //====================================================================
        public IDpiFileItem Owner
        {
            get { return m_owner; }
        }

        //====================================================================
        public override string Description
        {
            get { return m_description; }
        }

        //====================================================================
        public override Datum<FileCommandStatus> Default
        {
            get { return GetData(FileCommandStatus.Neutral, DateTime.MinValue); }
        }

        //====================================================================
        public DatumVariantType DataUsage
        {
            // Status values are declared as unsigned 64-bit, which is the variant field TryGetData
            // reads back from.
            get { return DatumVariantType.UInt_64; }
        }

        //====================================================================
        public Datum Minimum
        {
            get { return GetData(FileCommandStatus.Neutral, DateTime.MinValue); }
        }

        //====================================================================
        public Datum Maximum
        {
            get { return GetData(FileCommandStatus.Completed, DateTime.MinValue); }
        }

        //====================================================================
        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            // The 64-bit value is cast straight to the enum with no range check, and the result is
            // success in every case.
            data = GetData((FileCommandStatus)trendValue.UInt_64, utcTimeStamp);
            return Result.GetSuccessResult();
        }
    }
}
