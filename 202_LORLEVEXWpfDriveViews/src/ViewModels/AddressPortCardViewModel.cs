/*
 * Presents one port's address settings as an editable card, keeping its own copies of the module
 * IP, subnet mask and gateway separate from the IAddressPortModel it wraps. Edits stay in those
 * copies until a Send*ToModel method pushes them, while model change events pull fresh values back
 * through the matching Get*FromModel method. Every pull, push and radio-button change re-runs the
 * mismatch checks that compare configured values with the device's actual ones. The IP and node
 * checks share NoMatchWarningText, so whichever check ran last decides the text shown. Validation
 * messages are set from outside and turned into errors by GetValidationError.
 */
namespace LORLEVEX.WpfDriveViews.ViewModels
{
	using LORLEVEX.DrivePresentationModels.PresentationModels;
	using LORLEVEX.Framework.UI;
	using LORLEVEX.PresentationModels.Models;
	using LORLEVEX.PresentationModels.Repository;
	using LORLEVEX.Utilities;
	using LORLEVEX.Utilities.EventAggregator;
	using LORLEVEX.Utilities.WPF;
	using LORLEVEX.WpfDriveViews.Components;
	using LORLEVEX.WpfDriveViews.Properties;
	using LORLEVEX.WpfViews.DeviceDefinitionModal;
	using LORLEVEX.WpfViews.EventAggregator;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Input;

	public class AddressPortCardViewModel : NotifyDataErrorInfo, IAddressPortCardViewModel
	{
		public string RadioGroupName { get; private set; }

		public IPv4Address GatewayAddress
		{
			get
			{
				return this.m_gatewayAddress;
			}

			// Only updates the local copy and its validation state; the model keeps its old
			// gateway until SendGatewayAddressToModel is called.
			set
			{
				this.m_gatewayAddress = value;
				this.RaisePropertyChanged("GatewayAddress");
				this.GetValidationError("GatewayAddress");
			}
		}

		public void GetGatewayAddressFromModel()
		{
			// Goes through the property setter so bindings are notified and validation re-runs
			// before the mismatch check.
			this.GatewayAddress = this.m_model.GatewayAddress;
			this.VerifyIfIPMismatch();
		}

		public void SendGatewayAddressToModel()
		{
			this.m_model.GatewayAddress = this.GatewayAddress;
			this.VerifyIfIPMismatch();
		}

		public string GatewayAddressActual
		{
			get
			{
				return this.m_model.GatewayAddressActual.ToString();
			}
		}

		public bool IsEtherNetCommModule
		{
			get
			{
				return this.m_model.IsEtherNetCommModule;
			}
		}

		public IPv4Address ModuleIPAddress
		{
			get
			{
				return this.m_moduleIPAddress;
			}

			set
			{
				this.m_moduleIPAddress = value;
				this.RaisePropertyChanged("ModuleIPAddress");
				this.GetValidationError("ModuleIPAddress");
			}
		}

		public void GetModuleAddressFromModel()
		{
			this.ModuleIPAddress = this.m_model.ModuleIPAddress;
			this.VerifyIfIPMismatch();
		}

		public void SendModuleAddressToModel()
		{
			this.m_model.ModuleIPAddress = this.ModuleIPAddress;
			this.VerifyIfIPMismatch();
		}

		public string ModuleIPAddressActual
		{
			get
			{
				return this.m_model.ModuleIPAddressActual.ToString();
			}
		}

		/// <summary>
		/// Unlike the three IP values, the node address has no local copy and writes straight
		/// through to the model.
		/// </summary>
		public int NodeAddress
		{
			get
			{
				return this.m_model.NodeAddress;
			}

			set
			{
				this.m_model.NodeAddress = value;
				this.VerifyIfNodeMismatch();
			}
		}

		public int NodeAddressActual
		{
			get
			{
				return this.m_model.NodeAddressActual;
			}
		}

		public IPv4Address SubnetMask
		{
			get
			{
				return this.m_subnetMask;
			}

			set
			{
				this.m_subnetMask = value;
				this.RaisePropertyChanged("SubnetMask");
				this.GetValidationError("SubnetMask");
			}
		}

