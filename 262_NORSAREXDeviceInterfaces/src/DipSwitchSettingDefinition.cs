/*
 * Plain data for a DIP switch layout: per-switch DipInfo entries plus a plugin type, a pin count
 * and two int lists. No list is created here, so DipSwitchNo, SimplexNoFunction and
 * FlexiNoFunction are null until assigned.
 */
using System.Collections.Generic;

namespace NORSAREX.Device.Interfaces
{
	public class DipSwitchSettingDefinition
	{
		public class DipInfo
		{
			public int DipSwitchNo
			{
				get;
				set;
			}

			public bool MustOff
			{
				get;
				set;
			}

			public string Function
			{
				get;
				set;
			}

			public string Tooltip
			{
				get;
				set;
			}

			public bool DipSwitchSetting
			{
				get;
				set;
			}

			public DipInfo()
			{
			}
		}

		public List<DipSwitchSettingDefinition.DipInfo> DipSwitchNo
		{
			get;
			set;
		}
		public string PluginType {
			get;
			set;
		}
		public int MaxPinCount {
			get;
			set;
		}
		public List<int> SimplexNoFunction {
			get;
			set;
		}

		public List<int> FlexiNoFunction {
			get;
			set;
		}
	}
}
