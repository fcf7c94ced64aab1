namespace LORLEVEX.Model.Core.AddIns
{
  /// <summary>
  /// This little API allows us to separate out the manual name and title.
  /// </summary>
  public class ManualText
  {
    /// <summary>
    /// CultureInfo.Name property, like "en-US".
    /// </summary>
    public string CultureName { get; internal set; }

    /// <summary>
    /// Name of the .chm, .pdf, or other file.
    /// </summary>
    public string Filename { get; internal set; }

    /// <summary>
    /// The text that will be displayed in the menu.  This is locale specific.
    /// </summary>
    public string MenuText { get; internal set; }

    /// <summary>
    /// The base path is captured when the instance is constructed, and FilePath does not check that
    /// the file exists.
    /// </summary>
    private string m_basePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonProgramFiles) + "\\Fenlevio\\Help\\";

    /// <summary>
    /// Full path of the manual file in the common help folder.
    /// </summary>
    public string FilePath
    {
      get { return m_basePath + Filename; }
    }
  }
}
