/*
 * Describes a momentary push button as a designer object built on PushButton. It adds a hold time
 * and three tag-name strings (write, indicator and visibility), each with a category, a display
 * name, a runtime name and a PropertyOrder value. The hold-time setter checks the range before
 * storing, and every setter stores through the base SetValue, throwing when that call returns
 * false. InitMyStates runs the base initialization and then installs a States object for the
 * momentary button device type.
 */
using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PanelDeviceLibrary.MetaObjects;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters;

namespace JALROTIX.PanelDeviceLibrary.MetaObjects
{
	public class MOMomentaryPushButton : PushButton
	{
		#region Properties

		/// <summary>
		/// Unsigned, so negative values cannot be assigned, and it starts at 0. Its PropertyOrder
		/// of 300 places it apart from the tag properties at 900 to 902.
		/// </summary>
		private uint m_HoldTime;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Navigation")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "HoldTimeMillisecond")]
		[RuntimeProperty(Name = "HoldTime")]
		[PropertyOrder(300)]
		public uint HoldTime
		{
			get
			{
				return this.m_HoldTime;
			}
			set
			{
				// Checks the incoming value against 0 and 1000 before SetValue runs, while
				// m_HoldTime still holds the old value. For example, 250 is inside the range and
				// 1500 is outside it.
				this.ValidateWholeNumber<uint>(0U, 1000U, value);
				if (SetValue<uint>(ref m_HoldTime, value, "HoldTime") == false)
					throw new Exception(PVcPanelDeviceLibStrRes.SetValueError);
			}
		}
		/// <summary>
		/// Starts as String.Empty, as do the other tag fields, so an unset tag reads back empty
		/// rather than null.
		/// </summary>
		private string m_WriteTag = System.String.Empty;
        [CategoryEx(typeof(PVcPanelDeviceLibStrRes), "Connections")]
        [DisplayNameEx(typeof(PVcPanelDeviceLibStrRes), "WriteTag")]
        [Editor(typeof(JALROTIX.CommonLibrary.Designtime.TagListEditor), typeof(UITypeEditor))]
		[RuntimeProperty(Name = "WriteTag..src") ]
        [TypeConverter(typeof(PanelDeviceLibrary.Designtime.TypeConverters.TagConverter))]
		[PropertyOrder(900)]
		public string WriteTag
		{
			get
			{
				return this.m_WriteTag;
			}
			set
			{
				// A false return from SetValue becomes an Exception with the SetValueError
				// message.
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
		[PropertyOrder(901)]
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
		[PropertyOrder(902)]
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

		public MOMomentaryPushButton(UserControl device)
			: base(device)
		{
		}

		#endregion

		public override string GetComponentName()
		{
			return PVcPanelDeviceLibStrRes.MOMomentaryPushButton;
		}

		// needed when we create new PanelDevices running
		public override void InitMyStates()
		{
			base.InitMyStates();
			// Runs after base.InitMyStates, so it overwrites any States set there. It passes the
			// MomentaryPushButton device type, this Id, false, and the inherited data services and
			// device.
			this.States = new States(DeviceManager.EnumPanelDeviceType.MomentaryPushButton, this.Id, false, m_DevDataSvc, m_Device, m_GlobalDataSvc);
		}
	}
}
