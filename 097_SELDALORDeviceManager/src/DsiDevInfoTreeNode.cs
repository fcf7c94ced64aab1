/*
 * Builds a tree of display nodes that mirrors a DeviceDetailsInfo hierarchy, copying each node's
 * Text and recursively wrapping its children.
 */
namespace SELDALOR.DeviceManager
{
    using System.Collections.Generic;
    using System.Linq;

    using LORLEVEX.Model.StdDrive.DeviceInfo;
    using LORLEVEX.Utilities;

    public class DsiDevInfoTreeNode
    {
        public DsiDevInfoTreeNode(DeviceDetailsInfo info)
        {
            this.Text = info.Text;

            // Children stays null, not empty, when the source node has none.
            if (info.Children.IsNotNull())
            {
                this.Children = new List<DsiDevInfoTreeNode>(
                    info.Children.Select(i => new DsiDevInfoTreeNode(i)));
            }
        }

        public string Text
        {
            get;
            private set;
        }

        public List<DsiDevInfoTreeNode> Children
        {
            get;
            private set;
        }
    }
}
