/*
 * Presents one router port's addressing for display and editing. For EtherNet/IP that is the IPv4
 * gateway, address and subnet mask, and for DeviceNet or ControlNet it is a single-byte node
 * address, each as a configured and an actual value, along with the address source choice. Getters
 * read values already held by the router object, while setters start asynchronous writes and do
 * not await them. A MultiUpdater built at construction watches the config items and turns their
 * changes into property-changed notifications. StartUpdates and StopUpdates switch its interval
 * between 500 ms and infinite, and SetConfigFromActual copies actual values into config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Router;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.PresentationModels.Models;
using System.ComponentModel;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
   public class AddressPortModel : NotifyPropertyChanged, IAddressPortModel
   {
      #region Constructor
      public AddressPortModel(IStdDriveRouterClass routerObject)
      {
         m_routerClass = routerObject;

         // The legal address sources are read once here, so later changes are not seen.
         // IsManuallyConfigure, IsBOOTP and IsDHCP return null for any source missing from this
         // list.
         m_legalValues = m_routerClass.AddressSourceConfig.GetLegalValues();

         // The updater is created only for supported routers, so m_ipAddressUpdater stays null
         // otherwise, which is why StartUpdates and StopUpdates check for null.
         if (m_routerClass.IsSupported)
         {
            SetupUpdater();
            // Stopping right after setup leaves the updater idle until a caller invokes
            // StartUpdates.
            StopUpdates();
         }
      }
      #endregion

      #region Methods
      ///<summary>
      /// This function copies the Actual values to the config object.
      /// The GUI knows this has happened because the config properties
      /// call the RaisePropertyChanged method for the respective properties.
      ///</summary>
      ///<returns>The result of the operation</returns>
      public async Task<Result> SetConfigFromActual()
      {
         // The not-supported result is returned as is when the router is unsupported, and also
         // when the network is neither EtherNet/IP, DeviceNet nor ControlNet.
         var result = new Result(Properties.Resources.AddressPage_RouterNotSupportedHeader, Properties.Resources.AddressPage_RouterNotSupportedHeader,
                                 Properties.Resources.AddressPage_RouterNotSupportedText);

         if (!m_routerClass.IsSupported)
         {
            return result;
         }

         // The writes run in the order gateway, IP address, subnet mask and stop at the first
         // failure. For example, if the IP write fails, the gateway stays written and the mask is
         // untouched, and that failing result is returned.
         if (m_routerClass.Network == NetworkType.EthernetIP)
         {
            // The source is the cached actual value from the last read, not a fresh read from the
            // device.
            result = await DataExtensions.WriteAsync(m_routerClass.Ipv4.GatewayAddressConfig, m_routerClass.Ipv4.GatewayAddressActual.Data.Value);

            if (!result.IsSuccess())
            {
               return result;
            }

            // Each notification is raised only after its own write succeeds, so the displayed
            // config matches what was written.
            RaisePropertyChanged("GatewayAddress");

            result = await DataExtensions.WriteAsync(m_routerClass.Ipv4.IPAddressConfig, m_routerClass.Ipv4.IPAddressActual.Data.Value);

            if (!result.IsSuccess())
            {
               return result;
            }

            RaisePropertyChanged("ModuleIPAddress");

            result = await DataExtensions.WriteAsync(m_routerClass.Ipv4.SubnetMaskConfig, m_routerClass.Ipv4.SubnetMaskActual.Data.Value);

            if (result.IsSuccess())
            {
               RaisePropertyChanged("SubnetMask");
            }
         }
         else if ((m_routerClass.Network == NetworkType.DeviceNet) || (m_routerClass.Network == NetworkType.ControlNet))
         {
            // DeviceNet and ControlNet share one path: the actual node address is copied into
            // config, and NodeAddress is refreshed only on success.
            result = await DataExtensions.WriteAsync(m_routerClass.SingleByte.SingleByteAddressConfig, m_routerClass.SingleByte.SingleByteAddressActual.Data.Value);

            if (result.IsSuccess())
            {
               RaisePropertyChanged("NodeAddress");
            }
         }

         return result;
      }
      #endregion

      #region Fields
      private IStdDriveRouterClass m_routerClass;
      private MultiUpdater m_ipAddressUpdater;
      /// <summary>
      /// This backs CanWrite. It is only stored and announced, and SetConfigFromActual does not
      /// read it.
      /// </summary>
      private bool m_canWrite;
      /// <summary>
      /// This starts empty and is replaced in the constructor by the router's legal values.
      /// </summary>
      private ICollection<AddressSource> m_legalValues = new List<AddressSource>();
      private const int m_MinDeviceNetNodeAddress = 0;
      private const int m_MaxDeviceNetNodeAddress = 63;
      private const int m_MinControlNetNodeAddress = 1;
      private const int m_MaxControlNetNodeAddress = 99;
      #endregion

      #region IAddressPortModel interface
      /// <summary>
      /// Configured gateway address
      /// </summary>
      public IPv4Address GatewayAddress
      {
         get
         {
            // Non-Ethernet ports return address 0 without touching Ipv4.
            if (IsEtherNetCommModule)
            {
               return m_routerClass.Ipv4.GatewayAddressConfig.Data.Value;
            }
            else
            {
               return new IPv4Address(0);
            }
         }

         set
         {
            // The setter checks Ipv4 for null rather than the network type. The write is not
            // awaited, so its failure is not seen here, and the UI refreshes only when the updater
            // reports the change.
            if (m_routerClass.Ipv4.IsNotNull())
            {
               m_routerClass.Ipv4.GatewayAddressConfig.WriteAsync(value);
            }
         }
      }

      /// <summary>
      /// Actual gateway address
      /// </summary>
      public IPv4Address GatewayAddressActual
      {
         get
         {
            if (IsEtherNetCommModule)
            {
               return m_routerClass.Ipv4.GatewayAddressActual.Data.Value;
            }
            else
            {
               return new IPv4Address(0);
            }
         }
      }

      /// <summary>
      /// Returns whether there is a comm module on the selected port or not.
      /// </summary>
      public bool IsCommModule
      {
         get
         {
            return m_routerClass.IsSupported;
         }
      }

      /// <summary>
      /// Returns a boolean indicating whether the module is an ENet module.
      /// </summary>
      public bool IsEtherNetCommModule
      {
         get
         {
            return m_routerClass.Network == NetworkType.EthernetIP;
         }
      }

      /// <summary>
      /// Determines whether the device (or a gateway to the device) is plugged in and powered, i.e. whether the port is connected and online.
      /// </summary>
      public bool IsConnectedCommModule
      {
         get
         {
            // When ConnectedModule is null, the null-conditional yields null, which never equals
            // PortNum, so the result is false.
            bool connectedModule = m_routerClass.Node.ConnectedModule?.PortNumber == PortNum;
            return connectedModule;
         }
      }

      /// <summary>
      /// Returns the online status of the module.
      /// The module may be connected but may not be online depending on
      /// its configuration. This value is true when successfully connected
      /// to or through the device and false otherwise.
      /// </summary>
      public bool IsOnline
      {
         get
         {
            // This is true whenever the node's connection does not report offline, whichever port
            // the connection goes through.
            return !m_routerClass.Node.Connection.IsOffline();
         }
      }

      /// <summary>
      /// Configured IP address
      /// </summary>
      public IPv4Address ModuleIPAddress
      {
         get
         {
            if (IsEtherNetCommModule)
            {
               return m_routerClass.Ipv4.IPAddressConfig.Data.Value;
            }
            else
            {
               return new IPv4Address(0);
            }
         }

         set
         {
            if (m_routerClass.Ipv4.IsNotNull())
            {
               m_routerClass.Ipv4.IPAddressConfig.WriteAsync(value);
            }
         }
      }

      /// <summary>
      /// Actual IP address
      /// </summary>
      public IPv4Address ModuleIPAddressActual
      {
         get
         {
            if (IsEtherNetCommModule)
            {
               return m_routerClass.Ipv4.IPAddressActual.Data.Value;
            }
            else
            {
               return new IPv4Address(0);
            }
         }
      }

      /// <summary>
      /// Configured single byte address
      /// </summary>
      public int NodeAddress
      {

         get
         {
            // This returns 0 on EtherNet/IP or when the router has no single-byte data, so 0 is
            // also a legal DeviceNet address shown in those cases.
            if (!IsEtherNetCommModule && m_routerClass.SingleByte.IsNotNull())
            {
               return m_routerClass.SingleByte.SingleByteAddressConfig.Data.Value;
            }
            else
            {
               return 0;
            }
         }

         set
         {
            if (m_routerClass.SingleByte.IsNotNull())
            {
               // Convert.ToByte throws OverflowException for values outside 0 to 255. For example,
               // 300 throws before any write starts.
               m_routerClass.SingleByte.SingleByteAddressConfig.WriteAsync(Convert.ToByte(value));
            }
         }
      }

      /// <summary>
      /// Actual single byte address
      /// </summary>
      public int NodeAddressActual
      {
         get
         {
            if (!IsEtherNetCommModule && m_routerClass.SingleByte.IsNotNull())
            {
               return m_routerClass.SingleByte.SingleByteAddressActual.Data.Value;
            }
            else
            {
               return 0;
            }
         }
      }

      /// <summary>
      /// Port Description/Extension
      /// </summary>
      public string PortDescription
      {
         get
         {
            return m_routerClass.DeviceInfo.FamilyText;
         }
      }

      /// <summary>
      /// Port Number
      /// </summary>
      public int PortNum
      {
         get
         {
            return m_routerClass.PortNumber;
         }
      }

      /// <summary>
      /// Configured subnet mask
      /// </summary>
      public IPv4Address SubnetMask
      {
         get
         {
            if (IsEtherNetCommModule)
            {
               return m_routerClass.Ipv4.SubnetMaskConfig.Data.Value;
            }
            else
            {
               return new IPv4Address(0);
            }
         }

         set
         {
            if (m_routerClass.Ipv4.IsNotNull())
            {
               m_routerClass.Ipv4.SubnetMaskConfig.WriteAsync(value);
            }
         }
      }

      /// <summary>
      /// Actual subnet mask
      /// </summary>
      public IPv4Address SubnetMaskActual
      {
         get
         {
            if (IsEtherNetCommModule)
            {
               return m_routerClass.Ipv4.SubnetMaskActual.Data.Value;
            }
            else
            {
               return new IPv4Address(0);
            }
         }
      }

      /// <summary>
      /// If True, the device's IP address is configured manually.
      /// </summary>
      public bool? IsManuallyConfigure
      {
         get
         {
            // Null means manual parameters are not a legal source for this device, whatever the
            // current config holds.
            if (m_legalValues.Contains(AddressSource.Parameters))
            {
               return m_routerClass.AddressSourceConfig.Data.Value == AddressSource.Parameters;
            }

            return null;
         }

         set
         {
            // A null assignment throws, because .Value requires a value. Setting false writes only
            // while IsSwitches is true, restoring the config default; otherwise clearing the
            // option changes nothing.
            if (value.Value)
            {
               DataExtensions.TryWrite(m_routerClass.AddressSourceConfig, AddressSource.Parameters, false);
            }
            else if (IsSwitches)
            {
               DataExtensions.TryWrite(m_routerClass.AddressSourceConfig, m_routerClass.AddressSourceConfig.Default.Value, false);
            }
         }
      }

      /// <summary>
      /// If True, the device's IP address is obtained via BOOTP.
      /// </summary>
      public bool? IsBOOTP
      {
         get
         {
            if (m_legalValues.Contains(AddressSource.BootP))
            {
               return m_routerClass.AddressSourceConfig.Data.Value == AddressSource.BootP;
            }

            return null;
         }

         set
         {
            // This follows the same rule as IsManuallyConfigure: true selects BootP, and false
            // falls back to the default only when the switches are active.
            if (value.Value)
            {
               DataExtensions.TryWrite(m_routerClass.AddressSourceConfig, AddressSource.BootP, false);
            }
            else if (IsSwitches)
            {
               DataExtensions.TryWrite(m_routerClass.AddressSourceConfig, m_routerClass.AddressSourceConfig.Default.Value, false);
            }
         }
      }

      /// <summary>
      /// If True, the device's IP address is obtained via DHCP.
      /// </summary>
      public bool? IsDHCP
      {
         get
         {
            if (m_legalValues.Contains(AddressSource.DHCP))
            {
               return m_routerClass.AddressSourceConfig.Data.Value == AddressSource.DHCP;
            }

            return null;
         }
         set
         {
            // True selects DHCP, and false reverts to the default source only under IsSwitches.
            if (value.Value)
            {
               DataExtensions.TryWrite(m_routerClass.AddressSourceConfig, AddressSource.DHCP, false);
            }
            else if (IsSwitches)
            {
               DataExtensions.TryWrite(m_routerClass.AddressSourceConfig, m_routerClass.AddressSourceConfig.Default.Value, false);
            }
         }
      }

      /// <summary>
      /// If True, the device's IP address is obtained via miniature switches.
      /// </summary>
      public bool IsSwitches
      {
         get
         {
            // This uses the actual source, not the config. All three conditions must hold, so an
            // offline device always reports false even when the last actual value was Switches.
            return ((m_routerClass.AddressSourceActual.GetLegalValues().Contains(AddressSource.Switches)) && IsOnline && (m_routerClass.AddressSourceActual.Data.Value == AddressSource.Switches));
         }
      }

      /// <summary>
      /// The actual IP addressing source (BOOTP, DHCP, Config or miniature switches).
      /// </summary>
      public IPNodeAddressSource AddressSourceActual
      {
         get
         {
            // Parameters maps to Manual, and DHCP and Switches map to themselves. Any other value,
            // including an unrecognised one, falls through to BootP.
            if (m_routerClass.AddressSourceActual.Data.Value == AddressSource.Parameters)
            {
               return IPNodeAddressSource.Manual;
            }

            if (m_routerClass.AddressSourceActual.Data.Value == AddressSource.DHCP)
            {
               return IPNodeAddressSource.DHCP;
            }

            if (m_routerClass.AddressSourceActual.Data.Value == AddressSource.Switches)
            {
               return IPNodeAddressSource.Switches;
            }

            return IPNodeAddressSource.BootP;
         }
      }

      /// <summary>
      /// These contain the list of all available indicies based on the comm module type.
      /// </summary>
      public IEnumerable<int> AvailableIndices
      {
         get
         {
            // Enumerable.Range takes a start and a count, not an end. For DeviceNet with min 0 and
            // max 63, the count of 64 yields 0 through 63. For ControlNet with min 1 and max 99,
            // the count of 99 yields 1 through 99.
            switch (m_routerClass.Network)
            {
               case NetworkType.DeviceNet:
                  return Enumerable.Range(m_routerClass.SingleByte.MinNodeAddress, m_routerClass.SingleByte.MaxNodeAddress + 1);
               case NetworkType.ControlNet:
                  return Enumerable.Range(m_routerClass.SingleByte.MinNodeAddress, m_routerClass.SingleByte.MaxNodeAddress);
               default:
                  // EtherNet/IP and any other network have no node indices, so the list is empty.
                  return new List<int>();
            }
         }
      }

      /// <summary>
      /// This determines whether the copy warning is displayed or not.
      /// </summary>
      public bool ShowCopyAddressWarning
      {
         // This is a plain auto-property with no change notification, so bound views do not see
         // updates made from code.
         get;
         set;
      }

      /// <summary>
      /// This determines whether the Module IP Address is enabled or not.
      /// </summary>
      public bool IsModuleIPEnabled
      {
         get;
         set;
      }

      /// <summary>
      /// This determines whether the SetConfigFromActual() is permitted to run.
      /// </summary>
      public bool CanWrite
      {
         get
         {
            return m_canWrite;
         }
         set
         {
            // The notification fires on every assignment, even when the value is unchanged.
            m_canWrite = value;
            RaisePropertyChanged("CanWrite");
         }
      }
      #endregion

      #region Multi-Updater
      public void StartUpdates()
      {
         // Only the interval is changed; the item list and the subscription stay as SetupUpdater
         // left them.
         if (m_ipAddressUpdater != null)
            m_ipAddressUpdater.UpdateInterval = TimeSpan.FromMilliseconds(500);
      }

      public void StopUpdates()
      {
         if (m_ipAddressUpdater != null)
            m_ipAddressUpdater.UpdateInterval = System.Threading.Timeout.InfiniteTimeSpan;
      }

      private void SetupUpdater()
      {
         // Only config items are registered. Actual values are not polled; they are read once in
         // the background below.
         m_ipAddressUpdater = new MultiUpdater(m_routerClass.Node);

         if (m_routerClass.IsSupported)
         {
            if (m_routerClass.Network == NetworkType.EthernetIP)
            {
               m_ipAddressUpdater.Items.Add(m_routerClass.Ipv4.GatewayAddressConfig);
               m_ipAddressUpdater.Items.Add(m_routerClass.Ipv4.IPAddressConfig);
               m_ipAddressUpdater.Items.Add(m_routerClass.Ipv4.SubnetMaskConfig);
               m_ipAddressUpdater.Items.Add(m_routerClass.AddressSourceConfig);
            }
            else if ((m_routerClass.Network == NetworkType.DeviceNet) || (m_routerClass.Network == NetworkType.ControlNet))
            {
               m_ipAddressUpdater.Items.Add(m_routerClass.SingleByte.SingleByteAddressConfig);
            }
         }

         // Subscribing after the items are added means that every change reported by the updater
         // concerns an item registered above.
         m_ipAddressUpdater.Update += IPAddressUpdater_Update;

         // The task is handed to LongTask.ObserveException rather than awaited, so the constructor
         // returns before these reads finish, and the actual getters return cached data until
         // then.
         LongTask.ObserveException(Task.Run(() =>
         {
            if (m_routerClass.Ipv4.IsNotNull())
            {
               m_routerClass.Ipv4.GatewayAddressActual.SynchronousRead();
               m_routerClass.Ipv4.IPAddressActual.SynchronousRead();
               m_routerClass.Ipv4.SubnetMaskActual.SynchronousRead();
            }

            if (m_routerClass.SingleByte.IsNotNull())
            {
               m_routerClass.SingleByte.SingleByteAddressActual.SynchronousRead();
            }

            m_routerClass.AddressSourceActual.SynchronousRead();

            // The notifications are raised on the worker thread after all the reads, including for
            // properties whose data this network does not have.
            RaisePropertyChanged("GatewayAddressActual");
            RaisePropertyChanged("ModuleIPAddressActual");
            RaisePropertyChanged("SubnetMaskActual");
            RaisePropertyChanged("NodeAddressActual");
            RaisePropertyChanged("IsSwitches");
         }));
      }

      private void IPAddressUpdater_Update(object sender, UpdaterEventArgs e)
      {
         if (m_routerClass.IsSupported)
         {
            // Each changed item is matched with RefEquals against the registered config objects,
            // so only the matching property is announced.
            foreach (var updateInfo in e.CurrentUpdates)
            {
               if (m_routerClass.Network == NetworkType.EthernetIP)
               {
                  if (updateInfo.ChangingData.RefEquals(m_routerClass.Ipv4.GatewayAddressConfig))
                  {
                     RaisePropertyChanged("GatewayAddress");
                  }
                  else if (updateInfo.ChangingData.RefEquals(m_routerClass.Ipv4.IPAddressConfig))
                  {
                     RaisePropertyChanged("ModuleIPAddress");
                  }
                  else if (updateInfo.ChangingData.RefEquals(m_routerClass.Ipv4.SubnetMaskConfig))
                  {
                     RaisePropertyChanged("SubnetMask");
                  }
                  else if (updateInfo.ChangingData.RefEquals(m_routerClass.AddressSourceConfig))
                  {
                     // All the source flags derive from the address source, so a change to it
                     // refreshes all four.
                     RaisePropertyChanged("IsManuallyConfigure");
                     RaisePropertyChanged("IsBOOTP");
                     RaisePropertyChanged("IsDHCP");
                     RaisePropertyChanged("IsSwitches");
                  }
               }
               else if ((m_routerClass.Network == NetworkType.DeviceNet) || (m_routerClass.Network == NetworkType.ControlNet))
               {
                  if (updateInfo.ChangingData.RefEquals(m_routerClass.SingleByte.SingleByteAddressConfig))
                  {
                     RaisePropertyChanged("NodeAddress");
                  }
               }
            }
         }
      }
      #endregion
   }
}
