using System;
using System.Collections.Generic;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.DeviceManagement;

namespace Acf.Tests
{
    public class ModelRulesTests
    {
        private sealed class LocationFactory : AcfTypeDictionaryPartFactory
        {
            protected override IDictionary<Type, PartCreator> CreateCreatorsCore()
            {
                return new Dictionary<Type, PartCreator> { { typeof(IAcfLocation), () => new AcfLocation(3, 7) } };
            }
        }

        [Fact]
        public void PartFactoryCreatesOnlyTheTypesItRegisters()
        {
            var factory = new LocationFactory();
            Assert.True(factory.IsAllowCreatePart(typeof(IAcfLocation)));
            Assert.IsAssignableFrom<IAcfLocation>(factory.CreatePart(typeof(IAcfLocation)));
            Assert.False(factory.IsAllowCreatePart(typeof(IAcfPou)));
        }

        [Fact]
        public void CollectionProviderMatchesCollectionsByItemType()
        {
            var tags = new AcfCollection<IAcfTag>();
            Assert.True(AcfCollectionProvider.IsCollectionOfType(tags, typeof(IAcfSymbolicElement)));
            Assert.False(AcfCollectionProvider.IsCollectionOfType(tags, typeof(IAcfPou)));
            Assert.False(AcfCollectionProvider.IsCollectionOfType(null, typeof(IAcfTag)));
        }
    }
}
