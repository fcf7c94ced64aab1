/*
 * Supplies a close command for windows. Each read of CloseCommand builds a new RelayCommand, whose
 * parameter must be a Window; that window is closed.
 */
using System.Windows;
using System.Windows.Input;
using ZalveLia.Workbench.Wpf.Core;

namespace Ccw.Simulator
{
    /// <summary>
    /// ClassLibrary
    /// </summary>
    public static class SubWindowCommands
    {
        /// <summary>
        /// Close Command
        /// </summary>
        public static ICommand CloseCommand
        {
            get
            {
                return new RelayCommand(o =>
                {
                    ((Window)o).Close();
                });
            }
        }
    }
}
