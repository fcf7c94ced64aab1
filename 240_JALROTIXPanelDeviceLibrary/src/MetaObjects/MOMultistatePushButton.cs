/*
 * Describes a multistate push button as a designer object built on PushButton. It has three
 * tag-name strings (write, indicator and visibility), each edited with the tag-list editor, shown
 * through the tag converter and given a runtime name. Every setter stores through the base
 * SetValue and raises a plain Exception when that call returns false. InitMyStates lets the base
 * initialize and then installs a States object for the multistate device type.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;


namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
	public class MOMultistatePushButton : PushButton
	{
		#region Properties

		/// <summary>
		/// Tag fields start as String.Empty, so an unconfigured tag reads back empty rather than
		/// null.
		/// </summary>
		private string m_WriteTag = System.String.Empty;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WriteTag")]
		[Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
		[RuntimeProperty(Name = "WriteTag..src")]
        [TypeConverter(typeof(PanelDeviceLibrary.Designtime.TypeConverters.TagConverter))]
		public string WriteTag
		{
			get
			{
				return this.m_WriteTag;
			}
			set
			{
				// SetValue gets the field by reference and the property name, and a false result
				// becomes an Exception carrying the SetValueError text.
				if (SetValue<string>(ref m_WriteTag, value, "WriteTag") == false)
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}
		private string m_IndicatorTag = System.String.Empty;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "IndicatorTag")]
        [Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
		[RuntimeProperty(Name = "IndicatorTag..snk")]
        [TypeConverter(typeof(PanelDeviceLibrary.Designtime.TypeConverters.TagConverter))]
		public string IndicatorTag
		{
			get
			{
				return this.m_IndicatorTag;
			}
			set
			{
				if (SetValue<string>(ref m_IndicatorTag, value, "IndicatorTag") == false)
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}
        private string m_VisibilityTag = System.String.Empty;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Animation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "VisibilityTag")]
        [Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
        [RuntimeProperty(Name = "Visible..snk")]
        [TypeConverter(typeof(PanelDeviceLibrary.Designtime.TypeConverters.TagConverter))]
        public string VisibilityTag
        {
            get
            {
                return this.m_VisibilityTag;
            }
            set
            {
                if (SetValue<string>(ref m_VisibilityTag, value, "VisibilityTag") == false)
                    throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
            }
        }
		#endregion

		#region Constructors and Destructors
		/// <summary>
		/// Only hands the hosting UserControl on to PushButton.
		/// </summary>
		public MOMultistatePushButton(UserControl device)
			: base(device)
		{

		}
		#endregion


        public override string GetComponentName()
		{
			return PVcPanelDeviceLibStrRes.MOMultistatePushButton;
		}

		// needed when we create new PanelDevices running
		public override void InitMyStates()
		{  
			base.InitMyStates();
			// Replaces any States that base.InitMyStates assigned. It uses the
			// MultistatePushButton device type, this Id and the inherited services and device.
			// Unlike the latched, maintained and momentary buttons, it passes true as the third
			// argument.
			this.States = new States(DeviceManager.EnumPanelDeviceType.MultistatePushButton, this.Id, true, m_DevDataSvc, m_Device, m_GlobalDataSvc);
		}
	}
}
