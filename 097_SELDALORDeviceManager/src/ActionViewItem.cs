/*
 * Holds two freely settable values with no checks or logic between them: a Visual Studio tool
 * window pane, which is null until assigned, and an integer view group ID, which starts at zero.
 */
namespace SELDALOR.DeviceManager
{
    public class ActionViewItem
    {
        private Microsoft.VisualStudio.Shell.ToolWindowPane m_ToolWindow = null;
        public Microsoft.VisualStudio.Shell.ToolWindowPane ActionToolWindow
        {
            get 
            { 
                return m_ToolWindow;
            }
            set 
            { 
                m_ToolWindow = value;
            }
        }

        private int m_nViewGroupID = 0;
        public int ViewGroupID
        {
            get 
            { 
                return m_nViewGroupID;
            }
            set 
            { 
                m_nViewGroupID = value;
            }
        }


    }
}
