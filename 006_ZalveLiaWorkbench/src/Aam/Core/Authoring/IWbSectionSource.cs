/*
 * Answers display text, priority, image and data context for a section passed in, which are the
 * values IWbSection exposes as properties.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Windows.Media;
    using ZalveLia.Acf;
    
    
    public interface IWbSectionSource : IWbDataTemplateSource, IAcfPart, IWbCamSource, IWbSource {
        
        object GetDataContext(IWbSection section);
        
        string GetDisplayText(IWbSection section);
        
        int GetPriority(IWbSection section);
        
        ImageSource GetImageSource(IWbSection section);
    }
}
