using System.IO;
using System.Linq;
using System.Xml;
using LORLEVEX.Utilities;
using Xunit;

namespace DriveModel.Tests
{
    public class XmlReaderRegressionTests
    {
        [Fact]
        public void ChildNodesOfADocumentWithACommentBeforeTheRootListTheRootsChildren()
        {
            var reader = new XmlReaderEx(XmlReader.Create(new StringReader("<?xml version=\"1.0\"?><!-- saved --><Data><A/><B/></Data>")));

            Assert.Equal(new[] { "A", "B" }, reader.ChildNodes.ToArray());
        }
    }
}
