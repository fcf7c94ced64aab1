using System;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Special tag to include in the detail tag xml, in order to create object
    /// that can be deserialized.
    /// </summary>
    [Serializable]
	public class RANodeTag3
	{
		private string m_name;
		private string m_uniqueId;

		/// <summary>
		/// Gets or sets the name of the device.
		/// </summary>
		/// <value>The name.</value>
		public string Name
		{
			get
			{
				return m_name;
			}
			set
			{
				m_name = value;
			}

		}

		/// <summary>
		/// Gets or sets the unique id.
		/// </summary>
		/// <value>The unused string.</value>
		public string UniqueId
		{
			get
			{
				return m_uniqueId;
			}
			set
			{
				m_uniqueId = value;
			}

		}
	}
}
