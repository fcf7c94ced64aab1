namespace ZalveLia.Acf.VsxBase.Utility
{
    using System.ComponentModel;

    /// <summary>Base of the view-model items: raises PropertyChanged for a property name.</summary>
    public abstract class NotifyItem : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
