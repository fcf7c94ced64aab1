/*
 * Tree node for a language container read from Selection.Element. Its name is placed into a
 * localized caption format. The property object and the document factory come from the parent
 * node's element. Deleting it removes the container from its parent provider's binding list.
 */
using System;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Globalization;

namespace ZalveLia.Acf.ProjectType.TreeNodes
{
	public class NodeLanguageContainer : AcfTreeNode
	{
		internal IAcfLanguageContainer LanguageContainer
		{
			get
			{
				return Selection.Element as IAcfLanguageContainer;
			}
		}

		public override String Caption
		{
            get { return String.Format(global::ZalveLia.Acf.Globalization.Vsx.SolutionExplorerNodeCaptionLanguageContainer, LanguageContainer.Name); }
		}

		public override String UniqueId
		{
			get { return LanguageContainer.Name; }
		}

		/// <summary>
		/// Shows the parent's element, such as the owning POU, rather than the container itself;
		/// with no parent it returns null.
		/// </summary>
		public override object GetPropertyObject()
		{
			return Parent != null ? Parent.Selection.Element : null;
		}

		public override bool CanDeleteItem()
		{
			return true;
		}

		public override void Delete()
		{
			var provider = LanguageContainer.Parent as IAcfLanguageContainerCollectionProvider;
			provider.LangageContainers.BindingList.Remove(LanguageContainer);
		}

		/// <summary>
		/// Uses the parent element's document factory when that element is an IAcfDocumentProvider.
		/// With no parent, or another kind of element, it falls back to the base factory.
		/// </summary>
		public override IAcfDocumentFactory DocumentFactory
		{
			get
			{
				Core.Authoring.IAcfDocumentProvider pou = null;
				if (Parent != null)
				{
					pou = Parent.Selection.Element as ZalveLia.Acf.Core.Authoring.IAcfDocumentProvider;
				}
				if (pou != null)
					return pou.DocumentFactory;
				return base.DocumentFactory;
			}
		}
	}
}
