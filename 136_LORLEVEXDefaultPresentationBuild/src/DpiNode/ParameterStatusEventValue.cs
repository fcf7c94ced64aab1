/*
 * Wraps a raw uint value recorded for a DPI parameter in a status event and turns it into
 * something a view can show. Value is recomputed on every read: the raw value becomes internal
 * data, is completed with the current time and scaled. It is then returned either as the scaled
 * display string or, in edit mode, as the scaled value in a ulong. UseDisplayValue and
 * UseEditDisplayValue switch between the two and raise a change of Value. BitCount and IsBit
 * follow from the parameter type read once in the constructor.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    public class ParameterStatusEventValue : NotifyPropertyChanged, IParameterStatusEventValue
    {
        public BitCount BitCount => GetBitCount();

        public object Value => GetValue();

        public bool IsBit => GetIsBit();

        /// <summary>
        /// The names of the bits (or enum values) of the parameter; none for other parameters.
        /// </summary>
        public System.Collections.Generic.IReadOnlyDictionary<byte, string> BitNames
        {
            get { return (m_dpiParameterInstance as IDpiBasicParameterItemEnum)?.EnumValues; }
        }

        public ParameterStatusEventValue(IDpiParameterItem dpiParameterInstance, uint value)
        {
            m_value = value;
            m_dpiParameterInstance = dpiParameterInstance;
            m_type = m_dpiParameterInstance.Descriptor.ParameterType();
            // Starts in display mode, so Value is a string until UseEditDisplayValue is called.
            m_useDisplayValue = true;
        }

        public void UseDisplayValue()
        {
            m_useDisplayValue = true;
            RaisePropertyChanged(nameof(Value));
        }

        public void UseEditDisplayValue()
        {
            m_useDisplayValue = false;
            RaisePropertyChanged(nameof(Value));
        }

        private object GetValue()
        {
            DpiParameterData initialParamData = m_dpiParameterInstance.GetInternalValue(m_value);
            // DateTime.Now is passed on each read, so two reads can use different timestamps.
            var paramData = m_dpiParameterInstance.GetFullInternalData(initialParamData, MMDVType.Value, DateTime.Now);

            if (m_useDisplayValue)
            {
                return m_dpiParameterInstance.ConvertInternalToScaled(paramData, MMDVType.Value).String;
            }
            else
            {
                var scaledData = m_dpiParameterInstance.ConvertInternalToScaled(paramData, MMDVType.Value).Value;

                // Edit mode returns a number, not text, so callers of Value must handle both
                // types.
                return (ulong)scaledData.GetUIntToWrite();
            }
        }

        private BitCount GetBitCount()
        {
            if (m_type == DpiParameterType.Bool_8)
            {
                return BitCount.Byte;
            }
            else if (m_type == DpiParameterType.Bool_16)
            {
                return BitCount.UInt16;
            }
            else if (m_type == DpiParameterType.Bool_32)
            {
                return BitCount.UInt32;
            }

            // Any type other than the three Bool types falls back to UInt64, and IsBit is false
            // for it.
            return BitCount.UInt64;
        }

        private bool GetIsBit()
        {
            return m_type == DpiParameterType.Bool_8 ||
                   m_type == DpiParameterType.Bool_16 ||
                   m_type == DpiParameterType.Bool_32;
        }

        private IDpiParameterItem m_dpiParameterInstance;
        private DpiParameterType m_type;
        private uint m_value;
        private bool m_useDisplayValue;
    }
}
