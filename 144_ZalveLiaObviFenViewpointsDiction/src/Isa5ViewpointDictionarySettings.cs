using  ZalveLia.DotNet.Util;

namespace  ZalveLia.ObviFen.Viewpoints.Dictionary
{
    public class Isa5ViewpointDictionarySettings : BaseConfigSettings
	{
		private bool _displayInitialValues;
		private bool _displayRetainFlags;
		private bool _init;
		
		/// <summary>
		/// Indicates if initial values are to be displayed.
		/// </summary>
		/// <returns>Returns true if initial values are to be displayed, false otherwise.</returns>
		public bool DisplayInitialValues
		{
			get
			{
				Init();
				return this._displayInitialValues;
			}
		}

		
		/// <summary>
		/// Indicates if Default Persistency checkbox is to be displayed.
		/// </summary>
		/// <returns>Returns true if Default Persistency checkbox is to be displayed, false otherwise.</returns>
		public bool DisplayRetainFlags
		{
			get
			{
				Init();
				return this._displayRetainFlags;
			}
		}

		
		/// <summary>
		/// Initializes the read values from the INI file.
		/// </summary>
		private void Init()
		{
			// Both flags are read from the settings file once, on the first property access; later
			// changes to the file are not seen by this instance.
			if (!_init)
			{
				// A missing key defaults to false, so the column stays hidden.
				this._displayInitialValues = base.GetBoolValue("DisplayInitialValues", false);
				this._displayRetainFlags = base.GetBoolValue("DisplayRetainFlags", false);

				_init = true;
			}
		}
	}
}
