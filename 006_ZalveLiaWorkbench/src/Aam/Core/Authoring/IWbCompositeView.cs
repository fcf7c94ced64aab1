/*
 * Defines a node in a tree of composite views that raises property-change notifications. Each view
 * links up through Parent and ParentContainer and down through Children, which AddChild and
 * RemoveChild change. AddChild pairs each child with the IWbCompositeViewSource it comes from.
 * Source names the source behind the view itself, which has Get methods with the same names as the
 * DisplayText, Category, Priority, Image, Name and DataContext properties here.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using System.ComponentModel;
    using ZalveLia.Acf;
    using System.Windows.Media;
    using System.Xml.Linq;
    
    
    public interface IWbCompositeView : IAcfPart, INotifyPropertyChanged {
        
        IEnumerable<IWbCompositeView> Children {
            get;
        }
        
        void AddChild(IWbCompositeViewSource childSource, IWbCompositeView child);
        
        void RemoveChild(IWbCompositeView child);
        
        IWbCompositeView Parent {
            get;
        }
        
        ImageSource Image {
            get;
        }
        
        string DisplayText {
            get;
        }
        
        string Category {
            get;
        }
        
        int Priority {
            get;
        }
        
        /// <summary>
        /// Element is typed as plain object and is the only settable property, apart from the
        /// contents of the ExternalData dictionary.
        /// </summary>
        object Element {
            get;
            set;
        }
        
        IDictionary<string, object> ExternalData {
            get;
        }
        
        object DataContext {
            get;
        }
        
        IWbCompositeViewSource Source {
            get;
        }
        
        string Name {
            get;
        }
        
        string Path {
            get;
        }
        
        IWbCompositeViewContainer ParentContainer {
            get;
        }
        
        /// <summary>
        /// ViewState is a System.Xml.Linq XElement, so view state travels as an XML element.
        /// </summary>
        XElement ViewState {
            get;
        }
        
        void InvalidateProperty(string name);
    }
}
