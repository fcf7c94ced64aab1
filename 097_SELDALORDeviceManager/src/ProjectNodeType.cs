namespace SELDALOR.DeviceManager
{
	using System;
	using System.Linq;
	using System.Windows.Controls;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.ProjectType.TreeNodes;
	using System.Runtime.InteropServices;

	/// <summary>
	/// This class represents the project node of the project tree. It is derived from the
	/// NodeTypeProject class.
	/// </summary>
	[GuidAttribute("86389958-dd40-40fe-9aef-7af661668b92")]
	public class ProjectNodeType : NodeTypeProject
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ProjectNodeType"/> class.
		/// </summary>
		public ProjectNodeType()
		{
		}

		/// <summary>
		/// Gets the GUID of the default style for the project node.
		/// </summary>
		/// <value>The default style unique id.</value>
		public override Guid StyleDefault
		{
			// Style comes from the VSCT constants, so it must stay in step with the command table.
			get { return VSCT.GuidIdfProjectStyle; }
		}

		/// <summary>
		/// Creates an instance of the corresponding AcfTreeNode (i.e., a ProjectNode).
		/// </summary>
		/// <returns>
		/// An instance of <see cref="SELDALOR.DeviceManager.ProjectNode"/>.
		/// </returns>
		public override AcfTreeNode CreateAcfTreeNode()
		{
			// Each call returns a new node, so no state is shared between tree nodes of this type.
			return new ProjectNode();
		}

		/// <summary>
		/// Gets the id of the GUID to use when bringing up the project's context menu.
		/// This is the GUID from the VSCT file.
		/// </summary>
		/// <value>The context menu unique id.</value>
		public override System.Guid ContextMenuGuid
		{
			// The GUID and the id below together select one menu, so both must name the same VSCT
			// entry.
			get { return VSCT.GuidRAProjectMenuCmdSet; }
		}

		/// <summary>
		/// Gets the id of the menu to use when the Project is right clicked in the project
		/// tree.
		/// This is the numeric ID from the VSCT file and it must match the VSCT.
		/// </summary>
		/// <value>The context menu id.</value>
		public override int ContextMenuId
		{
			// A numeric id that does not match the VSCT would leave the project node without a
			// context menu.
			get { return VSCT.IdmxRaProjectNode; }
		}
	}
}
