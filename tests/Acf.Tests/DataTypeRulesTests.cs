using System.ComponentModel;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Ld;

namespace Acf.Tests
{
    public class DataTypeRulesTests
    {
        [Fact]
        public void IntegersShareTheAnyIntFamily()
        {
            Assert.Equal(AcfStandardDataType.AnyInt, AcfStandardDataType.Dint.GetBaseType());
            Assert.True(AcfStandardDataType.Int.IsSameFamily(AcfStandardDataType.Dint));
        }

        [Fact]
        public void IntegerAndRealAreOtherFamiliesButBothMagnitudes()
        {
            Assert.False(AcfStandardDataType.Int.IsSameFamily(AcfStandardDataType.Real));
            Assert.True(AcfStandardDataType.Int.IsSameFamily(AcfStandardDataType.AnyMagnitude));
            Assert.True(AcfStandardDataType.AnyMagnitude.IsSameFamily(AcfStandardDataType.Int));
            Assert.False(AcfStandardDataType.String.IsSameFamily(AcfStandardDataType.AnyMagnitude));
        }

        [Fact]
        public void CoilModifierShowsAndParsesThroughItsConverter()
        {
            TypeConverter converter = TypeDescriptor.GetConverter(typeof(AcfCoilModifier));
            string text = converter.ConvertToString(AcfCoilModifier.SetCoil);
            Assert.Equal("SetCoil", text);
            Assert.Equal(AcfCoilModifier.SetCoil, converter.ConvertFromString(text));
        }
    }
}
