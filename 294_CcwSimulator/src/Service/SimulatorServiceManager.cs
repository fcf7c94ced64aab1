using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Windows;
using Ccw.Simulator.Interface;
using Simulator.Service;
using Simulator.Service.DataContract;
using ModuleInfo = Simulator.Service.DataContract.ModuleInfo;

namespace Ccw.Simulator.Service
{
	public sealed class SimulatorServiceManager : ISimulatorServiceManager, IDisposable
	{
		private static readonly SimulatorLogger Logger = SimulatorLogger.GetLogger(typeof(SimulatorServiceManager));
		private IMessageManager messageManager;

		public IMessageManager MessageManagerIns
		{
			set { messageManager = value; }
		}

		/// <summary>
		///     The controller.
		/// </summary>
		private IControllerModel controller;

		public IControllerModel ControllerIns
		{
			set { controller = value; }
		}

		/// <summary>
		///     Initializes a new instance of the <see cref="SimulatorServiceManager" /> class.
		/// </summary>
		public SimulatorServiceManager()
		{
			// Defaults to the singletons; the setter-only properties let other instances be
			// supplied, and must be set before Start for the service to use them.
			messageManager = MessageManager.Instance;
			controller = Micro800ControllerModel.Instance;
		}

		/// <summary>
		/// Sets the CCW process identifier.
		/// </summary>
		/// <value>
		/// The CCW process identifier.
		/// </value>
		public int CcwProcessId
		{
			set { ccwProcessId = value; }
		}

		private int ccwProcessId = 0;
		private CommandsManager commandsManager;
		private ServiceHost host;

		/// <summary>
		///     Starts this instance.
		/// </summary>
		public void Start()
		{
			// The process id must be set before Start, because it is passed to CommandsManager at
			// construction.
			commandsManager = new CommandsManager(ccwProcessId);
			// These delegates connect the service operations to this manager. They are assigned
			// before the host opens, so no call arrives while they are still unset.
			commandsManager.CallSimulatorPowerOn = SimulatorPowerOn;
			commandsManager.CallSimulatorPowerOff = SimulatorPowerOff;
			commandsManager.CallSimulatorReset = SimulatorReset;
			commandsManager.CallSimulatorSetControllerMode = SetControlelrStatus;
			commandsManager.CallSimulatorExit = SimulatorExit;
			commandsManager.CallGetControllerMode = GetControllerMode;
			commandsManager.CallGetControllerPowerStatus = GetControllerPowerStatus;
			commandsManager.CallGetControllerFaultCode = GetControllerFaultCode;
			commandsManager.CallGetControllerFaultDescription = GetControllerFaultDescription;
			commandsManager.CallSetModulesInfo = SimulatorSetModules;
			commandsManager.CallSetSimulatorFront = SetSimulatorFront;

			try
			{
				// Hosting a ready-made instance makes the service a singleton. If opening fails,
				// the error is only logged and Start returns normally.
				host = new ServiceHost(commandsManager);
				host.Open();
			}
			catch (Exception ex)
			{
				Logger.Error("Fail to open service: " + ex.ToString());
			}
		}

		/// <summary>
		///     Stops this instance.
		/// </summary>
		public void Stop()
		{
			if (host != null)
			{
				try
				{
					// Abort closes channels at once, without waiting for calls that are in
					// progress.
					host.Abort();
				}
				catch (Exception e)
				{
					Logger.Error("Fail to exit host service: " + e.ToString());
				}
			}
			else
			{
				Logger.Error("Service host is null before closing");
			}
		}

		/// <summary>
		///     Powers the on.
		/// </summary>
		/// <returns></returns>
		public PowerOnFeedback SimulatorPowerOn()
		{
			try
			{
				if (controller.IsPowerOn)
				{
					return PowerOnFeedback.AlreadyPowerOn;
				}
				// While a message is being shown, power, mode, reset and bring-to-front requests
				// are refused.
				if (messageManager.IsMessageOpening)
				{
					return PowerOnFeedback.MessageBlocked;
				}
				if (controller.CanExecutePowerOn())
				{
					controller.PowerOn();
				}
				// The state is read again after PowerOn, so a refused or failed power-on reports
				// Fail.
				return controller.IsPowerOn ? PowerOnFeedback.SuccessPowerOn : PowerOnFeedback.FailPowerOn;
			}
			catch (Exception e)
			{
				Logger.Error("Exception happens when power on: " + e.ToString());
				return PowerOnFeedback.Exception;
			}
		}

