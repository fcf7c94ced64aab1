using System.Windows.Forms;

namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// The application's shared UI objects: the main frame that dialogs are parented to.
    /// </summary>
    public static class UICoreObjects
    {
        public static Control MainFrame { get; set; }
    }
}
