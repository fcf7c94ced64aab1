/*
 * Describes a designer-side key with a single string setting, an image name. It appears under
 * Appearance, is chosen through ImageEditor and is bound to the runtime name Image.ImagePath.
 * GetComponentName gives the object's display name from the resource class.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOAck : Key
    {
        // Image.ImagePath
        string m_ImageName = string.Empty;

        public MOAck(UserControl device)
            : base(device)
        {
        }

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Appearance")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "ImageName")]
        [RuntimePropertyAttribute(Name = "Image.ImagePath")]
        [Editor(typeof(ImageEditor), typeof(UITypeEditor))]
        public string ImageName
        {
            get { return m_ImageName; }
            set
            {
                // SetValue gets the field by reference plus the property name, and a false return
                // becomes an exception with the SetValueError resource text.
                if (!SetValue(ref m_ImageName, value, "ImageName"))
                    throw new System.Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOAck;
        }
    }
}