		/// <summary>
		///     Powers the off.
		/// </summary>
		/// <returns></returns>
		public PowerOffFeedback SimulatorPowerOff()
		{
			try
			{
				if (!controller.IsPowerOn)
				{
					return PowerOffFeedback.AlreadyPowerOff;
				}
				if (messageManager.IsMessageOpening)
				{
					return PowerOffFeedback.MessageBlocked;
				}

				controller.PowerOff();
				// The state is read again after PowerOff, so a controller still on reports Fail.
				return controller.IsPowerOn ? PowerOffFeedback.FailPowerOff : PowerOffFeedback.SuccessPowerOff;
			}
			catch (Exception e)
			{
				Logger.Error("Exception happens when power off: " + e.ToString());
				return PowerOffFeedback.Exception;
			}
		}

		/// <summary>
		///     Resets this instance.
		/// </summary>
		/// <returns></returns>
		public ResetFeedback SimulatorReset()
		{
			try
			{
				if (messageManager.IsMessageOpening)
				{
					// A reset refused because a message is open reports Exception, and an
					// exception reports FailReset. This mapping is reversed compared with the other
					// operations.
					return ResetFeedback.Exception;
				}

				controller.ResetConfig();
				return ResetFeedback.SuccessReset;
			}
			catch (Exception e)
			{
				Logger.Error("Exception happens when reset: " + e.ToString());
				return ResetFeedback.FailReset;
			}
		}

		/// <summary>
		///     Sets the controller status.
		/// </summary>
		/// <param name="mode">The mode.</param>
		/// <returns></returns>
		public SetModeFeedback SetControlelrStatus(Mode mode)
		{
			try
			{
				var previous = controller.GetSwitchMode();
				if (mode == previous)
				{
					return SetModeFeedback.AlreadySet;
				}
				if (messageManager.IsMessageOpening)
				{
					return SetModeFeedback.MessageBlocked;
				}

				controller.SetSwitchMode(mode);
				// The mode is read back, so a switch the controller rejected reports Fail.
				previous = controller.GetSwitchMode();

				return mode == previous ? SetModeFeedback.SuccessSetMode : SetModeFeedback.FailSetMode;
			}
			catch (Exception e)
			{
				Logger.Error("Exception happens when set mode: " + e.ToString());
				return SetModeFeedback.Exception;
			}
		}

		/// <summary>
		///     Simulators the exit.
		/// </summary>
		public void SimulatorExit()
		{
			Application.Current.Shutdown();
		}

		/// <summary>
		///     Gets the controller mode.
		/// </summary>
		/// <returns></returns>
		public Mode GetControllerMode()
		{
			return controller.GetSwitchMode();
		}

		/// <summary>
		///     Gets the controller power status.
		/// </summary>
		/// <returns></returns>
		public PowerStatus GetControllerPowerStatus()
		{
			try
			{
				return controller.IsPowerOn ? PowerStatus.PowerOn : PowerStatus.PowerOff;
			}
			catch (Exception e)
			{
				Logger.Error("Exception happens when get power on status: " + e.ToString());
				return PowerStatus.Unknown;
			}
		}

		public ushort GetControllerFaultCode()
		{
			return controller.FaultCode;
		}

		public string GetControllerFaultDescription()
		{
			return controller.GetFaultDescription();
		}

		/// <summary>
		///     Realeases the unmanagered resources.
		/// </summary>
		public void Dispose()
		{
			if (host == null)
			{
				return;
			}
			// Close can throw if the host is faulted.
			host.Close();
			((IDisposable)host).Dispose();
			GC.SuppressFinalize(host);
		}

		#region private methods

		/// <summary>
		///     Simulators the set modules.
		/// </summary>
		/// <param name="modules">The modules.</param>
		private void SimulatorSetModules(List<ModuleInfo> modules)
		{
			// reset the value to default and remove the upm or expansion models
			controller.ResetConfig(false);

			// add upm or expansion models.
			foreach (var module in modules)
			{
				// Plugin marks a UPM; any other module is added as an expansion.
				if (module.Plugin)
				{
					controller.AddUpmUI(module.Slot, module.Catalog);
				}
				else
				{
					controller.AddExpansionUI(module.Slot, module.Catalog);
				}
			}
		}

		/// <summary>
		/// Sets the simulator front.
		/// </summary>
		/// <param name="isEnabledForMinimize">if set to <c>true</c> [is enabled for minimize].</param>
		private void SetSimulatorFront(bool isEnabledForMinimize)
		{
			var window = Application.Current.MainWindow;

			if (messageManager.IsMessageOpening || window == null)
			{
				return;
			}

			var isMinimized = window.WindowState == System.Windows.WindowState.Minimized;

			// When isEnabledForMinimize is false, a minimized window is left minimized.
			if (!isEnabledForMinimize && isMinimized)
			{
				return;
			}

			window.Show();

			if (isMinimized)
			{
				window.WindowState = System.Windows.WindowState.Normal;
			}

			// Setting Topmost on and then off brings the window to the front without keeping it
			// always on top.
			window.Topmost = true;
			window.Topmost = false;
		}
		#endregion
	}
}