		public void GetSubnetAddressFromModel()
		{
			this.SubnetMask = this.m_model.SubnetMask;
			this.VerifyIfIPMismatch();
		}

		public void SendSubnetAddressToModel()
		{
			this.m_model.SubnetMask = this.SubnetMask;
			this.VerifyIfIPMismatch();
		}

		public string SubnetMaskActual
		{
			get
			{
				return this.m_model.SubnetMaskActual.ToString();
			}
		}

		public IEnumerable<int> AvailableIndices
		{
			get
			{
				return this.m_model.AvailableIndices;
			}
		}

		public bool IsIPAddrNoMatch { get; set; }

		public bool IsNodeAddrNoMatch { get; set; }

		public string NoMatchWarningText { get; private set; }

		public ICommand ShowDetails { get; set; }

		public ICommand GoToIdentity { get; private set; }

		public bool? IsManuallyConfigureChecked
		{
			get
			{
				return this.m_model.IsManuallyConfigure;
			}

			// On false, re-raises the three address properties so bindings refresh; on true,
			// re-validates all three addresses.
			set
			{
				this.m_model.IsManuallyConfigure = value;
				if (!value.Value)
				{
					this.RaisePropertyChanged("ModuleIPAddress");
					this.RaisePropertyChanged("SubnetMask");
					this.RaisePropertyChanged("GatewayAddress");
				}
				else
				{
					this.HasValidationErrors();
				}

				this.VerifyIfIPMismatch();
				this.RaisePropertyChanged("IsManuallyConfigureChecked");
				this.RaisePropertyChanged("IsModuleIPEnabled");
			}
		}

		public bool? IsBOOTPChecked
		{
			get
			{
				return this.m_model.IsBOOTP;
			}

			set
			{
				this.m_model.IsBOOTP = value;
				this.VerifyIfIPMismatch();
				this.RaisePropertyChanged("IsBOOTPChecked");
			}
		}

		public bool? IsDHCPChecked
		{
			get
			{
				return this.m_model.IsDHCP;
			}

			set
			{
				this.m_model.IsDHCP = value;
				this.VerifyIfIPMismatch();
				this.RaisePropertyChanged("IsDHCPChecked");
			}
		}

		public bool IsNotSwitches
		{
			get
			{
				return !this.m_model.IsSwitches;
			}
		}

		public IPNodeAddressSource AddressSourceActual
		{
			get
			{
				return this.m_model.AddressSourceActual;
			}
		}

		public bool CanWrite
		{
			get
			{
				return this.m_model.CanWrite;
			}
		}

		/// <summary>
		/// A null manual-configure state gives false. On a connected comm module the model's own
		/// flag must also be set; otherwise the manual choice alone decides.
		/// </summary>
		public bool IsModuleIPEnabled
		{
			get
			{
				bool result = false;
				if (this.IsManuallyConfigureChecked.HasValue)
				{
					if (this.m_model.IsConnectedCommModule)
					{
						result = this.IsManuallyConfigureChecked.Value && this.m_model.IsModuleIPEnabled;
					}
					else
					{
						result = this.IsManuallyConfigureChecked.Value;
					}
				}

				return result;
			}
		}

		public bool IsFlagVisible
		{
			get
			{
				return this.AddressSourceActual == IPNodeAddressSource.Manual;
			}
		}

		/// <summary>
		/// Builds a new zero-valued address on each read.
		/// </summary>
		public IPv4Address ZeroAddress
		{
			get
			{
				return new IPv4Address(0U);
			}
		}

