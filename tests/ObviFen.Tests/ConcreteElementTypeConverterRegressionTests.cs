using System;
using System.ComponentModel;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ObviFen.Tests
{
    public class ConcreteElementTypeConverterRegressionTests
    {
        // The element converters (082 ConcreteElementTypeConverter for resources, programs, functions, ...;
        // symbolic elements; variable proxies): the property grid lets a value be typed only where the
        // converter says it reads strings, then commits the text through it. Each claims strings exactly
        // when a typed name converts.
        [Theory]
        [InlineData(typeof(Isa5Resource))]
        [InlineData(typeof(AcfSymbolicElement))]
        [InlineData(typeof(Isa5VariableProxy))]
        public void ItClaimsStringsOnlyWhereATypedNameConverts(Type elementType)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(elementType);

            bool converts = Record.Exception(() => converter.ConvertFromString("Res1")) == null;

            Assert.Equal(converts, converter.CanConvertFrom(typeof(string)));
        }
    }
}
