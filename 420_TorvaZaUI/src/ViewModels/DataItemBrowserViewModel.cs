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
        {
            if (clientManager == null)
            {
                throw new ArgumentNullException("clientManager");
            }
            ClientManager = clientManager;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public DIBClientManager ClientManager { get; private set; }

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
