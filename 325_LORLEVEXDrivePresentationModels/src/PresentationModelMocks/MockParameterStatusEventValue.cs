/*
 * Holds a parameter value and its bit layout, filled only through the Set methods. IsBit, BitCount
 * and BitNames are stored independently, so nothing ties them to each other or to Value.
 */
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Utilities.WPF;
using System.Collections.Generic;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    public class MockParameterStatusEventValue : IParameterStatusEventValue
    {
        #region Properties

        public BitCount BitCount { get; private set; }

        public IReadOnlyDictionary<byte, string> BitNames { get; private set; }

        public bool IsBit { get; private set; }

        public object Value { get; private set; }

        #endregion Properties

        #region Integration Methods

        public void SetBitCount(BitCount value)
        {
            BitCount = value;
        }

        public void SetBitNames(IReadOnlyDictionary<byte, string> value)
        {
            BitNames = value;
        }

        public void SetIsBit(bool value)
        {
            IsBit = value;
        }

        public void SetValue(object value)
        {
            Value = value;
        }

        /// <summary>
        /// Both display-mode switches are empty, so Value is returned exactly as stored.
        /// </summary>
        public void UseDisplayValue()
        {
        }

        public void UseEditDisplayValue()
        {
        }

        #endregion Integration Methods
    }
}
