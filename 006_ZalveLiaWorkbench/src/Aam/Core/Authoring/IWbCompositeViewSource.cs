/*
 * Supplies the values a composite view shows, such as name, text, category, priority, order,
 * image, data context and help keyword. Each Get method takes the view as an argument, so a source
 * answers for whichever view it is handed.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using System.Windows.Media;
    using ZalveLia.Acf;
    
    
    public interface IWbCompositeViewSource : IWbDataTemplateSource, IAcfPart, IWbCamSource, IWbSource {
        
        /// <summary>
        /// Receives a parent view and the container acting as factory, the same
        /// IWbCompositeViewContainer type that offers CreateCompositeView, and returns an
        /// enumerable of views.
        /// </summary>
        IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent, IWbCompositeViewContainer factory);
        
        /// <summary>
        /// Initialize and Dispose form a pair for a view, and InitializeParent and DisposeParent
        /// form the same pair for a parent view.
        /// </summary>
        void Initialize(IWbCompositeView compositeView);
        
        void InitializeParent(IWbCompositeView parentView);
        
        void Dispose(IWbCompositeView compositeView);
        
        void DisposeParent(IWbCompositeView parentView);
        
        object GetDataContext(IWbCompositeView compositeView);
        
        string GetName(IWbCompositeView compositeView);
        
        string GetDisplayText(IWbCompositeView compositeView);
        
        string GetCategory(IWbCompositeView compositeView);
        
        int GetPriority(IWbCompositeView compositeView);
        
        int GetOrder(IWbCompositeView compositeView);
        
        ImageSource GetImageSource(IWbCompositeView compositeView);
        
        void OnClosingCompositeViewContainer(IWbCompositeView compositeView);

        string GetHelpKeyword(IWbCompositeView compositeView);
    }
}