		public AddressPortCardViewModel(ModelRepository repository, IAddressPortModel model, Guid frameworkModalEventScope)
		{
			this.m_model = model;
			this.m_model.PropertyChanged += this.Model_PropertyChanged;
			this.m_repository = repository;
			this.m_frameworkModalEventScope = frameworkModalEventScope;
			// The event scopes are fetched once here; both dialog-opening methods rely on them.
			this.m_eventScopes = repository.Get<IEventScopes>();
			// The address copies must be loaded before the mismatch checks run, because those
			// checks compare the copies with the actual values.
			this.GetModuleAddressFromModel();
			this.GetSubnetAddressFromModel();
			this.GetGatewayAddressFromModel();
			this.VerifyIfIPMismatch();
			// Runs after the IP check, so a node warning set here replaces the IP warning text.
			this.VerifyIfNodeMismatch();
			this.ShowDetails = new RelayCommand(new Action<object>(this.ShowDetailsDialog));
			this.GoToIdentity = new RelayCommand(delegate(object o)
			{
				this.OpenDeviceDefinition();
				this.GoToIdentityPage();
			});

			// When the actual source is switches, all three radio options are cleared in the
			// model. Each setter re-runs the IP mismatch check.
			if (!this.IsNotSwitches)
			{
				this.IsManuallyConfigureChecked = new bool?(false);
				this.IsBOOTPChecked = new bool?(false);
				this.IsDHCPChecked = new bool?(false);
			}
		}

		public Task<Result> SetConfigFromActual()
		{
			return this.m_model.SetConfigFromActual();
		}

		/// <summary>
		/// A change in the model overwrites the matching local copy, so any edit not yet sent is
		/// discarded. Names not handled here are re-raised unchanged for the view.
		/// </summary>
		private void Model_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName == "ModuleIPAddress")
			{
				this.GetModuleAddressFromModel();
				return;
			}

			if (e.PropertyName == "SubnetMask")
			{
				this.GetSubnetAddressFromModel();
				return;
			}

			if (e.PropertyName == "GatewayAddress")
			{
				this.GetGatewayAddressFromModel();
				return;
			}

			if (e.PropertyName == "ModuleIPAddressActual" || e.PropertyName == "SubnetMaskActual" || e.PropertyName == "GatewayAddressActual")
			{
				this.VerifyIfIPMismatch();
				return;
			}

			if (e.PropertyName == "NodeAddressActual")
			{
				this.VerifyIfNodeMismatch();
				return;
			}

			// The three source flags are re-raised together because a change to one radio option
			// can change the others.
			if (e.PropertyName == "IsManuallyConfigure" || e.PropertyName == "IsBOOTP" || e.PropertyName == "IsDHCP")
			{
				this.RaisePropertyChanged("IsManuallyConfigureChecked");
				this.RaisePropertyChanged("IsBOOTPChecked");
				this.RaisePropertyChanged("IsDHCPChecked");
				this.RaisePropertyChanged("IsModuleIPEnabled");
				return;
			}

