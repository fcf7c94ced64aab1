/*
 * Describes a latched push button as a designer object built on PushButton. It adds a boolean
 * handshake flag and four tag-name strings (handshake, write, indicator and visibility). The
 * string tags are edited with the tag-list editor and shown through the tag converter, and every
 * property has a category, a display name and a runtime name. Every setter stores through the base
 * SetValue and throws when that call returns false. InitMyStates lets the base initialize first
 * and then builds a States object for the latched button device type.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
	public class MOLatchedPushButton : PushButton
	{
		#region Properties

		/// <summary>
		/// Displayed through BooleanStringConverter instead of the default bool converter. It is
		/// false until set.
		/// </summary>
		private bool m_IgnoreHandshake;
		[TypeConverter(typeof(JALROTIX.PVcCommonLibrary.Designtime.TypeConverters.BooleanStringConverter))]
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "IgnoreHandshakeWhileOffScreen")]
		[RuntimeProperty(Name = "IgnoreHandshake")]
		public bool IgnoreHandshake
		{
			get
			{
				return this.m_IgnoreHandshake;
			}
			set
			{
				// A false result from SetValue is turned into a plain Exception with the
				// SetValueError message, the same handling the tag setters below use.
				if (SetValue<bool>(ref m_IgnoreHandshake, value, "IgnoreHandshake") == false)
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}
		/// <summary>
		/// All tag fields here start as String.Empty rather than null, so an unconfigured tag reads
		/// back as an empty name.
		/// </summary>
		private string m_HandshakeTag = System.String.Empty;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HandshakeTag")]
        [Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
		[RuntimeProperty(Name = "HandshakeTag..snk")]
        [TypeConverter(typeof(PanelDeviceLibrary.Designtime.TypeConverters.TagConverter))]
		public string HandshakeTag
		{
			get
			{
				return this.m_HandshakeTag;
			}
			set
			{
				if (SetValue<string>(ref m_HandshakeTag, value, "HandshakeTag") == false)
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}
		/// <summary>
		/// Its runtime name ends in ..src, while the handshake, indicator and visibility tags end
		/// in ..snk. The runtime name is written out separately from the property name, so renaming
		/// one does not change the other.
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
		public MOLatchedPushButton(UserControl device)
			: base(device)
		{
		}

		#endregion

		public override string GetComponentName()
		{
			// Returns the resource string for this button kind, not a fixed literal.
			return PVcPanelDeviceLibStrRes.MOLatchedPushButton;
		}

		// needed when we create new PanelDevices running
		public override void InitMyStates()
		{
			base.InitMyStates();
			// Runs after base.InitMyStates, so it replaces any States assigned there. The new
			// object uses the LatchedPushButton device type, this Id and false as its third
			// argument, plus the data services and device held by the base class.
			this.States = new States(DeviceManager.EnumPanelDeviceType.LatchedPushButton, this.Id, false, m_DevDataSvc, m_Device, m_GlobalDataSvc);
		}
	}
}
