/*
 * Keeps the inherited FormatOptions in line with the settings stored on a WbOptionsPageOnline.
 * Init copies the bool, integer, REAL and LREAL settings from the page into the base formats and
 * then subscribes to the page, so each later change notification recopies that setting and is
 * re-raised to this object's own listeners. The three IWbFormatOption properties bypass the base
 * formats and convert the page's current strings on every read.
 */
namespace ZalveLia.Workbench.Vsx
{
  using System;
  using System.ComponentModel;
  using ZalveLia.Workbench.Aam;
  using ZalveLia.Acf.Aam.Util.Option;
  using ZalveLia.Workbench.Vsx.ToolsOptions;

    /// <summary>
    /// Summary description for WbFormatOptions.
    /// </summary>
    public class WbFormatOptions : FormatOptions, SWbFormatOptions, IWbFormatOptions
    {
        #region Fields

        private readonly WbOptionsPageOnline _onlineOptions;
        private readonly IServiceProvider _serviceProvider;

        #endregion

        #region Constructor(s)

        /// <summary>
        /// A null page is accepted; Init then leaves the base formats untouched, but the format
        /// properties read the page directly and need it non-null.
        /// </summary>
        public WbFormatOptions(IServiceProvider parentProvider, WbOptionsPageOnline onlineOptions)
        {
            _serviceProvider = parentProvider;
            _onlineOptions = onlineOptions;
        }

        #endregion

        #region Public and Internal Method to manage 'WbFormatOptions'

        protected override void Init()
        {
            if (_onlineOptions != null)
            {
                IsInit = true;
                // These names must match those the page raises from OnClosed; a name
                // ChangeFormatOptions doesn't know is ignored.
                ChangeFormatOptions("BoolFormatOption");
                ChangeFormatOptions("IntegerFormatOption");
                ChangeFormatOptions("RealFormatOption");
                ChangeFormatOptions("LRealFormatOption");
                _onlineOptions.PropertyChanged += FormatOptionsPropertyChanged;
            }
        }

        public IWbFormatOption IntegerFormatOption
        {
            get { return WbFormatOptionConverter.ToIntegerFormatProvider(_onlineOptions.IntegerFormatOption); }
        }

        public IWbFormatOption LRealFormatOption
        {
            get { return WbFormatOptionConverter.ToLRealFormatProvider(_onlineOptions.LRealFormatOption); }
        }

        public IWbFormatOption RealFormatOption
        {
            get { return WbFormatOptionConverter.ToRealFormatProvider(_onlineOptions.RealFormatOption); }
        }

        #endregion

        #region Other Private and Protected Methods and Event

        /// <summary>
        /// Names such as LockConfirmation reach here too; they change no format but are still
        /// re-raised.
        /// </summary>
        private void FormatOptionsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ChangeFormatOptions(e.PropertyName);
            NotifyPropertyChanged(e.PropertyName);
        }

        /// <summary>
        /// Copies FormatString and Base into the existing base format objects instead of replacing
        /// them; for bool the enum is assigned directly.
        /// </summary>
        private void ChangeFormatOptions(string propertyName)
        {
          if (propertyName == "IntegerFormatOption")
          {
            FormatOption option = FormatOptionConverter.ToIntegerFormatProvider(this._onlineOptions.IntegerFormatOption);
            base.IntegerFormat.FormatString = option.FormatString;
            base.IntegerFormat.Base = option.Base;
            return;
          }
          if (propertyName == "RealFormatOption")
          {
            FormatOption option = FormatOptionConverter.ToRealFormatProvider(this._onlineOptions.RealFormatOption);
            base.RealFormat.FormatString = option.FormatString;
            base.RealFormat.Base = option.Base;
            return;
          }
          if (propertyName == "LRealFormatOption")
          {
            FormatOption option = FormatOptionConverter.ToLRealFormatProvider(this._onlineOptions.LRealFormatOption);
            base.LRealFormat.FormatString = option.FormatString;
            base.LRealFormat.Base = option.Base;
            return;
          }
          if (propertyName == "BoolFormatOption")
          {
            base.BoolFormat = _onlineOptions.BoolDisplayFormatOption;
           
          }
      }

      #endregion
  }
}
