using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

using System;
using System.ComponentModel;
using System.Threading.Tasks;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter
{
	/// <summary>
	/// Base class for all parameter cell objects from which these cell objects can be
	/// created.
	/// </summary>
	/// <remarks>
	/// <para>
	/// Parameter cell objects contain the information used for displaying and
	/// editing individual values. The cell only maintains its own state, and does not
	/// communicate with other objects.
	/// </para>
	/// <para>
	/// Parameter cells support editing in one of two ways. The first way is to
	/// create wrapper classes around the cells to handle the validation expected of
	/// the cell. This allows re-use of the cell as completely as desired, but requires
	/// creating an instance of the wrapper for each cell instance desired.
	/// </para>
	/// <para>
	/// The second adds INotifyPropertyChanged and IDataErrorInfo to the cell object,
	/// with the expectation that the Validate method will be the same for all (or almost
	/// all) instances of the cell. The same cell object is then displayed directly to the
	/// user after adding editing views to its view factory.
	/// </para>
	/// <para>
	/// This implementation only calls Validate for the currently edited item, requiring
	/// that any validation be done BEFORE committing data to the Dsi to maximize display
	/// response.
	/// </para>
	/// </remarks>
	public abstract class ParameterCell : NotifyPropertyChanged, IEditableObject, IDataErrorInfo
	{
		bool m_isReadOnly;

		object m_editViewModel = null;

		object m_displayValue = null;
		object m_editValue;
		bool m_isDefault;
		bool m_isDirty;

		/// <summary>
		/// Basic Validation rules
		/// </summary>
		/// <returns>Result indicating ability to write, or failure</returns>
		/// <param name="value">Value being edited.</param>
		/// <param name="result">Result written here</param>
		public abstract bool Validate(object value, out Result result);

		/// <summary>
		/// Respond to a user request for writing the parameter to the hardware
		/// </summary>
		/// <param name="value">New parameter value</param>
		/// <returns>Result indicating success or failure</returns>
		public abstract Task<Result> DeviceWrite(object value);

		/// <summary>
		/// Synchronize data between the parameter viewmodel and the presentation model
		/// </summary>
		public abstract void UpdateDataFromModel();


		public ParameterCell(IParameterData parameterData, object value)
		{
			ParameterData = parameterData;
			DisplayValue = value;
			EditValue = value;

			IsEditing = false;
			IsDirty = false;
			AllowCommitData = true;
		}

		/// <summary>
		/// Gets or sets the specific view model to be bound to an edit view.
		/// </summary>
		/// <value>The edit view model.</value>
		public object EditViewModel
		{
			get
			{
				return m_editViewModel;
			}
			set
			{
				m_editViewModel = value;
				RaisePropertyChanged("EditViewModel");
			}
		}

		/// <summary>
		/// Value being actively edited
		/// </summary>
		/// <value>The edit value.</value>
		public object EditValue
		{
			get
			{				
				return m_editValue;
			}
			set
			{
				// Any real change marks the cell dirty, including programmatic sets. Setting an
				// equal value does nothing.
				if (!Object.Equals (value, m_editValue)) {
					IsDirty = true;
					m_editValue = value;
					RaisePropertyChanged ("EditValue");
				}
			}
		}

		/// <summary>
		/// Sets the internal edit value to the provided value without propagating
		/// that value as an IDirty state.
		/// </summary>
		/// <param name="value">Value.</param>
		/// <remarks>This functionality, although similar to the EditValue in the way the update and propagation is
		/// being performed, it is unique in that it does so without owning up to being 'dirty'; or in the case
		/// of a DSI like DSI_Position, it will not command a move/update event.  
		/// 
		/// The reasons for this is that we would want a property value to be updated (in this case, it would be 
		/// the DSI_Position itself that we are wanting to synchronize).</remarks>
		protected void SynchronizeEditValueWithDisplay(object value)
		{
			// The field is set directly to skip the dirty mark that the EditValue setter would
			// cause.
			m_editValue = value;
			RaisePropertyChanged ("EditValue");
		}


		/// <summary>
		/// Value being displayed
		/// </summary>
		/// <value>The display value.</value>
		public object DisplayValue {
			get {
				// While a list operation runs, every cell displays empty text; the stored value is
				// kept.
				if (!ParameterData.ParameterList.OperationRunning) {
					return m_displayValue;
				} else {
					return string.Empty;
				}
			}
			set {
				m_displayValue = value;

				RaisePropertyChanged ("DisplayValue");
			}
		}
		public bool IsReadOnly
		{
            get
            {
                return m_isReadOnly;
            }
            set
            {
                if (value != m_isReadOnly)
                {
                    m_isReadOnly = value;
                    RaisePropertyChanged("IsReadOnly");
                }
            }
        }

        /// <summary>
        /// This takes precedence over IsReadOnly for inheritence purposes; it can't make it more Read-Only,
        /// but it can make it more writable, so the default value may be false.
        /// </summary>
        public bool InstanceCanWrite { get; set; }
		/// <summary>
		/// Gets or sets the parameter data.
		/// </summary>
		/// <value>The parameter data.</value>
		public IParameterData ParameterData { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the cell will write change requests
		/// to the device. Set to true if you want to intercept change requests before 
		/// manipulating or correcting the request; set to False to write the values to the
		/// device yourself.
		/// </summary>
		/// <value><c>true</c> if allow commit data; otherwise, <c>false</c>.</value>
		/// <remarks>
		/// Only meaningful when the device object is actually meant to communicate with a device.
		/// May not be pertinent for all cell editors.
		/// </remarks>
		public bool AllowCommitData { get; set; }

		/// <summary>
		/// Is the the value being displayed the source value?
		/// </summary>
		/// <value><c>true</c> if is dirty; otherwise, <c>false</c>.</value>
		public bool IsDirty {
			get {
				return m_isDirty;	
			}
			protected set {
				if (value != m_isDirty) {
					m_isDirty = value;
					if (ParameterData != null) {
						// The parameter data is told only when the flag actually changes.
						ParameterData.RefreshIsDirty ();
					}
				}
			}
		}
		/// <summary>
		/// Don't use this. Only for PDS/PCM.
		/// </summary>
		public void ClearDirtyState(){
			IsDirty = false;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this cell is default.
		/// DEPRECATED.
		/// </summary>
		/// <value><c>true</c> if is default; otherwise, <c>false</c>.</value>
		public bool IsDefault {
			get {
				return m_isDefault;
			}
			set {
				if (value != m_isDefault) {
					m_isDefault = value;
					RaisePropertyChanged ("IsDefault");
				}

			}
		}
		/// <summary>
		/// This is async void, so callers return before the write ends and exceptions are not
		/// returned to them. Failures are reported only through a message box.
		/// </summary>
		protected async void WriteToDevice(object value)
		{
		
			// With AllowCommitData false the value is not written here, and the owner writes it
			// itself.
			if (AllowCommitData)
			{
				var success = await DeviceWrite(value);

				if (!success.IsSuccess())
				{
					ErrorMessage message = new ErrorMessage(success);
					BasicMessageHelper.ShowMessageBox(message);
				}
			}
		}

		/// <summary>
		/// Validate the specified value
		/// </summary>
		/// <param name="value">Value.</param>
		public bool Validate(object value)
		{
			Result res;
			return Validate (value, out res);
		}

		/// <summary>
		/// Provides full validation without regard to current editability
		/// </summary>
		/// <returns>The validate.</returns>
		/// <param name="value">Value.</param>
		protected virtual bool FullValidate(object value)
		{
			return Validate (value);
		}

		/// <summary>
		/// Value is being edited?
		/// </summary>
		/// <value><c>true</c> if is editing; otherwise, <c>false</c>.</value>
		protected bool IsEditing { get; private set; }

		/// <summary>
		/// Gets a value indicating whether this instance is valid.
		/// </summary>
		/// <value><c>true</c> if this instance is valid; otherwise, <c>false</c>.</value>
		public bool IsValid
		{
			get
			{
				return FullValidate (DisplayValue);
			}
		}

		/// <summary>
		/// Begin running a state in which a user may edit the parameter value
		/// </summary>
		public virtual void BeginEdit()
		{
			IsEditing = true;
		}

		/// <summary>
		/// Cancel actively running an edit state
		/// </summary>
		public virtual void CancelEdit()
		{
			IsEditing = false;
		}

		/// <summary>
		/// Finish actively running an edit state 
		/// </summary>
		public virtual void EndEdit()
		{
			IsEditing = false;
		}


		public string Error
		{
			get
			{
				return string.Empty;
			}
		}

		#region IDataErrorInfo Members
		public string this[string propertyName]
		{
			get
			{
				Result result;
				bool valid = true;

				// The indexer refreshes the validity of the parameter data on every binding query.
				ParameterData.RefreshIsValid ();

				switch (propertyName)
				{
				case "DisplayValue":
					valid = Validate (DisplayValue, out result);
					break;
				case "EditValue":
					valid = Validate (EditValue, out result);
					break;
				default:
					return string.Empty;
				}
				if (valid)
				{
					return string.Empty;
				}
				else
				{
					// The header and message are joined with a NUL character so the consumer can
					// split them apart again.
					return result.Header +'\0'+result.Message;
				}
			}
		}
		#endregion
	}
}
