using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ObviFen.Tests
{
    public class ModelTests
    {
        // 082: removing a run of elements tells a bound list once (a reset) and the collection
        // observers once (one Remove of all the items), not once per item.
        [Fact]
        public void RemoveRangeNotifiesOnceForTheWholeRun()
        {
            var items = Enumerable.Range(0, 5).Select(i => (IAcfElement)new AcfCollectionProvider()).ToArray();
            var collection = new Isa5Collection<IAcfElement>(items.ToList());
            var listChanges = new List<ListChangedType>();
            var collectionChanges = new List<NotifyCollectionChangedEventArgs>();
            collection.ListChanged += (s, e) => listChanges.Add(e.ListChangedType);
            ((INotifyCollectionChanged)collection).CollectionChanged += (s, e) => collectionChanges.Add(e);

            collection.RemoveRange(1, 3);

            Assert.Equal(new[] { items[0], items[4] }, collection.ToArray());
            Assert.Equal(ListChangedType.Reset, Assert.Single(listChanges));
            var removal = Assert.Single(collectionChanges);
            Assert.Equal(NotifyCollectionChangedAction.Remove, removal.Action);
            Assert.Equal(1, removal.OldStartingIndex);
            Assert.Equal(new[] { items[3], items[2], items[1] }, removal.OldItems.Cast<IAcfElement>());
        }

        private static IIsa5Parameter Parameter(Isa5ParameterDirection direction, int order)
        {
            return InterfaceFake<IIsa5Parameter>.With(new Dictionary<string, object> { { "Direction", direction }, { "Order", order } });
        }

        // 234: parameters are shown by direction in the fixed list order (not the enum value),
        // then by their own order; a missing parameter comes first.
        [Fact]
        public void ParametersSortByDirectionListThenOrder()
        {
            var output = Parameter(Isa5ParameterDirection.Output, 1);
            var secondInput = Parameter(Isa5ParameterDirection.Input, 2);
            var firstInput = Parameter(Isa5ParameterDirection.Input, 1);
            var init = Parameter(Isa5ParameterDirection.Init, 9);
            var parameters = new List<IIsa5Parameter> { output, secondInput, null, init, firstInput };

            parameters.Sort(Isa5ParameterDirectionOrdering.CompareByDirection);

            Assert.Equal(new[] { null, firstInput, secondInput, init, output }, parameters);
        }

        // 248: the tagged parts of a list are the tagged parts in it and the tagged remotes of its
        // proxies; anything else is passed over.
        [Fact]
        public void TaggedPartsAreTakenDirectlyOrThroughProxies()
        {
            var tagged = InterfaceFake<IAcfTaggedPart>.With(new Dictionary<string, object>());
            var remote = InterfaceFake<IAcfTaggedPart>.With(new Dictionary<string, object>());
            var proxy = InterfaceFake<IIsa5Proxy>.With(new Dictionary<string, object> { { "Remote", remote } });
            var untaggedProxy = InterfaceFake<IIsa5Proxy>.With(new Dictionary<string, object> { { "Remote", "text" } });

            var parts = new object[] { tagged, null, proxy, "text", untaggedProxy }.GetTaggedParts();

            Assert.Equal(new[] { tagged, remote }, parts);
        }
    }
}
