using System.Collections.Generic;
using System.IO;
using LogicEngineStandIn;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.ProjectType.TreeNodes;
using ZalveLia.ObviFen.Nodes;
using Workbench.Tests;

namespace ObviFen.Tests
{
    public class ProjectTreeTests
    {
        // 405 on 068: below a controller project's node, the library node type adds one node per library of the
        // project node's element, the document of the project (068 answers its libraries).
        [Fact]
        public void LibraryNodeTypeAddsTheProjectsLibrary()
        {
            try
            {
                var project = HostShell.Instance.NewProject(Path.Combine(Path.GetTempPath(), "ProjectTreeTests", "Project1.xml"), "2080-LC50-24QWB");
                var added = new List<IAcfElement>();
                IAcfTreeNode projectNode = ProjectNode(project.Document);

                new LibraryNodeType().Build(projectNode, Recorder(added));

                Assert.Same(project.Document, Assert.Single(added));
            }
            finally
            {
                HostShell.Instance.CloseProject();
            }
        }

        /// <summary>A project node whose selection is the element, as the tree's factory selects it.</summary>
        internal static IAcfTreeNode ProjectNode(IAcfElement element)
        {
            var node = new NodeProject();
            typeof(AcfTreeNode).GetProperty("Selection").GetSetMethod(true).Invoke(node, new object[] { new AcfSelection { Node = node, Element = element } });
            return node;
        }

        /// <summary>A tree node factory that records the elements of the nodes it is asked to add.</summary>
        internal static IAcfTreeNodeFactory Recorder(List<IAcfElement> added)
        {
            return new Fake(typeof(IAcfTreeNodeFactory)).On("AddChildNode", a => { added.Add((IAcfElement)a[0]); return null; }).As<IAcfTreeNodeFactory>();
        }

        private sealed class LibraryNodeType : ResLibNodeType
        {
            public void Build(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
            {
                OnParentBuild(parentNode, factory);
            }
        }
    }
}
