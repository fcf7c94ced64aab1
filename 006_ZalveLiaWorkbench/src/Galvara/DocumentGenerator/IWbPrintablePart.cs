using System.Drawing;

namespace ZalveLia.Workbench.Galvara.DocumentGenerator
{
  /// <summary>
  /// Printable part.
  /// </summary>
  public interface IWbPrintablePart
  {
    /// <summary>
    /// Title.
    /// </summary>
    string Title { get; }

    /// <summary>
    /// Detail
    /// </summary>
    string[] Details { get; }

    /// <summary>
    /// Diagram.
    /// </summary>
    Image[] Diagrams { get; }

    /// <summary>
    /// RTF string
    /// </summary>
    string RtfString { get; }
  }
}
