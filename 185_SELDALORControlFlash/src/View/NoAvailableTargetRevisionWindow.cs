using System.IO;
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualStudio.PlatformUI;
using Strings = SELDALOR.Core.Globalization.ControlFlash;

namespace SELDALOR.ControlFlash.View
{
    /// <summary>
    /// Tells the user that no firmware kit was found for the device in the flash tool's folder.
    /// </summary>
    public class NoAvailableTargetRevisionWindow : DialogWindow
    {
        public NoAvailableTargetRevisionWindow(string controlFlashExecutablePath)
        {
            Title = Strings.ConnectedComponentsWorkbenchCaption;
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var ok = new Button { Content = "OK", IsDefault = true, IsCancel = true, MinWidth = 75, Margin = new Thickness(0, 10, 0, 0), HorizontalAlignment = HorizontalAlignment.Right };
            ok.Click += (sender, e) => Close();

            var panel = new StackPanel { Margin = new Thickness(10), MaxWidth = 400 };
            panel.Children.Add(new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Text = string.Format(Strings.NoFirmwareFilesFound, Path.GetDirectoryName(controlFlashExecutablePath ?? string.Empty))
            });
            panel.Children.Add(ok);
            Content = panel;
        }
    }
}
