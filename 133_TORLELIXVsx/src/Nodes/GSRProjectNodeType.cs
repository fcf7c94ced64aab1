/*
 * Node type that creates GSRProjectNode instances and names GuidList.GuidGSRProjectNode as their
 * default style.
 */
using System;
using System.Windows;
using TORLELIX.Vsx.Globalization;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.ProjectType.TreeNodes;
using System.Runtime.InteropServices;

namespace TORLELIX.Vsx.Nodes
{
    /// <summary>
    /// NodeType of <see cref="GSRProjectNode"/>
    /// </summary>
    [Guid("86389958-dd40-40fe-9aef-7af661668b92")]
    public class GSRProjectNodeType : NodeTypeProject
    {
        #region Constructors
        public GSRProjectNodeType()
        {
        }
        #endregion Constructors

        #region Overrides

        /// <summary>
        /// Creates a fresh node on every call; nothing from the node type is passed to it.
        /// </summary>
        public override AcfTreeNode CreateAcfTreeNode()
        {
            GSRProjectNode newNode = new GSRProjectNode();
            return newNode;
        }

        /// <summary>
        /// The same GuidList value is returned on every read, so every GSR project node gets the
        /// same default style.
        /// </summary>
        public override Guid StyleDefault
        {
            get
            {
                return GuidList.GuidGSRProjectNode;
            }
        }

        #endregion Overrides
    }
}
