using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace ZalveLia.Workbench.PluginUtilities
{
    /// <summary>
    /// Common validation routines.
    /// </summary>
    public static class Validation
    {
        /// <summary>
        /// Maps a CAM property name to the runtime names tried after it, in list order, when the
        /// name itself is not found.
        /// </summary>
        private static readonly Dictionary<string, List<string>> AlternateCamPropertyNames;
        //private outside static constructor for now, can make public easily.
        static Validation()
        {
            AlternateCamPropertyNames = new Dictionary<string, List<string>>();
            var TextVariableAltProperties = new List<string> { "TextInitialValue" };
            // A text variable exposes its initial value as TextInitialValue, so a lookup for
            // InitialValue falls back to it.
            AlternateCamPropertyNames.Add("InitialValue", TextVariableAltProperties);
        }

        /// <summary>
        /// Validates whether the provided key can actually change a variable's value.
        /// </summary>
        public static bool CanCauseDirtyAction(Keys keyData, List<Keys> extraNonDirtyKeys = null)
        {
            //Ignore alt modifiers
            Keys modifierBasedKey = keyData & Keys.Modifiers;
            // Keys.Modifiers keeps only the Shift, Control and Alt bits, so this catches any chord
            // that holds Alt, e.g. Alt+F or Ctrl+Alt+X, and never reaches the key-code switch
            // below.
            if (modifierBasedKey == Keys.Menu || modifierBasedKey == Keys.Alt)
            {
                return false;
            }

            //ctrl code keys should be ignored.
            if (keyData == (Keys.A | Keys.Control) || keyData == (Keys.C | Keys.Control))
            {
                return false;
            }

            // Masking with KeyCode drops the modifiers, so Shift+Home and Ctrl+Right match the
            // same case as the plain key and count as non-dirty.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.ShiftKey:
                case Keys.ControlKey:
                case Keys.Pause:
                case Keys.Capital:
                case Keys.Escape:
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
                    return false;
            }

            // Entries are compared with their modifiers kept, so Ctrl+V in the list does not cover
            // a plain V.
            if (extraNonDirtyKeys != null)
            {
                // A list entry equal to Keys.None can never match, because a hit on it returns
                // default(Keys) and reads as no hit.
                if (extraNonDirtyKeys.FirstOrDefault(keys => keyData == keys) != default(Keys))
                {
                    return false;
                }
            }

            // Anything not filtered above, including Delete, Back, Tab and Enter, is treated as
            // able to change the value.
            return true;
        }

        /// <summary>
        /// Determines whether a known CAM property is read only for the target component provided.
        /// </summary>
        /// <param name="component">The component.</param>
        /// <param name="propertyDescriptorName">Name of the property descriptor.</param>
        /// <returns></returns>
        /// <exception cref="System.MissingMemberException">Unable to find the requested property descriptor: '</exception>
        public static bool IsCamPropertyReadOnly(object component, string propertyDescriptorName)
        {
            PropertyDescriptor resultingProperty = null;
            //Unfortunately we can't access attributes via their CAM Name (well, perhaps we can via some unknown way)
            //So we need two pass through to resolve any properties with a different design time CAM name OR instead apply some Domain specific logic

            var properties = GetListOfPropertyNames(propertyDescriptorName);
            // Names are tried in order, the requested one first, and the first descriptor found
            // wins.
            foreach (string property in properties)
            {
                try
                {
                    resultingProperty = ReflectionUtilities.GetRunTimeTypeDescriptor(component, property);
                    //We should only find one property descriptor. If if is found exit the property loop.
                }
                catch (MissingMemberException)
                {
                    //Expected that specific CAM names may not exist in all cases and will be resolved by attempting to find the alternative
                    //property definition
                }
                if (resultingProperty != null)
                {
                    break;
                }
            }
            // Reached when no name resolved, either because every lookup threw
            // MissingMemberException or because each returned null.
            if (resultingProperty == null)
            {
                throw new MissingMemberException(string.Format("Unable to find the requested property descriptor: {0}", propertyDescriptorName));
            }
            return resultingProperty.IsReadOnly;
        }

        private static IEnumerable<string> GetListOfPropertyNames(string name)
        {
            var mainProperty = new List<string> { name };
            List<string> properties;
            if (AlternateCamPropertyNames.TryGetValue(name, out properties))
            {
                // The requested name stays first so that a direct match always takes precedence
                // over any alternate.
                return mainProperty.Concat(properties);
            }
            return mainProperty;
        }
    }
}
