/*
 * Server side of the pipe: CIPMessageTransaction.Execute checks IsConnected, calls UpdateLastSent,
 * then sends through CommDriver.SendMessage and waits for its callback.
 */
using System;
using System.Threading;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Comm;

namespace SELDALOR.PipeBase
{
	public interface IPipeServer
	{
		CommConnection CommDriver { get; }
		void Disconnect();
		void Stop();
        EventWaitHandle ServerReadyEvent { get; }
        bool SetPathAndConnect(String cipPath, String rslinxEdition);
        bool IsConnected { get; }
        ConnectionStatus ConnectionStatus { get; }
		#region LastSent management
	
		/// <summary>
		/// CIPMessageTransaction.Execute calls this before every send it makes.
		/// </summary>
		void UpdateLastSent();
		#endregion LastSent management
	}
}
