/*
 * COM-visible settings page named LIB that exposes one property, LibName. It binds nothing, and
 * ApplyChanges reports S_OK without storing anything.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using ZalveLia.Acf.VsxBase.Utility;
using Microsoft.VisualStudio;

namespace ZalveLia.Acf
{ 
    [ComVisible(true)]
    [Guid("c352d6a8-a68b-4648-9b92-3f0da2ea0dad")]
    public class LibPropertyPage : SettingsPage
    {
         private string _projectName;
        public LibPropertyPage() {
            Name = "LIB";
        }

        protected override void BindProperties() {
        }

        protected override int ApplyChanges() {
            return VSConstants.S_OK;
        }

        [DisplayName("Lib Name")]
        public string LibName{
            get{
                // Reading returns a fixed default text until a value is set, and setting null
                // brings that default back on the next read.
                if(_projectName == null)
                {
                     _projectName = "bbb";
                }
                return _projectName;
            }
            set{
                _projectName = value;
            }
        }
    }
}
