/*
 * Holds one changing scaled value tied to a parameter item, starting from a default fixed at
 * construction. Every value is formatted by the owning item's GetFullScaledData with the isMinMax
 * flag given at construction; the enum items use that flag to keep limit values numeric. Writes
 * notify the item's instance data, and ReloadLanguage re-formats the current value after a
 * language change.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    internal class DsiParameterScaledData
		: BasicChangingData<DsiScaledValue, IDsiParametersClass>,
		IDsiParameterData<DsiScaledValue>
    {
        private Datum<DsiScaledValue> m_default;
        private string m_description;
        private bool m_isMinMax;
        public DsiParameterScaledData(IDsiParameterItem owner, Datum<DsiScaledValue> @default, string pathID, string description, bool isMinMax)
        : base (owner.Manager, pathID)
        {
            ParameterItem = owner;
            // The default's timestamp is reset to DateTime.MinValue, and that datum is also the
            // initial Data.
            m_default = @default.ChangeTime(DateTime.MinValue);
            Data = m_default;
            m_description = description;
            m_isMinMax = isMinMax;
        }

        public override Datum<DsiScaledValue> GetData(DsiScaledValue value, DateTime utcTimeStamp)
        {
            return ParameterItem.GetFullScaledData(value, m_isMinMax, utcTimeStamp);
        }

        public override string Description
        {
            get
            {
                return m_description;
            }
        }

        public override Datum<DsiScaledValue> Default
        {
            get
            {
                return m_default;
            }
        }

        public override bool SetData(Datum data, UpdatedDataSet updater)
        {
            // Instance data is told even when base.SetData reports no change, with that flag
            // passed along.
            var dataUpdated = base.SetData(data, updater);
            // let the parameter know in case anything else needs to be updated
            ParameterItem.AnyInstanceData.InstanceValueUpdated(dataUpdated, data.UtcTimeStamp, updater);
            return dataUpdated;
        }

        public void ReloadLanguage()
        {
            lock (SyncRoot)
            {   // reload the strings accordingly
                // The current value and timestamp are run through GetData again, so only the
                // display string changes; the read and the replacement both happen under SyncRoot.
                var data = Data;
                Data = GetData(data.Value, data.UtcTimeStamp);
            }
        }

        public IDsiParameterItem ParameterItem { get; private set; }

        public DatumVariantType DataUsage
        {
            get
            {
                var type = ParameterItem.Descriptor.Data.Value.ParameterType;
                // BitEnum and Boolean values are trended as UInt_64 and every other type as
                // Double; TryGetData reads the trend value in the same way.
                if (type == DsiParameterType.BitEnum || type == DsiParameterType.Boolean)
                {
                    return DatumVariantType.UInt_64;
                }
                else
                {
                    return DatumVariantType.Double;
                }
            }
        }

        public Datum Minimum
        {
            get
            {
                // Limits come from the Default of the item's minimum and maximum data, not their
                // current Data, unlike DsiParameterScaledValue, which uses Data.
                return ParameterItem.MinimumScaledData.Default;
            }
        }

        public Datum Maximum
        {
            get
            {
                return ParameterItem.MaximumScaledData.Default;
            }
        }

        public Result TryGetData(DatumVariant trendValue, DateTime utcTimeStamp, out Datum data)
        {
            var descriptor = ParameterItem.Descriptor.Data.Value;
            if (descriptor.ParameterType == DsiParameterType.BitEnum || descriptor.ParameterType == DsiParameterType.Boolean)
            {
                // The 64-bit trend value is cast to uint, keeping only the low 32 bits, e.g.
                // 0x1_0000_0005 becomes 5.
                data = GetData(new DsiScaledValue((uint)trendValue.UInt_64, descriptor.ParameterType, descriptor.ScaleDivisor), utcTimeStamp);
                return Result.GetSuccessResult();
            }
            else
            {
                // Both branches return success; no trend value is rejected here.
                data = GetData(new DsiScaledValue(trendValue.Double, descriptor.ParameterType, descriptor.ScaleDivisor), utcTimeStamp);
                return Result.GetSuccessResult();
            }
        }
    }
}
