/*
 * Static wrappers that run MessageBox.Show on the UI dispatcher taken from the service provider,
 * with the application's main window as owner and the title from GeneralRes. When no dispatcher is
 * registered, nothing is shown and MessageBoxResult.None is returned. The three Show overloads use
 * Invoke, which waits for the box to close, so the closure has written the user's choice into
 * messageResult before it is returned. ShowAsynchronously queues the box with BeginInvoke instead.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using NORSAREX.Globalization;
using NORSAREX.ServiceProvider;

namespace NORSAREX.Dialogs
{
    public class LcMessageBox
    {
        /// <summary>
        /// Concrete delegate types are needed because Dispatcher.Invoke and BeginInvoke take a
        /// Delegate plus an argument array, and a lambda needs a delegate type to convert to.
        /// </summary>
        private delegate void ShowMsgOnly(String messageBoxText);
        private delegate void ShowMsgWithButton(String messageBoxText, MessageBoxButton button);
        private delegate void ShowMsgWithButtonAndIcon(String messageBoxText, MessageBoxButton button, MessageBoxImage icon);
        private delegate void ShowMsgWithOwnerButtonAndIcon(Window windowOwner, String messageBoxText, MessageBoxButton button, MessageBoxImage icon);

        /// <summary>
        /// Looked up from the service provider each time it is read, so each Show reads it twice.
        /// </summary>
        private static Dispatcher UIDispatcher
        {
            get { return LcServicesProvider.Instance.GetServiceProvider<Dispatcher>(); }
        }

        public static MessageBoxResult Show(String messageBoxText)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (UIDispatcher != null)
            {
                // The owner is read inside the lambda, so Application.Current.MainWindow is
                // accessed on the UI thread.
                UIDispatcher.Invoke(new ShowMsgOnly(msgText =>
                {
                    var owner = System.Windows.Application.Current.MainWindow;
                    messageResult = MessageBox.Show(owner, msgText, GeneralRes.MessageBoxTitle);
                }), new object[] { messageBoxText });
            }
            return messageResult;
        }

        public static MessageBoxResult Show(String messageBoxText, MessageBoxButton button)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (UIDispatcher != null)
            {
                UIDispatcher.Invoke(new ShowMsgWithButton((msgText, msgButton) =>
                {
                    var owner = System.Windows.Application.Current.MainWindow;
                    messageResult = MessageBox.Show(owner, msgText, GeneralRes.MessageBoxTitle, msgButton);
                }), new object[] { messageBoxText,  button });
            }
            return messageResult;
        }

        public static MessageBoxResult Show(String messageBoxText, MessageBoxButton button, MessageBoxImage icon)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (UIDispatcher != null)
            {
                UIDispatcher.Invoke(new ShowMsgWithButtonAndIcon((msgText, msgButton, msgIcon) =>
                {
                    var owner = System.Windows.Application.Current.MainWindow;
                    messageResult = MessageBox.Show(owner, msgText, GeneralRes.MessageBoxTitle, msgButton, msgIcon);
                }), new object[] { messageBoxText, button, icon });
            }
            return messageResult;
        }

        public static MessageBoxResult ShowAsynchronously(String messageBoxText, MessageBoxButton button, MessageBoxImage icon)
        {
            MessageBoxResult messageResult = MessageBoxResult.None;
            if (UIDispatcher != null)
            {
                // At this stage the MainWindow is already loaded so we can get hold of the MainWindow by calling Application.Current.MainWindow
                Window owner=null;
                // BeginInvoke queues the call and returns at once, so the method returns what
                // messageResult holds at that moment, normally None, not the button the user
                // picks.
                UIDispatcher.BeginInvoke(new ShowMsgWithOwnerButtonAndIcon((windowOwner, msgText, msgButton, msgIcon) =>
                    {
                        owner = System.Windows.Application.Current.MainWindow;
                        messageResult = MessageBox.Show(owner, msgText, GeneralRes.MessageBoxTitle, msgButton, msgIcon);
                    }), new object[] { owner, messageBoxText, button, icon });
            }
            return messageResult;
        }
        
    }
}
