namespace ZalveLia.Workbench.DocumentGenerator
{
  /// <summary>
  /// The image processing options.
  /// </summary>
  public enum ImageProcessing : int
  {
    /// <summary>
    /// No image processing
    /// </summary>
    NoProcessing = 0,
    /// <summary>
    /// Scale down the image so that it fits on a page.
    /// </summary>
    Scale = 1,
    /// <summary>
    /// Split the image over several pages.
    /// </summary>
    Split = 2
  }

  /// <summary>
  /// Type of template.
  /// </summary>
  public enum Template : int
  {
    /// <summary>
    /// No header and no footer
    /// </summary>
    NoHeaderFooter = 0,
    /// <summary>
    /// Header only.
    /// </summary>
    Header = 1,
    /// <summary>
    /// Footer only.
    /// </summary>
    Footer = 2
  }
}
