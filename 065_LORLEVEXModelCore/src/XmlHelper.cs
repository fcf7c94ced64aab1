using System.IO;
using System.Text;
using System.Xml;

namespace LORLEVEX.Model.Core
{
  public static class XmlHelper
  {
    /// <summary>
    /// Leaves the stream open for the caller and writes no line breaks or indenting, so output
    /// stays on one line.
    /// </summary>
    public static XmlWriter GetStandardWriter(Stream writeStream)
    {
      return XmlWriter.Create(writeStream, new XmlWriterSettings()
      {
        CloseOutput = false,
        Encoding = Encoding.UTF8,
        //Had to remove " " for .NET 4.5.1, since ".NET framework treats XML 1.0 3rd Edition as a well-formed XML."
        //Empty strings make the XML file not pretty, but remove the possibly of carriage returns.
        //Which may be nice, but problematic.
        //https://msdn.microsoft.com/en-us/library/system.xml.xmlwritersettings.newlinechars(v=vs.110).aspx
        //https://msdn.microsoft.com/en-us/library/system.xml.xmlcharacters(v=vs.110).aspx#Anchor_2
        //https://msdn.microsoft.com/en-us/library/dd992579.aspx
        NewLineChars = string.Empty,
        IndentChars = string.Empty,
        Indent = false,
        CheckCharacters = false, //By way of forgetting too, help speed writing of files to huge build files.
        NewLineOnAttributes = false,
        OmitXmlDeclaration = false,
      });
    }

    /// <summary>
    /// Same settings as the standard writer, but disposing the writer also closes the stream.
    /// </summary>
    public static XmlWriter GetStandardDisposeWriter(Stream writeStream)
    {
      return XmlWriter.Create(writeStream, new XmlWriterSettings()
      {
        CloseOutput = true,
        Encoding = Encoding.UTF8,
        //Had to remove " " for .NET 4.5.1, since ".NET framework treats XML 1.0 3rd Edition as a well-formed XML."
        //Empty strings make the XML file not pretty, but remove the possibly of carriage returns.
        //Which may be nice, but problematic.
        //https://msdn.microsoft.com/en-us/library/system.xml.xmlwritersettings.newlinechars(v=vs.110).aspx
        //https://msdn.microsoft.com/en-us/library/system.xml.xmlcharacters(v=vs.110).aspx#Anchor_2
        //https://msdn.microsoft.com/en-us/library/dd992579.aspx
        NewLineChars = string.Empty,
        IndentChars = string.Empty,
        Indent = false,
        CheckCharacters = false, //By way of forgetting too, help speed writing of files to huge build files.
        NewLineOnAttributes = false,
        OmitXmlDeclaration = false,
      });
    }

    /// <summary>
    /// Used to clean up the XmlFragment elements added to the package, so all the namespace definitions
    /// don't blast through everything.
    /// </summary>
    /// <param name="writeStream"></param>
    /// <returns></returns>
    /// <remarks>
    /// Codes at Level 2 means: All elements are written with a start tag, an end tag, and all namespace definitions are written with the element.
    /// The ConformanceLevel.Auto gives write errors though.
    /// </remarks>
    public static XmlWriter GetSubPartWriter(Stream writeStream)
    {
      //ConformanceLevel.Auto gives write errors. Set OmitXmlDeclaration = true
      return XmlWriter.Create(writeStream, new XmlWriterSettings()
      {
        CloseOutput = false,
        Encoding = Encoding.UTF8,
        NewLineChars = string.Empty,
        IndentChars = string.Empty,
        Indent = false,
        NewLineOnAttributes = false,
        ConformanceLevel = ConformanceLevel.Auto,
        OmitXmlDeclaration = true,
        CheckCharacters = false, //By way of forgetting too, help speed writing of files to huge build files.
      });
    }

    #region Read Methods

    public static XmlReader GetStandardReader(Stream readStream)
    {
      // Whitespace nodes are skipped and character checks are off, matching the writers, which
      // also do not check characters.
      return XmlReader.Create(readStream, new XmlReaderSettings() { CloseInput = false, IgnoreWhitespace = true, CheckCharacters = false });
    }

    public static XmlReader GetDisposeReader(Stream readStream)
    {
      return XmlReader.Create(readStream, new XmlReaderSettings() { CloseInput = true, IgnoreWhitespace = true, CheckCharacters = false });
    }

    #endregion
  }
}
