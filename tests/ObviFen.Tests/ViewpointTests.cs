using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.ObviFen.Viewpoints;

namespace ObviFen.Tests
{
    public class ViewpointTests
    {
        // 268: an array's dimension text becomes its index ranges, as range objects and as
        // parallel start and end lists.
        [Fact]
        public void DimensionTextBecomesRanges()
        {
            var ranges = DimensionParserUtilities.ParseDimensions("[0..3,1..12]");
            List<int> starts, ends;
            DimensionParserUtilities.ParseDimension("0..3,1..12", out starts, out ends);

            Assert.Equal(new long[] { 0, 3, 1, 12 }, ranges.SelectMany(r => new[] { r.Lower, r.Upper }));
            Assert.Equal(new[] { 0, 1 }, starts);
            Assert.Equal(new[] { 3, 12 }, ends);
        }

        // 268: a reversed range or text that is not a list of ranges is refused with the
        // globalized message (316's Viewpoints texts).
        [Theory]
        [InlineData("5..2")]
        [InlineData("3..x")]
        public void BadDimensionTextIsRefused(string text)
        {
            List<int> starts, ends;
            var error = Assert.Throws<ArgumentException>(() => DimensionParserUtilities.ParseDimension(text, out starts, out ends));
            Assert.StartsWith("The dimension is not valid", error.Message);
        }

        // 268: the viewpoint collection holds, for each business element, its view for the
        // sync's viewpoint. (The weak collection events that carry the changes are WPF's, which
        // Mono does not implement, so the transform is run directly.)
        [Fact]
        public void ViewpointSyncPutsEachElementsView()
        {
            var view = new AcfCollectionProvider();

            var transformed = new ViewSync().TransformItem(Element(view));

            Assert.Same(view, transformed);
        }

        private sealed class ViewSync : ViewpointCollectionSync
        {
            public ViewSync() : base(AcfViewpoint.DictionaryEditor) { }

            public object TransformItem(object item) { return Transform(item); }
        }

        private static IAcfViewpointProvider Element(IAcfElement view)
        {
            return InterfaceFake<IAcfViewpointProvider>.With(new Dictionary<string, object> { { "GetViewpoint", view } });
        }
    }
}
