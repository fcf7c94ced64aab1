using System;
using System.Collections.Generic;
using System.Management;

namespace TorvaZa.ActivationNotifier
{
   /// <summary>
   /// Monitors the Activation auto-renew and related registry values for changes. A change will
   /// trigger the general Callback method, passing it the name of the registry value that changed.
   /// </summary>
   internal class MonitorRenewRegistryValues
      {
      /// <summary>
      /// Each name gets its own WMI watcher; adding a value here is enough to have changes to it
      /// reach the callback.
      /// </summary>
      private string[] registryValuesToMonitor = { "AutoRenewalsEnabled", "CheckRenewalMinutesInit", "CheckRenewalMinutes", "CheckRenewalMinutesTest" };

      public Action<string> Callback { get; private set; }

      private List<MonitoredRegistryValue> monitoredRegistryValues;

      /// <summary>
      /// Watchers are only described here; no WMI query runs until Start.
      /// </summary>
      public MonitorRenewRegistryValues(Action<string> callback)
         {
         this.Callback = callback;
         this.monitoredRegistryValues = new List<MonitoredRegistryValue>();

         MonitoredRegistryValue monitoredRegistryValue;
         foreach (string registryValue in registryValuesToMonitor)
            {
            monitoredRegistryValue = new MonitoredRegistryValue(registryValue, this.Callback);
            monitoredRegistryValues.Add(monitoredRegistryValue);
            }
         }

      public void Start()
         {
         foreach (MonitoredRegistryValue monitoredRegistryValue in this.monitoredRegistryValues)
            {
            // A watcher that fails to start throws out of this loop, leaving the earlier values
            // watched and the later ones not.
            monitoredRegistryValue.Start();
            }
         }

      public void Stop()
         {
         foreach (MonitoredRegistryValue monitoredRegistryValue in this.monitoredRegistryValues)
            {
            monitoredRegistryValue.Stop();
            }
         }
      }

   internal class MonitoredRegistryValue
      {
      public string RegistryValueName { get; private set; }

      public ManagementEventWatcher Watcher { get; private set; }

      public Action<string> Callback { get; private set; }

      public EventArrivedEventHandler Handler { get; private set; }

      public MonitoredRegistryValue(string registryValueName, Action<string> callback)
         {
         this.RegistryValueName = registryValueName;
         this.Callback = callback;
         this.Handler = new EventArrivedEventHandler(HandleEvent);
         }

      /// <summary>
      /// Each call creates a new watcher and drops the old reference without stopping it, so
      /// calling Start twice leaves two watchers on the same value.
      /// </summary>
      public void Start()
         {
         // Build up a WQL syntax query to find changes to the value
         string query = string.Format("SELECT * FROM RegistryValueChangeEvent " +
            "WHERE Hive='HKEY_LOCAL_MACHINE'" +
            " AND KeyPath='{0}'" +
            " AND ValueName = '{1}'",
            @"SOFTWARE\\Fenlevio Software\\FactoryTalk Activation",  //WQL needs the backslashes doubled
            this.RegistryValueName);
         WqlEventQuery eventQuery = new WqlEventQuery(query);

         //Create a watcher and listen for the event
         this.Watcher = new ManagementEventWatcher(eventQuery);
         this.Watcher.EventArrived += Handler;

         // Start watching for events
         this.Watcher.Start();
         }

      /// <summary>
      /// Throws a NullReferenceException if Start was never called, because Watcher is only
      /// assigned there.
      /// </summary>
      public void Stop()
         {
         // Stop watching for events
         this.Watcher.Stop();
         }

      /// <summary>
      /// Runs on a WMI thread, not the UI thread, so the callback must marshal before touching UI
      /// objects.
      /// </summary>
      private void HandleEvent(object sender, EventArrivedEventArgs e)
         {
         // Trigger the callback with the registry value name
         this.Callback.Invoke(this.RegistryValueName);
         }
      }
   }
