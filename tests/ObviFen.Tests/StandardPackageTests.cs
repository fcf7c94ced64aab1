using System;
using System.Linq;
using System.Reflection;
using Xunit;
using ZalveLia.Acf.ProjectType;
using ZalveLia.ObviFen.Vsx.Standard;

namespace ObviFen.Tests
{
    public class StandardPackageTests
    {
        // 355: the standard package registers its tree node types for its own project type; the tree
        // service binds each one to the ACF node type of the same GUID (AcfTreeNodeService), so every
        // GUID must be one that the ACF tree declares.
        [Fact]
        public void PackageRegistersEachNodeTypeUnderAnAcfNodeTypeGuid()
        {
            var known = typeof(NodeTypes).GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(Guid)).Select(f => (Guid)f.GetValue(null)).ToList();
            var attributes = typeof(ObviFenVsxPackageStandard).GetCustomAttributes(typeof(AcfTreeNodeTypeAttribute), false)
                .Cast<AcfTreeNodeTypeAttribute>().ToList();

            Assert.Equal(16, attributes.Count);
            Assert.All(attributes, a =>
            {
                Assert.Contains(a.NodeTypeGuid, known);
                Assert.Equal(typeof(Isa5LibraryStandard), a.AcfCamProjectType);
            });
            Assert.Equal(16, attributes.Select(a => a.NodeTypeGuid).Distinct().Count());
        }
    }
}
