using System.Windows.Forms;
using System.Collections.Generic;
using System.Linq;

namespace ZalveLia.Workbench.PluginUtilities
{
    /// <summary>
    /// Decides whether a keystroke should mark a document as changed; anything not excluded here
    /// counts as a change.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Determines whether the specifed key can case a dirty action when pressed  
        /// 
        /// </summary>
        /// <param name="keyData">The key data.</param>
        /// <param name="extraNonDirtyKeys">The extra non dirty keys.</param>
        /// <returns>
        ///   <c>true</c> if the specified key causes dirty action; otherwise, <c>false</c>.
        /// </returns>
        public static bool CanCauseDirtyAction(Keys keyData, List<Keys> extraNonDirtyKeys = null)
        {
            //Alt, shift, control, Caplock, and numlock keys should not cause dirty action
            if ((keyData & Keys.Modifiers) == Keys.Alt || (keyData & Keys.Modifiers) == Keys.Menu)
            {
                return false;
            }
            //excluding Control-A which is used to select all, and Control-C which is used to copy
            if (keyData == (Keys.Control | Keys.A) || keyData == (Keys.Control | Keys.C))
            {
                return false;
            }
            // Only the key code part is compared below, so a listed key is non-dirty with or
            // without Shift or Control held.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Menu:
                case Keys.Pause:
                case Keys.Capital:
                case Keys.KanaMode:
                // These combined values are other virtual key codes written as flag sums, kept so
                // those keys count as non-dirty too.
                case Keys.RButton | Keys.MButton | Keys.ShiftKey:
                case Keys.JunjaMode:
                case Keys.FinalMode:
                case Keys.HanjaMode:
                case Keys.RButton | Keys.Back | Keys.ShiftKey:
                case Keys.Escape:
                case Keys.IMEConvert:
                case Keys.IMENonconvert:
                case Keys.IMEAccept:
                case Keys.IMEModeChange:
                // Space is listed, so typing a space never marks the document as changed on its
                // own.
                case Keys.Space:
                case Keys.Prior:
                case Keys.Next:
                case Keys.End:
                case Keys.Home:
                case Keys.Left:
                case Keys.Up:
                case Keys.Right:
                case Keys.Down:
                case Keys.Snapshot:
                case Keys.Insert:
                case Keys.LWin:
                case Keys.RWin:
                case Keys.F1:
                case Keys.F2:
                case Keys.F3:
                case Keys.F4:
                case Keys.F5:
                case Keys.F6:
                case Keys.F7:
                case Keys.F8:
                case Keys.F9:
                case Keys.F10:
                case Keys.F11:
                case Keys.F12:
                case Keys.NumLock:
                case Keys.Scroll:
                case Keys.Alt:
                    {
                        return false;
                    }
            }
            if (extraNonDirtyKeys != null)
            {
                // FirstOrDefault returns Keys.None (0) when nothing matches, so Keys.None in the
                // extra list can never take effect; entries are compared with modifiers included.
                if (extraNonDirtyKeys.FirstOrDefault((Keys keys) => keyData == keys) != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether the cam property is read only.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="propertyDescriptorName">Name of the property descriptor.</param>
        /// <returns>
        ///   <c>true</c> if the cam property is read only; otherwise, <c>false</c>.
        /// </returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public static bool IsCamPropertyReadOnly(object component, string propertyDescriptorName)
        {
            var descriptor = ReflectionUtilities.GetRunTimeTypeDescriptor(component, propertyDescriptorName);
            // The lookup throws on a missing property, so false is not returned for an unknown
            // name; the exception reaches the caller instead.
            if (descriptor == null)
            {
                return false;
            }
            return descriptor.IsReadOnly;
     }
    }
}
