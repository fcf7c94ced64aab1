/*
 * Tools Options page hosted by Visual Studio through DialogPage, holding the lock-confirmation
 * flag, download action and four display-format settings as public properties marked for
 * serialization. Its Window builds an OptionsOnline control bound to the page, which edits these
 * properties. Only the lock and download setters raise PropertyChanged at once; the format values
 * are announced together when the page closes, which is when WbFormatOptions picks them up.
 */
namespace ZalveLia.Workbench.Vsx

{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using Microsoft.VisualStudio.Shell;
    using ZalveLia.Acf.Aam.Util.Option;

    /// <summary>
    /// Custom option page
    /// </summary>
    [Guid(GuidList.GuidOptionPageOnlineString)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [CLSCompliant(false), ComVisible(true)]
    public class WbOptionsPageOnline : DialogPage
    {
        /// <summary>
        /// 0 means no lock prompt and the first download item.
        /// </summary>
        private int _lockConfirmation = 0;
        private int _onDownloadAction = 0;
        private FormatOptions.BoolDisplayFormat _boolDisplayFormatOption = FormatOptions.BoolDisplayFormat.StringValue;
        /// <summary>
        /// Empty strings until set; they go to the format converters as they are.
        /// </summary>
        private string _integerFormatOption = string.Empty;
        private string _realFormatOption = string.Empty;
        private string _lrealFormatOption =string.Empty;

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises all four format names after closing whether or not they changed, so listeners
        /// recompute from current values; the bool name here differs from the property name and
        /// matches what WbFormatOptions checks.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            NotifyPropertyChanged("BoolFormatOption");
            NotifyPropertyChanged("IntegerFormatOption");
            NotifyPropertyChanged("RealFormatOption");
            NotifyPropertyChanged("LRealFormatOption");
       }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int LockConfirmation
    {
        get { return this._lockConfirmation; }
        set
        {
        // The equality check keeps write-backs from the control, which repeat the current value,
        // from raising another notification.
        if (this._lockConfirmation != value)
        {
            this._lockConfirmation = value;
            NotifyPropertyChanged("LockConfirmation");
            }
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int OnDownloadAction
    {
        get { return this._onDownloadAction; }
        set 
        {
        if (this._onDownloadAction != value)
           {
               this._onDownloadAction = value;
               NotifyPropertyChanged("OnDownloadAction");
           }
        }
    }

        /// <summary>
        /// Assigns without notifying; the change reaches listeners only through OnClosed.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public FormatOptions.BoolDisplayFormat BoolDisplayFormatOption
        {
            get { return this._boolDisplayFormatOption; }
            set
            {
                if (this._boolDisplayFormatOption != value)
                {
                    this._boolDisplayFormatOption = value;
                }
            }
        }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string IntegerFormatOption
       {
        get { return this._integerFormatOption; }
        set
       {
            if (this._integerFormatOption != value)
            {
                this._integerFormatOption = value;
            }
            return;
        }
     }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string RealFormatOption
      {
        get { return this._realFormatOption; }
        set
        {
            if (this._realFormatOption != value)
            {
                this._realFormatOption = value;
            }
            return;
        }
    }

      [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
      public string LRealFormatOption
      {
        get { return this._lrealFormatOption; }
        set
        {
            if (this._lrealFormatOption != value)
            {
                this._lrealFormatOption = value;
            }
            return;
        }
    }

        /// <summary>
        /// Does nothing when no listener is attached.
        /// </summary>
        private void NotifyPropertyChanged(string info)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]	
        protected override IWin32Window Window
        {
            get
            {
                // Each read builds and binds a new control; assigning OptionsPage loads this
                // page's values into it and subscribes it to the page.
                OptionsOnline page = new OptionsOnline();
                page.Location = new System.Drawing.Point(0, 0);
                page.OptionsPage = this;
                return page;
            }
        }


    } //OPtions online

}
