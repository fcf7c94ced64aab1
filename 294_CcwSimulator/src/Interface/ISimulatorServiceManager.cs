/*
 * Declares starting and stopping a service, and controller calls for power on, power off, reset
 * and setting a mode, each returning its own feedback type, plus queries for mode, power status,
 * fault code and fault description.
 */
using Simulator.Service.DataContract;

namespace Ccw.Simulator.Interface
{
	public interface ISimulatorServiceManager
	{
		void Start();

		void Stop();

		PowerOnFeedback SimulatorPowerOn();

		PowerOffFeedback SimulatorPowerOff();

		ResetFeedback SimulatorReset();

		SetModeFeedback SetControlelrStatus(Mode mode);

		/// <summary>
		/// Unlike the power and reset calls, SimulatorExit returns no feedback.
		/// </summary>
		void SimulatorExit();

		Mode GetControllerMode();

		PowerStatus GetControllerPowerStatus();

		ushort GetControllerFaultCode();

		string GetControllerFaultDescription();
	}
}
