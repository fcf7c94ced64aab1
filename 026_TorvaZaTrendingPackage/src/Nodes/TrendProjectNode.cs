/*
 * Defines the project-level tree node and its node type: TrendProjectNodeType creates
 * TrendProjectNode instances and supplies the trend project style GUID.
 */
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.Concrete;
using ZalveLia.Acf.ProjectType.TreeNodes;
using System;
using System.Runtime.InteropServices;

namespace TorvaZa.TrendingPackage.Nodes
{
    public class TrendProjectNode : NodeProject
    {
        public TrendProjectNode()
        {
        }
        public override object GetPropertyObject()
        {
            // Returns null, so this node offers no property object.
            return null;
        }

        public override void SetEditLabel(string label)
        {
            base.SetEditLabel(label);
        }
    }

    [Guid("86389958-dd40-40fe-9aef-7af661668b92")]
    public class TrendProjectNodeType : NodeTypeProject
    {
        public override Guid StyleDefault
        {
            get { return Guids.GuidTrendProjectNode; }
        }


        public override AcfTreeNode CreateAcfTreeNode()
        {
            return new TrendProjectNode();
        }
    }

}
