using System.Collections.Generic;
using System.Linq;
using Xunit;
using ZalveLia.Workbench.Wpf.Controls;

namespace WorkbenchWpf.Tests
{
    // The breadcrumb bar's navigation (BreadCrumbControl binds BreadCrumbData), through a folder
    // tree as the device view's presenters give it.
    public class BreadCrumbDataTests
    {
        private sealed class Folder : Presenter
        {
            private readonly string[] _children;

            public Folder(Presenter parent, string name, params string[] children) : base(parent)
            {
                FolderName = name;
                DisplayName = name;
                _children = children;
            }

            protected override List<Presenter> CalculateChildren()
            {
                return _children.Select(c => (Presenter)new Folder(this, c, c + "1", c + "2")).ToList();
            }
        }

        private static string Trail(BreadCrumbData data)
        {
            return string.Join("/", data.Presenters.Select(p => p.FolderName));
        }

        [Fact]
        public void SelectPathBuildsTheTrailAndKeepsDeeperCrumbsOfTheSamePath()
        {
            var data = new BreadCrumbData(new Folder(null, "Root", "A", "B"));

            data.SelectPath(@"Root\A\A2");
            Assert.Equal("Root/A/A2", Trail(data));
            Assert.Equal(@"Root\A\A2", data.SelectedPath);

            data.SelectPath(@"Root\A");
            Assert.Equal("Root/A/A2", Trail(data));
            Assert.Equal(@"Root\A", data.SelectedPath);
            Assert.True(data.Presenters[1].IsSelected);
            Assert.False(data.Presenters[2].IsSelected);
        }

        // An unknown segment stops at the deepest match; a path of another root selects the root.
        [Fact]
        public void UnknownSegmentsStopAtTheDeepestMatch()
        {
            var data = new BreadCrumbData(new Folder(null, "Root", "A", "B"));

            data.SelectPath(@"Root\B\X\B1");
            Assert.Equal("Root/B", Trail(data));

            data.SelectPath(@"Other\A");
            Assert.Equal(@"Root", data.SelectedPath);
        }
    }
}
