/*
 * Supplies the project-level tree node type: CreateAcfTreeNode returns an LcProjectNode, which
 * returns null from GetPropertyObject, and StyleDefault selects the GuidLcProjectNode style.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Acf.ProjectType.Concrete;

namespace NORSAREX.Vsx.Nodes
{
    public class LcProjectNode : ZalveLia.Acf.ProjectType.TreeNodes.NodeProject
	{
		public override object GetPropertyObject()
		{
            return null;
		}
    }

    [System.Runtime.InteropServices.Guid("86389958-dd40-40fe-9aef-7af661668b92")]
    public class LcProjectNodeType : ZalveLia.Acf.ProjectType.TreeNodes.NodeTypeProject
    {
        public override ZalveLia.Acf.Core.Authoring.AcfTreeNode CreateAcfTreeNode()
		{
			return new LcProjectNode();
		}

		public override Guid StyleDefault
		{
            get { return GuidList.GuidLcProjectNode; }
		}

	}
}
