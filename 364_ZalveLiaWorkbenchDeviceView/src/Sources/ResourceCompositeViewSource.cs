/*
 * Supplies the device view's composite views for resources. Under any parent element that provides
 * a resource collection but is not itself a resource, it produces one view per resource, sorted by
 * name. Each view's data context wraps the solution tree node of its resource. The display methods
 * pick a parameters control when a function or function block is selected in that tree node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Controls.Parameters;
using ZalveLia.Workbench.DeviceView.UI;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public class ResourceCompositeViewSource : BaseCompositeViewSource
	{
		public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent, IWbCompositeViewContainer factory)
		{
			IAcfResourceCollectionProvider provider = parent.Element as IAcfResourceCollectionProvider;
			// Providers that are themselves resources are skipped, so no views are built for
			// resources listed by another resource.
			if (provider != null && !(provider is IAcfResource))
			{
				// Sorting by name puts sibling views in alphabetical order; for example, resources
				// named B and A yield A's view first.
				foreach (IAcfResource resource in provider.Resources.OrderBy(r => r.Name))
				{
					IWbCompositeView compositeView = factory.CreateCompositeView();
					compositeView.Element = resource;
					yield return compositeView;
				}
			}
		}

		public override object GetDataContext(IWbCompositeView compositeView)
		{
			IAcfResource resource = (IAcfResource)compositeView.Element;
			var solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
			var treeNode = solution.FindTreeNode(resource);
			// A resource with no tree node in the solution gets a null data context.
			if (treeNode == null) { return null; }
			return new TreeNodeResourceInfo(treeNode, compositeView);
		}

		public override string GetName(IWbCompositeView compositeView)
		{
			IAcfNamedPart part = (IAcfNamedPart)(IAcfResource)compositeView.Element;
			return part.Name;
		}

		// Guid
		public override Guid SourceId
		{
			get { return DeviceViewIds.Resource; }
		}

		public override Guid ParentSourceId
		{
			get { return DeviceViewIds.DeviceViewRoot; }
		}

		// Display
		public override System.Windows.Controls.Control GetUserControl()
		{
			return new TreeNodeUC();
		}

		public override System.Windows.Controls.Control GetUserControl(object element)
		{
			var treeNode = element as Acf.Core.Authoring.IAcfTreeNode;
			if (treeNode != null)
			{
				// Only functions and function blocks get the parameter editor; any other selection
				// falls back to the base control.
				if (treeNode.Selection.Element is IAcfFunction
					|| treeNode.Selection.Element is IAcfFunctionBlock)
				{
					return new PouParametersUC()
					{
						DataContext = new WbPouInfo(treeNode.Selection.Element as IAcfPou)
					};
				}
			}

			return base.GetUserControl(element);
		}

		public override int GetPriority(IWbCompositeView compositeView)
		{
			return 100;
		}
	}
}
