using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
	/// <summary>
	/// Keeps the run/program switch in sync both ways between the UI and ControllerModel.
	/// </summary>
	public class SwitchViewModel : BaseViewModel, ISwitchViewModel
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="SwitchViewModel"/> class.
		/// </summary>
		public SwitchViewModel()
		{
			SwitchMode = ControllerModel.SwitchMode;
			ControllerModel.OnSwitchChange += OnSwtichChange;
		}

		/// <summary>
		/// Gets or sets the position top.
		/// </summary>
		/// <value>
		/// The position top.
		/// </value>
		public double PositionTop { get; set; }

		/// <summary>
		/// Gets or sets the position left.
		/// </summary>
		/// <value>
		/// The position left.
		/// </value>
		public double PositionLeft { get; set; }

		/// <summary>
		/// Gets or sets the width of the view.
		/// </summary>
		/// <value>
		/// The width of the view.
		/// </value>
		public double ViewWidth { get; set; }

		/// <summary>
		/// Gets or sets the height of the view.
		/// </summary>
		/// <value>
		/// The height of the view.
		/// </value>
		public double ViewHeight { get; set; }

		/// <summary>
		/// Gets or sets the switch mode.
		/// </summary>
		/// <value>
		/// The switch mode.
		/// </value>
		public ControllerSwitch SwitchMode
		{
			get
			{
				return switchMode;
			}

			set
			{
				// The equality check stops a loop. Setting ControllerModel.SwitchMode may raise
				// OnSwitchChange, which sets this property again with the same value and so
				// returns here.
				if(value == switchMode)
				{
					// if value not changed, do nothing but return.
					return;
				}

				switchMode = value;
				OnPropertyChanged("SwitchMode");
				ControllerModel.SwitchMode = value;
			}
		}

		// for updating the selected mode from model to UI.
		private void OnSwtichChange(object sender, EventArgs args)
		{
			SwitchMode = ControllerModel.SwitchMode;
		}
		// for current mode
		private ControllerSwitch switchMode;
	}
}
