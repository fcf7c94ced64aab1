namespace ZalveLia.Acf.Aam.Util.Option
{
    using System.ComponentModel;

    /// <summary>
    /// The display formats of online values (BOOL, integers, REAL, LREAL). A derived class fills
    /// them in <see cref="Init"/>, which runs on the first read of a format until it sets
    /// <see cref="IsInit"/>.
    /// </summary>
    public class FormatOptions : INotifyPropertyChanged
    {
        /// <summary>
        /// How BOOL values are shown; the option page stores the name.
        /// </summary>
        public enum BoolDisplayFormat
        {
            StringValue,
            Bool,
            Bit,
            Mixed
        }

        private readonly FormatOption _integerFormat = new FormatOption(10, "F0");
        private readonly FormatOption _realFormat = new FormatOption(10, "G");
        private readonly FormatOption _lrealFormat = new FormatOption(10, "R");
        private BoolDisplayFormat _boolFormat = BoolDisplayFormat.StringValue;

        public event PropertyChangedEventHandler PropertyChanged;

        protected bool IsInit { get; set; }

        public FormatOption IntegerFormat
        {
            get { EnsureInit(); return _integerFormat; }
        }

        public FormatOption RealFormat
        {
            get { EnsureInit(); return _realFormat; }
        }

        public FormatOption LRealFormat
        {
            get { EnsureInit(); return _lrealFormat; }
        }

        public BoolDisplayFormat BoolFormat
        {
            get { EnsureInit(); return _boolFormat; }
            set { _boolFormat = value; }
        }

        protected virtual void Init()
        {
        }

        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        private void EnsureInit()
        {
            if (!IsInit)
            {
                Init();
            }
        }
    }
}
