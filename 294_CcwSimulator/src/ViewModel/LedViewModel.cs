using System;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
	/// <summary>
	/// Shows the status lights by copying values from ControllerModel status events into properties
	/// bound to the UI.
	/// </summary>
	public class LedViewModel : BaseViewModel, ILedViewModel
	{
		private int powerLed;
		private int runLed;
		private int faultLed;
		private int forceLed;
		private int commLed;
		private int networkLed;
		private int moduleLed;

		/// <summary>
		/// Initializes a new instance of the <see cref="LedViewModel"/> class.
		/// </summary>
		public LedViewModel()
		{
			ControllerModel.OnUpdateStatus += OnUpdateLedStatus;
		}

		private void OnUpdateLedStatus(object sender, UpdateStatusEventArgs args)
		{
			                var name = args.Name;
                var value = args.Value;
                // Names are matched without regard to case. An unknown name is ignored, and a null
                // name throws an exception.
                switch( name.ToUpper())
                {
                    case "POWERLED":
                        PowerLed = value; 
                        break;
                    case "RUNLED": 
                        RunLed = value; 
                        break;
                    case "FAULTLED": 
                        FaultLed = value; 
                        break;
                    case "FORCELED": 
                        ForceLed = value; 
                        break;
                    case "COMMLED": 
                        CommLed = value; 
                        break;
                    case "NETWORKLED": 
                        NetworkLed = value; 
                        break;
                    case "MODULELED": 
                        ModuleLed = value; 
                        break;
                }
		}

		/// <summary>
		/// Gets or sets the catalog.
		/// </summary>
		/// <value>
		/// The catalog.
		/// </value>
		public string Catalog { get; set; }

		/// <summary>
		/// Gets or sets the power LED.
		/// </summary>
		/// <value>
		/// The power LED.
		/// </value>
		public int PowerLed
		{
			get
			{
				return powerLed;
			}
			set
			{
				// A change is raised only when the value differs, so repeated status events with
				// the same value do not cause rebinding.
				if (powerLed == value) return;

				powerLed = value;
				OnPropertyChanged("PowerLed");
			}
		}

		/// <summary>
		/// Gets or sets the run LED.
		/// </summary>
		/// <value>
		/// The run LED.
		/// </value>
		public int RunLed
		{
			get
			{
				return runLed;
			}
			set
			{
				if (runLed == value) return;

				runLed = value;
				OnPropertyChanged("RunLed");
			}
		}

		/// <summary>
		/// Gets or sets the fault LED.
		/// </summary>
		/// <value>
		/// The fault LED.
		/// </value>
		public int FaultLed
		{
			get
			{
				return faultLed;
			}
			set
			{
				if (faultLed == value) return;

				faultLed = value;
				OnPropertyChanged("FaultLed");
			}
		}

		/// <summary>
		/// Gets or sets the force LED.
		/// </summary>
		/// <value>
		/// The force LED.
		/// </value>
		public int ForceLed
		{
			get
			{
				return forceLed;
			}
			set
			{
				if (forceLed == value) return;

				forceLed = value;
				OnPropertyChanged("ForceLed");
			}
		}

		/// <summary>
		/// Gets or sets the comm LED.
		/// </summary>
		/// <value>
		/// The comm LED.
		/// </value>
		public int CommLed
		{
			get
			{
				return commLed;
			}
			set
			{
				if (commLed == value) return;

				commLed = value;
				OnPropertyChanged("CommLed");
			}
		}

		/// <summary>
		/// Gets or sets the network LED.
		/// </summary>
		/// <value>
		/// The network LED.
		/// </value>
		public int NetworkLed
		{
			get
			{
				return networkLed;
			}

			private set
			{
				if (networkLed == value) return;

				networkLed = value;
				OnPropertyChanged("NetworkLed");
			}
		}

		/// <summary>
		/// Gets or sets the module LED.
		/// </summary>
		/// <value>
		/// The module LED.
		/// </value>
		public int ModuleLed
		{
			get
			{
				return moduleLed;
			}

			private set
			{
				if (moduleLed == value) return;

				moduleLed = value;
				OnPropertyChanged("ModuleLed");
			}
		}

		/// <summary>
		/// Gets or sets the inputs view model.
		/// </summary>
		/// <value>
		/// The inputs view model.
		/// </value>
		public IInputsOutputsViewModel InputsViewModel { get; set; }

		/// <summary>
		/// Gets or sets the outputs view model.
		/// </summary>
		/// <value>
		/// The outputs view model.
		/// </value>
		public IInputsOutputsViewModel OutputsViewModel { get; set; }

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
		/// Sets the inputs outputs view model.
		/// </summary>
		/// <param name="inputsViewModel">The inputs view model.</param>
		/// <param name="outputsViewModel">The outputs view model.</param>
		public void SetInputsOutputsViewModel(IInputsOutputsViewModel inputsViewModel, IInputsOutputsViewModel outputsViewModel)
		{
			InputsViewModel = inputsViewModel;
			OutputsViewModel = outputsViewModel;
		}

	}
}
