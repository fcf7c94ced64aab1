using System;
using System.Windows;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator
{
    /// <summary>
    /// A warning that closes by itself when its view model's count-down ends, or on OK.
    /// </summary>
    public partial class TimeoutMessageBox : Window
    {
        public TimeoutMessageBox(ITimeoutViewModel viewModel)
        {
            DataContext = viewModel;
            InitializeComponent();
            // The count-down ends on a timer thread.
            viewModel.OnTimeout += (sender, e) => Dispatcher.Invoke(new Action(Close));
        }

        private void Ok_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