			this.RaisePropertyChanged(e.PropertyName);
		}

		private void ShowDetailsDialog(object obj)
		{
			UdcFullBlockingEventArgs args = new UdcFullBlockingEventArgs(this.m_eventScopes.MainModalScope);
			UDCModalDialog dialogContent = new UDCModalDialog(new AddressDetailsDialog(this, this.m_eventScopes), this.m_frameworkModalEventScope);
			dialogContent.IsDialogBorderOn = true;
			args.BlockingContent = dialogContent;
			args.Width = 400.0;
			args.Mode = (int)Framework.API.Contracts.BlockingMode.Fitted;
			// Published asynchronously, so the dialog may appear after this method returns.
			EventAggregatorSingleton.Instance.EventAggregator.Publish<UdcFullBlockingEventArgs>(args);
		}

		/// <summary>
		/// Offline, the flag and text are always cleared. Online, there is a match only when manual
		/// configuration is checked, the actual source is Manual, and all three addresses equal
		/// their actual values as strings. For example, with the actual source reported as DHCP,
		/// the check flags a mismatch and shows the DHCP text even when the addresses agree.
		/// </summary>
		public void VerifyIfIPMismatch()
		{
			if (this.m_model.IsOnline == false)
			{
				this.IsIPAddrNoMatch = false;
				this.NoMatchWarningText = string.Empty;
				this.RaisePropertyChanged("NoMatchWarningText");
				this.RaisePropertyChanged("IsIPAddrNoMatch");
				return;
			}

				if (this.IsManuallyConfigureChecked.HasValue)
				{
					if (this.IsManuallyConfigureChecked.Value && this.AddressSourceActual == IPNodeAddressSource.Manual)
					{
						if (this.GatewayAddress.ToString() == this.GatewayAddressActual)
						{
							if (this.ModuleIPAddress.ToString() == this.ModuleIPAddressActual)
							{
								if (this.SubnetMask.ToString() == this.SubnetMaskActual)
								{
									this.IsIPAddrNoMatch = false;
									this.NoMatchWarningText = string.Empty;
									this.RaisePropertyChanged("NoMatchWarningText");
									this.RaisePropertyChanged("IsIPAddrNoMatch");
									return;
								}
							}
						}
					}
				}

				this.IsIPAddrNoMatch = true;
				// Sources other than Manual, BootP, DHCP and Switches give an empty warning text
				// while the flag stays true.
				this.NoMatchWarningText = this.GetAddressSourceActualText();
				this.RaisePropertyChanged("NoMatchWarningText");
				this.RaisePropertyChanged("IsIPAddrNoMatch");
				this.RaisePropertyChanged("AddressSourceActual");
				this.RaisePropertyChanged("IsFlagVisible");
		}

		/// <summary>
		/// Does nothing while offline, so both flags keep their last values. A switches source
		/// always counts as a mismatch. Otherwise the node numbers are compared only when the model
		/// asks for the copy-address warning.
		/// </summary>
		public void VerifyIfNodeMismatch()
		{
			if (this.m_model.IsOnline)
			{
				if (this.AddressSourceActual == IPNodeAddressSource.Switches)
				{
					this.IsNodeAddrNoMatch = true;
					this.NoMatchWarningText = Resources.AddressPage_IPAddressNoMatch_Switches;
					this.RaisePropertyChanged("NoMatchWarningText");
					this.RaisePropertyChanged("IsNodeAddrNoMatch");
					this.RaisePropertyChanged("AddressSourceActual");
					this.RaisePropertyChanged("IsNotSwitches");
				}
				else
				{
					if (this.m_model.ShowCopyAddressWarning)
					{
						if (this.NodeAddress != this.NodeAddressActual)
						{
							this.IsNodeAddrNoMatch = true;
							this.NoMatchWarningText = Resources.AddressPage_NodeAddressNoMatch;
						}
						else
						{
							// Clears the flag but leaves NoMatchWarningText as it was, which may
							// still hold the IP warning.
							this.IsNodeAddrNoMatch = false;
						}
					}
					else
					{
						this.IsNodeAddrNoMatch = false;
					}

					this.RaisePropertyChanged("NoMatchWarningText");
					this.RaisePropertyChanged("IsNodeAddrNoMatch");
					this.RaisePropertyChanged("AddressSourceActual");
					this.RaisePropertyChanged("IsNotSwitches");
				}
			}
		}

		private string GetAddressSourceActualText()
		{
			string result = string.Empty;
			if (this.AddressSourceActual == IPNodeAddressSource.Manual)
			{
				result = Resources.AddressPage_IPAddressNoMatch;
			}
			else if (this.AddressSourceActual == IPNodeAddressSource.BootP)
			{
				result = Resources.AddressPage_IPAddressNoMatch_BOOTP;
			}
			else if (this.AddressSourceActual == IPNodeAddressSource.DHCP)
			{
				result = Resources.AddressPage_IPAddressNoMatch_DHCP;
			}
			else if (this.AddressSourceActual == IPNodeAddressSource.Switches)
			{
				result = Resources.AddressPage_IPAddressNoMatch_Switches;
			}

			return result;
		}

		/// <summary>
		/// StartUpdates here and StopUpdates on unload are meant to be called as a pair when the
		/// page appears and goes away.
		/// </summary>
		public void PageLoadedEvent()
		{
			this.m_model.StartUpdates();
		}

		public void PageUnLoadedEvent()
		{
			this.m_model.StopUpdates();
		}

		/// <summary>
		/// Setting a message re-runs validation for the matching address, so a non-empty message
		/// creates an error and an empty or null one clears it.
		/// </summary>
		public string ModuleAddressErrorMessage
		{
			get
			{
				return this.m_moduleAddressErrorMessage;
			}
			set
			{
				this.m_moduleAddressErrorMessage = value;
				this.GetValidationError("ModuleIPAddress");
			}
		}

		public string SubnetAddressErrorMessage
		{
			get
			{
				return this.m_subnetAddressErrorMessage;
			}
			set
			{
				this.m_subnetAddressErrorMessage = value;
				this.GetValidationError("SubnetMask");
			}
		}

		public string GatewayAddressErrorMessage
		{
			get
			{
				return this.m_gatewayAddressErrorMessage;
			}
			set
			{
				this.m_gatewayAddressErrorMessage = value;
				this.GetValidationError("GatewayAddress");
			}
		}

		/// <summary>
		/// Refreshes all three address errors before reading HasErrors, so stale entries from
		/// earlier messages are replaced.
		/// </summary>
		public bool HasValidationErrors()
		{
			this.GetValidationError("ModuleIPAddress");
			this.GetValidationError("SubnetMask");
			this.GetValidationError("GatewayAddress");
			return this.HasErrors;
		}

		/// <summary>
		/// Each address returns an error Result when its message is non-empty, and success
		/// otherwise. Unknown names always succeed. UpdateError is called in every case, which
		/// clears any earlier error stored under that name.
		/// </summary>
		public Result GetValidationError(string propertyName)
		{
			Result result;
			switch (propertyName)
			{
				case "ModuleIPAddress":
					if (!this.m_moduleAddressErrorMessage.IsNullOrEmpty())
					{
						result = new Result("Over 255 error", Resources.Validation_Header_IPAddress, this.m_moduleAddressErrorMessage);
					}
					else
					{
						result = Result.GetSuccessResult();
					}

					break;

				case "SubnetMask":
					if (!this.m_subnetAddressErrorMessage.IsNullOrEmpty())
					{
						result = new Result("Over 255 error", Resources.Validation_Header_IPAddress, this.m_subnetAddressErrorMessage);
					}
					else
					{
						result = Result.GetSuccessResult();
					}

					break;

				case "GatewayAddress":
					if (!this.m_gatewayAddressErrorMessage.IsNullOrEmpty())
					{
						result = new Result("Over 255 error", Resources.Validation_Header_IPAddress, this.m_gatewayAddressErrorMessage);
					}
					else
					{
						result = Result.GetSuccessResult();
					}

					break;

				default:
					result = Result.GetSuccessResult();
					break;
			}

			this.UpdateError(propertyName, result);
			return result;
		}

		private void OpenDeviceDefinition()
		{
			UdcFullBlockingEventArgs args = new UdcFullBlockingEventArgs(this.m_eventScopes.MainModalScope);
			IDeviceDefinitionModal deviceDefinitionModal = this.m_repository.Get<IDeviceDefinitionModal>();
			args.BlockingContent = deviceDefinitionModal.GetNewDeviceDefinitionModal();
			args.Margin = new Thickness(15.0);
			args.IsDeviceDefinitionModal = true;
			// Published synchronously, so the modal exists before the close button is disabled and
			// before GoToIdentity sends its page change.
			EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish<UdcFullBlockingEventArgs>(args);
			ParentWindowEventHelper.DisableParentWindowCloseButton(this.m_eventScopes.UDCGlobalEventScopeIdentifier);
		}

		private void GoToIdentityPage()
		{
			// Sent to the device definition modal's scope, asking it to switch to the identity
			// page.
			PageChangedEventArgs args = new PageChangedEventArgs(this.m_eventScopes.DeviceDefinitionModalScope);
			args.PageName = Resources.Identity;
			EventAggregatorSingleton.Instance.EventAggregator.SynchronousPublish<PageChangedEventArgs>(args);
		}

		private IAddressPortModel m_model;

		private Guid m_frameworkModalEventScope;

		private IEventScopes m_eventScopes;

		private ModelRepository m_repository;

		private IPv4Address m_gatewayAddress;

		private IPv4Address m_moduleIPAddress;

		private IPv4Address m_subnetMask;

		private string m_moduleAddressErrorMessage;

		private string m_subnetAddressErrorMessage;

		private string m_gatewayAddressErrorMessage;
	}
}
