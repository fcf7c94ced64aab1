using System;
using System.Collections.Generic;

namespace ZenmeTro
{
	/// <summary>
	/// Interface for a document object with a display condition. Condition_Used changes raise
	/// Condition_UsedChanged, and display parameter changes raise their own events.
	/// </summary>
	public interface DisableConditionalDoc : IDisableObjDoc, IDiagramObjDoc, IDisposable
	{
		/// <summary>
		/// This function sets or clears the current Condition_Used.  Setting this flag should only be done
		/// if the value has been changed through different means other than using the properties dialog.
		/// If the value is changed through the UI, this function should be avoided to prevent fighting between 
		/// the setting in the UI and the setting of this parameter.
		/// </summary>
		bool Condition_Used
		{
			get;
			// Set this only when the value was changed some other way than through the properties
			// dialog. Setting it alongside the UI makes the two fight over the value.
			set;
		}
		/// <summary>
		/// This function returns request a parameter from the current parameters known in the driver
		/// </summary>
		ParameterID Condition_DisplayParameter
		{
			get;
		}

		/// <summary>
		/// This function returns the current parameter to be displayed.  
		/// </summary>
		ParameterValue_ID Condition_DisplayParameterValue
		{
			get;
		}

		/// <summary>
		/// This function returns the possible display parameters from the device.  
		/// </summary>
		List<ParameterID> Condition_PossibleDisplayParameters
		{
			get;
		}

		/// <summary>
		/// This event will be called when the display parameter is changed so that the UI
		/// can reflect the change.  While a new display parameter won't necessarily require
		/// a round trip to the device, reevaluating the display condition may.
		/// </summary>
		event EventHandler<DisplayParameterChangeEventArgs> Condition_DisplayParameterChanged;

		/// <summary>
		/// This event will be called when the list of avalible "display parameters" changed.
		/// </summary>
		event EventHandler<EventArgs> Condition_PossibleDisplayParametersChanged;

		/// <summary>
		/// Condition_Used Changed
		/// </summary>
		event EventHandler<EventArgs> Condition_UsedChanged;
	}


}
