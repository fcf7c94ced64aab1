/*
 * Shows a device body whose caption names its pair, and keeps that caption in step with the
 * PairIndex dependency property through a static change callback.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using NORSAREX.Device.Interfaces;
using NORSAREX.Enums;
using NORSAREX.Globalization;
using NORSAREX.Plugin;

namespace NORSAREX.DeviceGraphicViewCtrl
{
    /// <summary>
    /// Interaction logic for DeviceBodyCtrl.xaml
    /// </summary>
    public partial class DeviceBodyCtrl 
    {
        public static readonly DependencyProperty PairIndexProperty = DependencyProperty.Register("PairIndex",
         typeof(Int32), typeof(DeviceBodyCtrl),
         new PropertyMetadata(DefaultPairIndex, PairIndexChangedCallback));

        /// <summary>
        /// -1 means no pair; WPF calls the change callback only when the value changes, so this
        /// default never reaches the caption.
        /// </summary>
        private const int DefaultPairIndex = -1;

        public DeviceBodyCtrl()
        {
            InitializeComponent();
        }

        public int PairIndex
        {
            get { return (int)GetValue(PairIndexProperty); }
            set { SetValue(PairIndexProperty, value); }
        }
        

        private static void PairIndexChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as DeviceBodyCtrl;
            if (ctrl != null)
            {
                // PairIndex counts from zero while the caption counts from one, so an index of 0
                // is shown as pair 1.
                int pairIdx = (int)e.NewValue + 1;
                ctrl.PairIndexCaption.Text = String.Format(ConfigHWSetupRes.PairInfo, pairIdx);
            }
        }
    }
}
