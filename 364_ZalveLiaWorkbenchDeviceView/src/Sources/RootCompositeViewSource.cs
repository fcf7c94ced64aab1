/*
 * Supplies the top-level composite view of the device view, which represents a configuration. Its
 * source id is the one that resource views name as their parent, and its parent id is empty. The
 * view's data context wraps the configuration's solution tree node. The display methods choose a
 * parameters control for a selected function or function block, as the resource source does.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.Core.Authoring;
using ZalveLia.Workbench.Controls.Parameters;
using ZalveLia.Workbench.DeviceView.UI;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	public class RootCompositeViewSource : BaseCompositeViewSource
	{
		public override IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent, IWbCompositeViewContainer factory)
		{
			// One view is produced whatever the parent is. The other methods expect its Element to
			// hold an IAcfConfiguration by the time they run.
			IWbCompositeView compositeView = factory.CreateCompositeView();
			yield return compositeView;
		}

		public override object GetDataContext(IWbCompositeView compositeView)
		{
			IAcfConfiguration config = (IAcfConfiguration)compositeView.Element;
			var solution = (Acf.Core.Authoring.IAcfSolution)AcfShell.Shell.GetService(typeof(Acf.Core.Authoring.IAcfSolution));
			var treeNode = solution.FindTreeNode(config);
			return new TreeNodeConfigInfo(treeNode, compositeView);
		}

		public override string GetName(IWbCompositeView compositeView)
		{
			return ((IAcfConfiguration)compositeView.Element).Name;
		}

		
		public override int GetOrder(IWbCompositeView compositeView)
		{
			// Returns the largest int, so no other view's order value can exceed this one.
			return Int32.MaxValue;
		}

		// Guid
		public override Guid SourceId
		{
			get { return DeviceViewIds.DeviceViewRoot; }
		}

		public override Guid ParentSourceId
		{
			get { return Guid.Empty; }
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
	}
}
