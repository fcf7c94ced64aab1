/*
 * Declares the main view model: a help command, the IP list and current IP, a stopped flag, the
 * controller view element and a save call, with events for minimizing and icon mode change.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows;
using System.Windows.Input;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator.Interface
{
	public interface IMainViewModel
	{
		ICommand HelpCommand { get; set; }
		/// <summary>
		/// Get-only here, while the controller interfaces expose IpAddresses with a setter.
		/// </summary>
		List<IpEntry> IpAddresses { get; }
		IPAddress CurrentIp { get; set; }
		bool IsStopped { get; set; }
		UIElement ControllerView { get; }
		void SaveConfig();

		event EventHandler OnMinimizeWindow;
		event EventHandler<IconModeChangeEventArgs> IconModeChange;
	}
}
