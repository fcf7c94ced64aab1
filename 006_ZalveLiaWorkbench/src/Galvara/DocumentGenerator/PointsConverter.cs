namespace ZalveLia.Workbench.Galvara.DocumentGenerator
{
  /// <summary>
  /// Converts screen pixels to the points (1/72 inch) that documents measure in.
  /// </summary>
  public static class PointsConverter
  {
    /// <summary>
    /// Pixels per inch of the screen that the diagrams are drawn for.
    /// </summary>
    private const float PixelsPerInch = 96f;

    /// <summary>
    /// Points for a length in pixels, e.g. 96 pixels are 72 points.
    /// </summary>
    public static float FromPixel(float pixels)
    {
      return pixels * 72f / PixelsPerInch;
    }
  }
}
