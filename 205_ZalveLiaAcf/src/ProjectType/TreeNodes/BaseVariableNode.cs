/*
 * Supplies the tree node that carries the fixed id "Dictionary". It cannot be renamed or deleted,
 * and it shows the properties of its parent's selected element. F1 and HelpLink requests are
 * answered by asking the project's help link provider for the link registered for IAcfVariable.
 * Change handlers handed in through PostInitialize are added as subscribers to this node's own
 * events.
 */
namespace ZalveLia.Acf.ProjectType.TreeNodes
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.ProjectType;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using System.Collections.Generic;
    using System.ComponentModel;

    public abstract partial class BaseVariableNode : AcfTreeNode, IAcfHelpLinkedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged
    {
        public override string UniqueId
        {
            get
            {
                // Matches the child name "Dictionary" that BaseVariableNodeType passes to the
                // factory, so every such child gets this same id under its parent.
                return "Dictionary";
            }
        }

        public override object GetPropertyObject()
        {
            // With no parent the property grid gets null; otherwise it edits whatever element the
            // parent currently has selected.
            return (Parent != null) ? Parent.Selection.Element : null;
        }

        public override string GetEditLabel()
        {
            return null;
        }

        public override void SetEditLabel(string label)
        {
        }

        public override bool CanDeleteItem()
        {
            return false;
        }

        public override void Delete()
        {
        }

        /// <summary>
        /// Walks from the selected element to its Aam viewpoint, then to the service-providing
        /// element, then to the help link provider; a null at any step leaves the result as the
        /// empty string.
        /// </summary>
        protected internal override string GetF1HelpKeyword()
        {
            string helpLink = string.Empty;
            IAcfElement element = AcfPart.FindSubpart<IAcfElement>(Selection);
            IAcfServiceProviderElement projectElement = (element == null) ? null : AcfPart.FindSubpart<IAcfServiceProviderElement>(((IAcfViewpointProvider)element).GetViewpoint(AcfViewpoint.Aam) as IAcfPart);
            if (projectElement != null)
            {
                IAcfHelpLinkProvider plot = projectElement.GetService(typeof(ZalveLia.Acf.Core.Authoring.IAcfHelpLinkProvider)) as IAcfHelpLinkProvider;
                if (plot != null)
                {
                    IAcfHelpLinkedPart linkedPart = plot.GetHelpLink(typeof(IAcfVariable), null);
                    if (linkedPart != null)
                    {
                        helpLink = linkedPart.HelpLink;
                    }
                }
            }
            return helpLink;
        }

        #region IAcfHelpLinkedPart Members

        public string HelpLink
        {
            get
            {
                // Computed again on each read, so it follows the current selection.
                return GetF1HelpKeyword();
            }
        }

        public AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                return AcfHelpLinkFormat.URL;
            }
        }

        #endregion

        #region IAcfNotifyChange Members

        public event ListChangedEventHandler ListChanged;

        /// <summary>
        /// Acquires the relayed events, as AcfNotifyChange does; the node has no owner to keep.
        /// </summary>
        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
            // Each call adds the handlers again, so calling it twice delivers every event twice.
            PropertyChanging += onPropertyChanging;
            PropertyChanged += onPropertyChanged;
            ListChanged += onListChanged;
        }

        #endregion

        #region IAcfPart Members

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
