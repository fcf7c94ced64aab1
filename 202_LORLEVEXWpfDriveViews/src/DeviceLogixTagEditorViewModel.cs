using System;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using LORLEVEX.Model.DPI.DeviceLogix;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.Properties;

namespace LORLEVEX.WpfDriveViews
{
    /// <summary>
    /// Shows the tag editor in its own window on a separate STA thread and holds the caller until
    /// that window closes.
    /// </summary>
    public class DeviceLogixTagEditorViewModel : IDpiDeviceLogixTagEditor, ITaskUserInput, IUserInputSelfWindowing
    {
        public DpiDeviceLogixTagEditorInitData Data { get; private set; }
        public ManualResetEvent Finished { get; } = new ManualResetEvent(false);
        public void Initialize(DpiDeviceLogixTagEditorInitData data)
        {
            Data = data;
        }
        private DispatcherFrame m_frame;
        public void ShowMessageBox()
        {
            // WPF windows need an STA thread, so the dialog gets a dedicated one.
            var thread = new Thread(ShowMessageBox_Thread);
            thread.SetApartmentState(ApartmentState.STA);
            m_frame = new DispatcherFrame();
            thread.Start();
            // Runs a nested message loop so the calling thread keeps pumping messages while
            // blocked; the dialog thread ends it.
            Dispatcher.PushFrame(m_frame); // Ensure we are effectively modal...
        }
        private void ShowMessageBox_Thread()
        {
            var sc = new PostableContext();

            var window = new Window()
            {
                WindowStyle = WindowStyle.SingleBorderWindow,
                ShowInTaskbar = false,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                SnapsToDevicePixels = true,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
            };
            // This looks dumb, but there is a bug where if you have your
            // ResizeMode=CanResizeWithGrip and then you call 'ShowDialog' then the grip
            // puts resizing the window outside the bounds of the client area...
            window.SizeToContent = SizeToContent.Manual;
            // Size is set only after SizeToContent is switched to Manual, so the grip resizes
            // within the client area.
            window.Width = 800;
            window.Height = 400;
            window.ResizeMode = ResizeMode.CanResizeWithGrip;
            window.Title = Resources.TagEditorTitle;
            window.Content = this;
            var owner = new Win32WindowWrapper(new IntPtr(Data.ParentWindow));
            window.SetOwner(owner);
            var invoker = ThreadInvoker.Current;
            // Setting Finished from elsewhere closes the window through the dialog thread's
            // invoker.
            Finished.WaitAsync()
                    .ContinueWith(t => invoker.BeginThreadInvoke(window.Close));
            window.ShowDialog();
            // Signals completion after the dialog returns, whether closed by the user or by
            // Finished.
            Finished.Set();
            // Copied to a local because m_frame is assigned on another thread, before this one
            // starts.
            var frame = m_frame;
            if (frame != null)
            {
                frame.Continue = false;
            }

        }
    }
}
