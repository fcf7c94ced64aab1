/*
 * Backs a switch-mode message box. It builds the message from the controller model's
 * RunModeCheckTimerInterval, loads the block-popup flag and a warning icon in the constructor, and
 * writes the flag back to the registry manager when SaveBlockPopup is called.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using Ccw.Simulator.Interface;
using Ccw.Simulator.Resources;
using System;

namespace Ccw.Simulator.ViewModel
{
    public class SwitchModeMessageBoxViewModel : BaseViewModel, ISwitchModeMessageBoxViewModel
    {
        #region Properties and Private Members
        /// <summary>
        /// Read in the constructor, so assigning RegManager afterwards does not change the
        /// BlockPopup value already loaded.
        /// </summary>
        private IRegistryManager registryManager = new RegistryManager();

        /// <summary>
        /// Content for the message box
        /// </summary>
        public string SwitchModeMessageContent
        {
            get
            {
                System.DateTime dt = System.DateTime.Now;
                
                // Adding the interval and then subtracting turns the millisecond count into a
                // TimeSpan.
                System.DateTime dt2 = dt.AddMilliseconds(ControllerModel.RunModeCheckTimerInterval);
                System.TimeSpan span = dt2.Subtract(dt);
                // Days, hours and minutes each appear only when non-zero, with "s" added after the
                // unit text when the count is above one; seconds are dropped. For example,
                // 5,400,000 ms is 1 hour 30 minutes and renders as "1 <hour unit> 30 <minute
                // unit>s", while an interval under one minute adds no time text.
                string TimeInterval_Date =span.Days == 0 ? "" : span.Days == 1 ? string.Format("1 {0} ", ConsistentString.DayUnit) : string.Format("{0} {1}{2} ", span.Days, ConsistentString.DayUnit, "s");
                string TimeInterval_Hour = span.Hours == 0 ? "" : span.Hours == 1 ? string.Format("1 {0} ", ConsistentString.HourUnit) : string.Format("{0} {1}{2} ", span.Hours, ConsistentString.HourUnit, "s");
                string TimeInterval_Minute = span.Minutes == 0 ? "" : span.Minutes == 1 ? string.Format("1 {0} ", ConsistentString.MinuteUnit) : string.Format("{0} {1}{2} ", span.Minutes, ConsistentString.MinuteUnit, "s");
                string strSwitchModeMessageTimeInterval = string.Format("{0}{1}{2}", TimeInterval_Date, TimeInterval_Hour, TimeInterval_Minute);
                // TrimEnd removes the trailing space that each part leaves, before the text is
                // placed into the resource format string.
                return string.Format(ResourceTexts.SwitchModeMessageContent, strSwitchModeMessageTimeInterval.TrimEnd(' '));
            }
        }

        public IRegistryManager RegManager
        {
            private get { return registryManager; }
            set { registryManager = value; }
        }
        /// <summary>
        /// Signal if block the switch mode popup
        /// </summary>
        public bool BlockPopup
        {
            get; set;
        }

        /// <summary>
        /// Image of warning status, on top of dialog
        /// </summary>
        public ImageSource WarningImage { get; set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of SwitchModeMessageBoxViewModel
        /// </summary>
        public SwitchModeMessageBoxViewModel()
        {
            // The check box starts from the stored value, so a previously blocked popup appears
            // checked.
            BlockPopup = RegManager.IsBlockSwitchMode;
            System.Drawing.Icon warningIcon = new System.Drawing.Icon(System.Drawing.SystemIcons.Warning, 32, 32);
            WarningImage = Imaging.CreateBitmapSourceFromHIcon(warningIcon.Handle,
                 Int32Rect.Empty,
                 BitmapSizeOptions.FromEmptyOptions());
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Our Ok button is attached to this method
        /// Save the status when block popup check box been click
        /// </summary>
        public void SaveBlockPopup()
        {
            // Storing happens only here; changing BlockPopup alone persists nothing.
            RegManager.IsBlockSwitchMode = BlockPopup;
        }

        #endregion


    }
}
