/*
 * Holds one shared display mode that each new block library context takes as its starting layout.
 */
namespace ZalveLia.Workbench.Controls.BlockLibrary
{
  public class BlockLibrarySettings
  {
    private static readonly BlockLibrarySettings Instance = new BlockLibrarySettings();

    private BlockLibrarySettings()
    {
    }

    public static BlockLibrarySettings Settings
    {
      get { return Instance; }
    }

    public BlockLibraryDisplayMode DisplayMode { get; set; }
  }
}
