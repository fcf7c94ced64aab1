/*
 * Carries a tree node, its device node info, a connection and a flag for creation during project
 * open, so they travel together as one token. It has no logic beyond plain get and set.
 */
using ZalveLia.Acf.Core.Authoring;
using LORLEVEX.DefaultPresentationBuilders;
using LORLEVEX.Framework.API;
using LORLEVEX.Model.Core;
using LORLEVEX.OperationComponents;
using LORLEVEX.Utilities.Message;
using LORLEVEX.WpfViews;

namespace SELDALOR.DeviceManager
{
    public class NodeTypeUserToken
    {
        #region fields
        IAcfTreeNode m_acfTreeNode;
        RADeviceNodeInfo m_deviceNodeInfo;
        #endregion

        #region properties

        public IAcfTreeNode IAcfTreeNode
        {
            get
            {
                return m_acfTreeNode;
            }
            set
            {
                m_acfTreeNode = value;
            }
        }

        public RADeviceNodeInfo RADeviceNodeInfo
        {
            get
            {
                return m_deviceNodeInfo;
            }
            set
            {
                m_deviceNodeInfo = value;
            }
        }

        public IConnection Connection { get; set; }

        /// <summary>
        /// False until a caller sets it, as with any bool auto-property.
        /// </summary>
        public bool CreateFromProjectOpen { get; set; }
        #endregion
    }
}
