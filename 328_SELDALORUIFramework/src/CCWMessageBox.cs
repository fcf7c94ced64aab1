using System;
using System.Windows.Forms;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.UI.Framework
{
	/// <summary>
	/// This class provides static methods for showing the standard message box
	/// owned by the application's main window.
	/// </summary>
	public static class CCWMessageBox
	{
		/// <summary>
		/// Displays a message box owned by the main window
		/// </summary>
		/// <param name="text">Text of the message box</param>
		/// <param name="caption">Caption of the message box</param>
		/// <param name="buttons">Buttons of the message box</param>
		/// <param name="icon">Icon of the message box</param>
		/// <param name="defaultButton">Default button of the message box</param>
		/// <returns>Returns the action that the user selected in the messagebox</returns>
		public static DialogResult Show(
			String text,
			String caption,
			MessageBoxButtons buttons,
			MessageBoxIcon icon,
			MessageBoxDefaultButton defaultButton)
		{
			// The main window is passed as owner so the box opens over it and is modal to it.
			return MessageBox.Show(MainWindowWrapper.GetMainWindow(), text,
				caption, buttons, icon, defaultButton);
		}

		/// <summary>
		/// Displays a message box owned by the main window
		/// </summary>
		/// <param name="text">Text of the message box</param>
		/// <param name="caption">Caption of the message box</param>
		/// <param name="buttons">Buttons of the message box</param>
		/// <param name="icon">Icon of the message box</param>
		/// <returns>Returns the action that the user selected in the messagebox</returns>
		public static DialogResult Show(
			String text,
			String caption,
			MessageBoxButtons buttons,
			MessageBoxIcon icon)
		{
			// Same as the overload above with the first button as default.
			return MessageBox.Show(MainWindowWrapper.GetMainWindow(), text, caption,
				buttons, icon, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Displays a messagebox with one OK button and an information icon
		/// </summary>
		/// <param name="message">Message to be displayed.</param>
		/// <param name="caption">Caption to be displayed.</param>
		/// <returns>Returns the action that the user selected in the dialog</returns>
		public static DialogResult ShowInfo(string message, string caption)
		{
			return Show(message, caption, MessageBoxButtons.OK,
				MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Displays a messagebox with one OK button and a warning icon.
		/// </summary>
		/// <param name="message">Message to be displayed.</param>
		/// <param name="caption">Caption to be displayed.</param>
		/// <returns>Returns the action that the user selected in the dialog</returns>
		public static DialogResult ShowWarning(string message, string caption)
		{
			return Show(message, caption, MessageBoxButtons.OK,
				MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Displays a messagebox with one OK button and an error icon.
		/// </summary>
		/// <param name="message">Message to be displayed.</param>
		/// <param name="caption">Caption to be displayed.</param>
		/// <returns>Returns the action that the user selected in the dialog</returns>
		public static DialogResult ShowError(string message, string caption)
		{
			return Show(message, caption, MessageBoxButtons.OK,
				MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
		}

		/// <summary>
		/// Displays a messagebox with Yes and No buttons and a question mark icon
		/// </summary>
		/// <param name="message">Message to be displayed.</param>
		/// <param name="caption">Caption to be displayed.</param>
		/// <returns>Returns the action that the user selected in the dialog</returns>
		public static DialogResult ShowQuestion(string message, string caption)
		{
			// Yes is the default button, so pressing Enter answers Yes.
			return Show(message, caption, MessageBoxButtons.YesNo,
				MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
		}
	}
}
