namespace ZalveLia.Acf.VsxBase.Shell
{
    /// <summary>
    /// The service through which a controller project hands out its project menu commands; a
    /// library answers it from GetService with its own instance.
    /// </summary>
    public class AcfCamProjectMenuCommandService
    {
    }
}
