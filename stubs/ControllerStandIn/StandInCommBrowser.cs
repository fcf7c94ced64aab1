// Stand-in for the communication browser of an RSLinx driver: it offers the controllers listed in
// ControllerStandIn.xml instead of browsing a network.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using LORLEVEX.Comm;
using LORLEVEX.Utilities;

namespace ControllerStandIn
{
    public class StandInCommBrowser : CommBrowser
    {
        public override string MenuText
        {
            get { return "Controller stand-in"; }
        }

        /// <summary>
        /// There is no browse dialog: the first listed controller is chosen.
        /// </summary>
        public override Response<string> Browse(IWin32Window parentWindow, TaskToken token = null)
        {
            string path = StandInController.Controllers.Keys.FirstOrDefault();
            if (path == null)
                return new Response<string>(new Result("No controller listed in ControllerStandIn.xml"));
            return new Response<string>(path, System.DateTime.Now);
        }

        public override Response<string> Browse(IWin32Window parentWindow, Dictionary<string, BrowserItemDependency> itemDependencyDictionary)
        {
            return Browse(parentWindow);
        }

        public override CommConnection CreateComm()
        {
            return new StandInConnection();
        }

        public override IEmbeddedPanel CreateEmbeddedPanel()
        {
            return null;
        }
    }
}
