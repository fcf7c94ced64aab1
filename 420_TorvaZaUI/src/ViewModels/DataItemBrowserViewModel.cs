using System;
using System.ComponentModel;
using TorvaZa.UI.WindowsControl.DIBClient;

namespace TorvaZa.UI.ViewModels
{
    public interface IDataItemBrowserViewModel
    {
        DIBClientManager ClientManager { get; }
    }

    /// <summary>
    /// The state of one data item browser: the client manager that supplies its items.
    /// </summary>
    public class DataItemBrowserViewModel : IDataItemBrowserViewModel, INotifyPropertyChanged
    {
        public DataItemBrowserViewModel(DIBClientManager clientManager)
            : this(clientManager, null)
        {
        }

        /// <summary>
        /// The browser's model for the given kind of items, such as "Tag".
        /// </summary>
        public DataItemBrowserViewModel(DIBClientManager clientManager, string browserType)
        {
            BrowserType = browserType;
            if (clientManager == null)
            {
                throw new ArgumentNullException("clientManager");
            }
            ClientManager = clientManager;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DIBClientManager ClientManager { get; private set; }

        public string BrowserType { get; private set; }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
