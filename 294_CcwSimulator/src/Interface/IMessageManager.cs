/*
 * Declares several PopupMessage overloads, a message-open flag, fault message lookup by error
 * code, and a custom message box with a help URI.
 */
using Ccw.Simulator.Enum;
using System.Windows;

namespace Ccw.Simulator.Interface
{
	public interface IMessageManager
	{
		/// <summary>
		/// setMainWindowTopmost defaults to true when left out.
		/// </summary>
		void PopupMessage(string messageBoxText, string caption, bool setMainWindowTopmost = true);
		void PopupMessage(string messageBoxText);
		bool IsMessageOpening { get; }
		/// <summary>
		/// Only the overloads with a button argument return a MessageBoxResult; the others return
		/// nothing.
		/// </summary>
		MessageBoxResult PopupMessage(string messageBoxText, string caption, MessageBoxButton boxButton);
		MessageBoxResult PopupMessage(string messageBoxText, string caption, MessageBoxButton boxButton, MessageBoxImage boxImage);
		string GetControllerFaultMessage(ushort errorCode);
		MessageBoxResult PopupSimMessage(string windowTitle, string msgContent, SimMessageBoxButton buttons, MessageBoxImage boxImage, string helpUri = "");
	}
}
