/*
 * Turns a DeviceDetailsInfo hierarchy into a tree of text nodes by recursing through its children;
 * a detail with no children list gives a node whose Children stays null, not empty.
 */
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Utilities;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
    public class TreeNodeInfo
    {
        public bool IsSelected { get; set; }
        public string Text { get; private set; }
        public List<TreeNodeInfo> Children { get; private set; }

        public TreeNodeInfo(DeviceDetailsInfo info)
        {
            Text = info.Text;
            
            if(info.Children.IsNotNull())
                Children = new List<TreeNodeInfo>(info.Children.Select(i => new TreeNodeInfo(i)));
        }
    }
}
