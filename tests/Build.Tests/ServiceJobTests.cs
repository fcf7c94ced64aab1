using System;
using System.ComponentModel;
using NORSAREX.ServiceProvider;
using NSNumSystemConverter;
using Xunit;

namespace Build.Tests
{
    public class ServiceJobTests
    {
        [Fact]
        public void NumbersConvertBetweenRadixesAndWordsOfAsciiText()
        {
            Assert.Equal("0x00FF", NumSystemConverter.Convert("255", RadixEnumValue.Decimal, RadixEnumValue.Hex));
            Assert.Equal("0000000011111111,0000000000010000", NumSystemConverter.Convert("0xFF,0x10", RadixEnumValue.Hex, RadixEnumValue.Binary));
            Assert.Equal("16706", NumSystemConverter.Convert("AB", RadixEnumValue.Ascii, RadixEnumValue.Decimal));
            Assert.Equal("\\00A\\00^A", NumSystemConverter.Convert("65,1", RadixEnumValue.Decimal, RadixEnumValue.Ascii));
            Assert.Equal("16642", NumSystemConverter.ConvertASCIIValue("A^B"));
        }

        [Fact]
        public void ServicesAreKeyedByTheirRegisteredTypeOnce()
        {
            var services = LcServicesProvider.Instance;
            services.CleanUp();
            var provider = new Uri("http://localhost/");

            services.AddServiceProvider(provider);
            Assert.Same(provider, services.GetServiceProvider<Uri>());
            Assert.Null(services.GetServiceProvider<object>());
            Assert.Throws<InvalidOperationException>(() => services.AddServiceProvider(provider));
            Assert.True(services.RemoveServiceProvider<Uri>());
            Assert.Null(services.GetServiceProvider<Uri>());
        }

        [Fact]
        public void ListenerForwardsChangesOnlyFromRegisteredOwners()
        {
            var listener = SELDALOR.EventListener.EventListener.Instance;
            var owner = new Owner();
            string seen = null;
            PropertyChangedEventHandler handler = (s, e) => seen = e.PropertyName;
            listener.PropertyChanged += handler;
            try
            {
                Assert.True(listener.Register(owner));
                owner.Raise("Mode");
                Assert.Equal("Mode", seen);
                Assert.True(listener.Unregister(owner));
                owner.Raise("Other");
                Assert.Equal("Mode", seen);
                Assert.False(listener.Register(null));
            }
            finally
            {
                listener.PropertyChanged -= handler;
            }
        }

        private sealed class Owner : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public void Raise(string name) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
    }
}
