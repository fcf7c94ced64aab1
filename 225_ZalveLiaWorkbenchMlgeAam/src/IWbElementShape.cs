using ZalveLia.Acf;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.Mlge.Aam
{
  /// <summary>
  /// Defines a shape whose element's shape is to set. This shape can resize itself according to its parent.
  /// </summary>
  public interface IWbElementShape : IWbMasterShape, IWbShape, IWbMonitorableShape, IWbAnchorableShape, IWbPart
  {
    /// <summary>
    /// Gets the element's shape help keyword if defined.
    /// </summary>
    /// <value>
    /// The keyword.
    /// </value>
    string HelpKeyword { get; }

    /// <summary>
    /// Gets/Sets the shaped element.
    /// </summary>
    IAcfElement ShapedElement { get; set; }

    /// <summary>
    /// Gets a value indicating whether the shaped element IsValid.
    /// </summary>
    /// <value>
    /// <c>true</c> if stenciled element is valid; otherwise, <c>false</c>.
    /// </value>
    bool ShapedElementIsValid { get; }

    /// <summary>
    /// Gets the stenciled element's type.
    /// </summary>
    /// <value>
    /// The type of the stenciled element.
    /// </value>
    System.Type ShapedElementType { get; }

  }
}
