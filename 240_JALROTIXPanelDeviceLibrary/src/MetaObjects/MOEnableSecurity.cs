/*
 * A push button for enabling security. It adds a visibility tag property, chosen through the tag
 * list editor and tag converter and stored with the usual SetValue check, and it replaces its
 * States with an EnableSecurity state set after the base initialization.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
    public class MOEnableSecurity : PushButton
    {
        /// <summary>
        /// Starts as an empty string, so the property reads empty until a tag is chosen.
        /// </summary>
        private string m_VisibilityTag = string.Empty;

        public MOEnableSecurity(UserControl device)
            : base(device)
        {
        }

        #region Animations Category

        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(TagListEditor), typeof(UITypeEditor))]
        [TypeConverter(typeof(TagConverter))]
        [RuntimeProperty(Name = "Visible..snk")]
        public string VisibilityTag
        {
            get { return m_VisibilityTag; }

            set
            {
                if (!SetValue(ref m_VisibilityTag, value, "VisibilityTag"))
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
        #endregion

        public override string GetComponentName()
        {
            return PVcPanelDeviceLibStrRes.MOEnableSecurity;
        }

        public override void InitMyStates()
        {
            // The base initialization runs first. Whatever it leaves in States is then replaced by
            // a set built for the EnableSecurity device type from this object's Id, false, the
            // device, and the device data and global data services.
            base.InitMyStates();

            States = new States(DeviceManager.EnumPanelDeviceType.EnableSecurity, Id, false, m_DevDataSvc, m_Device, m_GlobalDataSvc);
        }

    }
}
