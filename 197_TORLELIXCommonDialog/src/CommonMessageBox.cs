/*
 * Shows modal message boxes on the UI thread by passing each call through a Dispatcher looked up
 * from the services provider. Every box carries the shared localized title and is owned by the
 * application's main window. Each Show overload wraps MessageBox.Show in a typed delegate and runs
 * it synchronously with Dispatcher.Invoke. A local variable closed over by the lambda captures the
 * result, which is returned after the box closes. When no Dispatcher is registered, nothing is
 * shown and MessageBoxResult.None is returned, so callers must read None as "not shown" too.
 */
using System.Windows;
using System.Windows.Threading;
using TORLELIX.ServicesProvider;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.CommonDialog
{
    /// <summary>
    /// CommonMessageBox, support display message box from GSR to UI
    /// </summary>
    public class CommonMessageBox
    {
        #region Inner Class

        /// <summary>
        /// These delegate types give Dispatcher.Invoke a concrete signature, so the text, button
        /// and icon travel as Invoke arguments into the lambda's parameters.
        /// </summary>
        private delegate void ShowMsgOnly(string messageBoxText);

        private delegate void ShowMsgWithButton(string messageBoxText, MessageBoxButton button);

        private delegate void ShowMsgWithButtonAndIcon(string messageBoxText, MessageBoxButton button, MessageBoxImage icon);

        #endregion

        #region System Defines

        public static Dispatcher UIDispatcher
        {
            get
            {
                // The lookup runs on every access, not once. The "as" cast yields null when
                // nothing is registered or the service is not a Dispatcher.
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher;
            }
        }

        #endregion

        #region Public Methods

        public static MessageBoxResult Show(string messageBoxText)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (UIDispatcher != null)
            {
                // Invoke blocks the caller until the user dismisses the box, so messageResult is
                // already assigned when the return below runs.
                UIDispatcher.Invoke(new ShowMsgOnly((string msgText) =>
                {
                    messageResult = MessageBox.Show(Application.Current.MainWindow, msgText, GeneralRes.MessageBoxTitle);
                }), messageBoxText);
            }

            return messageResult;
        }

        public static MessageBoxResult Show(string messageBoxText, MessageBoxButton button)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (UIDispatcher != null)
            {
                UIDispatcher.Invoke(new ShowMsgWithButton((string msgText, MessageBoxButton msgButton) =>
                {
                    messageResult = MessageBox.Show(Application.Current.MainWindow, msgText, GeneralRes.MessageBoxTitle, msgButton);
                }), messageBoxText, button);
            }

            return messageResult;
        }

        public static MessageBoxResult Show(string messageBoxText, MessageBoxButton button, MessageBoxImage icon)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (UIDispatcher != null)
            {
                UIDispatcher.Invoke(new ShowMsgWithButtonAndIcon((string msgText, MessageBoxButton msgButton, MessageBoxImage msgIcon) =>
                {
                    messageResult = MessageBox.Show(Application.Current.MainWindow, msgText, GeneralRes.MessageBoxTitle, msgButton, msgIcon);
                }), messageBoxText, button, icon);
            }

            return messageResult;
        }

        #endregion
    }
}
