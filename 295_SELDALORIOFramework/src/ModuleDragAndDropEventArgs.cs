/*
 * Drag-and-drop event data that tests the module's Category flags. IsUP and IsExpansion read
 * Module directly, so they throw when the module is null.
 */
namespace SELDALOR.IOFramework
{
    using System;

    public class ModuleDragAndDropEventArgs : IOFrameworkEventArgs
    {
        public Boolean IsUP { get { return ((this.Module.Category & Categories.UPM) == Categories.UPM); } }
        public Boolean IsExpansion { get { return ((this.Module.Category & Categories.expansion) == Categories.expansion); } }
        public IIOModule IOModule { get { return this.Module; } }
        public ModuleDragAndDropEventArgs(IIOModule module)
            : base(module)
        {
        }
    }
}
