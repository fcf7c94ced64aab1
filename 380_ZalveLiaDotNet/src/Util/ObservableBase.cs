namespace ZalveLia.DotNet.Util
{
    using System.ComponentModel;

    /// <summary>
    /// Base of the objects that a WPF view binds to: tells of a changed property.
    /// </summary>
    public abstract class ObservableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
