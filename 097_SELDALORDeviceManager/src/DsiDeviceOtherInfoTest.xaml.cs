/*
 * Shows a DSI device's other-info data for a selected port: the per-port control parameters and
 * two flags, speed reference and start source, each of which can be written true. Setting
 * SelectedPort looks up that port's module, swaps the data items in a shared MultiUpdater and
 * raises change notices for the computed properties bound by the view. Updater callbacks raise
 * only the flag that changed, while a separate port updater re-announces AvailablePorts when the
 * node's port arrangement changes. Visibility sets the polling rate.
 */
namespace SELDALOR.DeviceManager
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;

    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI;
    using LORLEVEX.Model.DSI.DeviceOtherInfo;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;

    [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.UInt16.ToString", Justification="This is a page meant for testing only. It is not meant to be maintained long term.")]
    public partial class DsiDeviceOtherInfoTest : UserControl, INotifyPropertyChanged
    {
        private IDsiNode m_dsiNode;
        private byte m_selectedPort;
        private IDsiDeviceOtherInfoClass m_otherInfo;
        private MultiUpdater m_updater;
        /// <summary>
        /// Watches the node's port arrangement with an infinite interval and calls PortsChanged on
        /// new data.
        /// </summary>
        private SingleUpdater m_portUpdater;

        public DsiDeviceOtherInfoTest()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// This does not chain to the default constructor and calls InitializeComponent last, after
        /// SelectedPort has already run; named elements such as DataStackPanel are still null then,
        /// which is why the setter checks it.
        /// </summary>
        public DsiDeviceOtherInfoTest(IDsiNode dpiNode)
        {
            this.m_dsiNode = dpiNode;

            this.m_portUpdater = SingleUpdater.Create<FullPortArrangement>(this.m_dsiNode.PortManagement, Timeout.InfiniteTimeSpan, this.PortsChanged);

            this.m_updater = new MultiUpdater(this.m_dsiNode);
            this.m_updater.Update += this.Updater_Update;
            this.m_updater.CallbackData = CallbackData.AllReturned;

            this.IsVisibleChanged += this.This_IsVisibleChanged;

            // Must follow the updater's creation, since the setter clears and fills m_updater;
            // First also needs the node to have at least one port and throws
            // InvalidOperationException otherwise.
            this.SelectedPort = this.m_dsiNode.Ports.Keys.First();

            this.InitializeComponent();
        }

        private void PortsChanged(Datum<FullPortArrangement> obj)
        {
            this.RaisePropertyChanged("AvailablePorts");
        }

        public IEnumerable<byte> AvailablePorts
        {
            get
            {
                return this.m_dsiNode.Ports.Keys;
            }
        }

        public byte SelectedPort
        {
            get
            {
                return this.m_selectedPort;
            }

            set
            {
                this.m_selectedPort = value;
                this.RaisePropertyChanged("SelectedPort");

                // Cleared first so a port without a module or without other-info data leaves
                // m_otherInfo null rather than keeping the previous port's.
                this.m_otherInfo = null;
                IDsiModule module;

                if (this.m_dsiNode.Ports.TryGetValue(value, out module))
                {
                    module.TryGetDeviceOtherInfo(out this.m_otherInfo);
                }

                // The shared updater is emptied so only the new port's items are polled.
                this.m_updater.Items.Clear();

                if (this.m_otherInfo.IsNotNull())
                {
                    if (this.DataStackPanel.IsNotNull())
                    {
                        this.DataStackPanel.Visibility = Visibility.Visible;
                    }

                    // These getters derive from m_otherInfo, so bindings must be told to re-read
                    // them after it changes.
                    this.RaisePropertyChanged("CommandParameters");
                    this.RaisePropertyChanged("ShowSpeedRef");
                    this.RaisePropertyChanged("ShowStartSrc");

                    if (this.m_otherInfo.DriveSpeedReference.IsNotNull())
                    {
                        this.m_updater.Items.Add(this.m_otherInfo.DriveSpeedReference);
                        this.RaisePropertyChanged("IsSpeedRef");
                    }

                    if (this.m_otherInfo.DriveStartSource.IsNotNull())
                    {
                        this.m_updater.Items.Add(this.m_otherInfo.DriveStartSource);
                        this.RaisePropertyChanged("IsStartSrc");
                    }
                }
                else
                {
                    if (this.DataStackPanel.IsNotNull())
                    {
                        this.DataStackPanel.Visibility = Visibility.Collapsed;
                    }
                }
            }
        }

        /// <summary>
        /// Yields one row per entry, passing the entry's index as the port number; yields nothing
        /// when either source is null. Being an iterator, it rereads the list on every enumeration.
        /// </summary>
        public IEnumerable<ControlParamInfo> CommandParameters
        {
            get
            {
                if (this.m_otherInfo.IsNotNull() &&
                    this.m_otherInfo.CommDriveControlParameters.IsNotNull())
                {
                    for (var i = 0; i < this.m_otherInfo.CommDriveControlParameters.Count; ++i)
                    {
                        yield return new ControlParamInfo(i, this.m_otherInfo.CommDriveControlParameters[i]);
                    }
                }
            }
        }

        public Visibility ShowSpeedRef
        {
            get
            {
                if (this.m_otherInfo.IsNotNull())
                {
                    return this.m_otherInfo.DriveSpeedReference.IsNull() ? Visibility.Collapsed : Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility ShowStartSrc
        {
            get
            {
                if (this.m_otherInfo.IsNotNull())
                {
                    return this.m_otherInfo.DriveStartSource.IsNull() ? Visibility.Collapsed : Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Short-circuits to false when the port has no other-info data or no speed reference, so
        /// only an existing item's value is read.
        /// </summary>
        public bool IsSpeedRef
        {
            get
            {
                return this.m_otherInfo.IsNotNull() &&
                    this.m_otherInfo.DriveSpeedReference.IsNotNull() &&
                    this.m_otherInfo.DriveSpeedReference.Data.Value;
            }
        }

        public bool IsStartSrc
        {
            get
            {
                return this.m_otherInfo.IsNotNull() &&
                    this.m_otherInfo.DriveStartSource.IsNotNull() &&
                    this.m_otherInfo.DriveStartSource.Data.Value;
            }
        }

        /// <summary>
        /// Matches each changed item by reference against the two flag items and raises only the
        /// property bound to it; other items are ignored.
        /// </summary>
        private void Updater_Update(object sender, UpdaterEventArgs e)
        {
            foreach (var info in e.CurrentUpdates)
            {
                if (info.ChangingData == this.m_otherInfo.DriveSpeedReference)
                {
                    this.RaisePropertyChanged("IsSpeedRef");
                }
                else if (info.ChangingData == this.m_otherInfo.DriveStartSource)
                {
                    this.RaisePropertyChanged("IsStartSrc");
                }
            }
        }

        private void This_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                // Polls every 500 ms while shown and sets an infinite interval while hidden, so
                // the 500 ms polling applies only while the page is visible.
                this.m_updater.UpdateInterval = TimeSpan.FromMilliseconds(500.0);
            }
            else
            {
                this.m_updater.UpdateInterval = Timeout.InfiniteTimeSpan;
            }
        }

        private async void SetSpeedRef(object sender, RoutedEventArgs e)
        {
            // Writes true to the speed reference and shows a failed result in an error box;
            // nothing here re-reads the flag, so IsSpeedRef changes when the updater reports the
            // new value.
            var result = await this.m_otherInfo.DriveSpeedReference.WriteAsync(true).AsResult(true);

            if (result.IsSuccess() == false)
            {
                var writeError = new ErrorMessage(result);
                writeError.ShowMessageBox();
            }
        }

        private async void SetStartSource(object sender, RoutedEventArgs e)
        {
            // Same pattern as SetSpeedRef, for the start-source flag.
            var result = await this.m_otherInfo.DriveStartSource.WriteAsync(true).AsResult(true);

            if (result.IsSuccess() == false)
            {
                var writeError = new ErrorMessage(result);
                writeError.ShowMessageBox();
            }
        }

        /// <summary>
        /// Typed overload: takes a lambda such as () =&gt; this.IsSpeedRef and raises the change
        /// for "IsSpeedRef".
        /// </summary>
        public void RaisePropertyChanged<TProperty>(Expression<Func<TProperty>> property)
        {
            this.RaisePropertyChanged(GetPropertyName<TProperty>(property));
        }

        /// <summary>
        /// When called with no argument, CallerMemberName fills in the calling member's name.
        /// </summary>
        public void RaisePropertyChanged([CallerMemberName] string property = "")
        {
            this.OnPropertyChanged(this, new PropertyChangedEventArgs(property));
        }

        protected virtual void OnPropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // Copying the event to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static string GetPropertyName<TProperty>(Expression<Func<TProperty>> property)
        {
            // Both casts throw InvalidCastException unless the lambda's body is a plain member
            // access, such as a property or field read.
            var lambda = (LambdaExpression)property;
            var memberExpression = (MemberExpression)lambda.Body;
            return memberExpression.Member.Name;
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    /// <summary>
    /// One display row for a port's control parameters, each formatted as instance and offline
    /// name, so instance 2 named "Speed" becomes "2 - Speed".
    /// </summary>
    public class ControlParamInfo
    {
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.UInt16.ToString")]
        [SuppressMessage("Microsoft.Globalization", "CA1305:SpecifyIFormatProvider", MessageId = "System.Int32.ToString")]
        public ControlParamInfo(int port, PortControlParameters info)
        {
            // Port is the list index from CommandParameters, as text.
            this.Port = port.ToString();

            this.Command = info.Command.Instance + " - " + info.Command.Name.OfflineValue;
            this.Reference = info.Reference.Instance + " - " + info.Reference.Name.OfflineValue;
            this.Status = info.Status.Instance + " - " + info.Status.Name.OfflineValue;
            this.Feedback = info.Feedback.Instance + " - " + info.Feedback.Name.OfflineValue;
        }

        public string Command
        {
            get;
            private set;
        }

        public string Reference
        {
            get;
            private set;
        }

        public string Status
        {
            get;
            private set;
        }

        public string Feedback
        {
            get;
            private set;
        }

        public string Port
        {
            get;
            private set;
        }
    }
}
