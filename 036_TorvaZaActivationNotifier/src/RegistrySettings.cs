using System;
using Microsoft.Win32;

namespace TorvaZa.ActivationNotifier
   {
   /// <summary>
   /// This class provides the methods to retrieve Registry settings for all the different machine and user key values
   /// used by the Automatic Renewal Service processes. All key values are stored with the FactoryTalk Activation base key
   /// namespace of SOFTWARE\Fenlevio Software\FactoryTalk Activation>. Only one configuration setting, located under
   /// HKLM > SOFTWARE\Fenlevio Software\FactoryTalk Activation\AutoRenew\AutoRenewalsEnabled, is used by the FTA Services activation.  All other
   /// autorenew related settings registry keys and/or values (described within the ActivationAutoRenewUtil.ReadRenewConfigValues code), if they exist,
   /// are persisted elsewhere by the Activation Notifier once global autorenew setting is enabled and downloaded by the
   /// FTA Services activation.
   /// </summary>
   internal class RegistrySettings : IRegistrySettings
      {
      #region IRegistrySettings Members

      public string FTAKey
         {
         get { return @"SOFTWARE\Fenlevio Software\FactoryTalk Activation"; }
         }

      /// <summary>
      /// Any failure to open or read the key falls back to defaultValue, so callers cannot tell a
      /// missing value from an access error.
      /// </summary>
      object PrimitiveGetRegValue(RegistryKey hive, string hklmSubKey, string valueName, object defaultValue)
         {
         object regData = defaultValue;

         try
            {
            // A null result means the key is absent, which leaves the default in place.
            using (RegistryKey rKey = hive.OpenSubKey(hklmSubKey, RegistryKeyPermissionCheck.ReadSubTree))
               {
               if (rKey != null)
                  {
                  regData = rKey.GetValue(valueName, defaultValue);
                  }
               }
            }
         catch { }

         return regData;
         }


      /// <summary>
      /// Base class method to get the int registry key value from HKLM. It uses the PrimitiveGetRegValue method to do the actual work.
      /// </summary>
      /// <param name="hklmSubKey">String representing the HKLM subkey of interest to be opened.</param>
      /// <param name="valueName">String representing the valuename to query/return the registry value for.</param>
      /// <param name="defaultValue">The int value to use when return value is null.</param>
      /// <returns>The int value within the named key.</returns>
      public int GetHKLMValue(string hklmSubKey, string valueName, int defaultValue)
         {
         int registrySettingValue = defaultValue;

         try
            {
            object regValue = PrimitiveGetRegValue(Registry.LocalMachine, hklmSubKey, valueName, defaultValue);
            // Only a REG_DWORD unboxes to int; a string or REG_QWORD value raises
            // InvalidCastException and the default is kept.
            registrySettingValue = (int)regValue;
            }
         catch (InvalidCastException)
            {
            //do nothing; if invalid cast then keep default value
            }

         return registrySettingValue;
         }


      /// <summary>
      /// Base class method to get the string registry key value from HKLM. It uses the PrimitiveGetRegValue method to do the actual work.
      /// </summary>
      /// <param name="hklmSubKey">String representing the HKLM subkey of interest to be opened.</param>
      /// <param name="valueName">String representing the valuename to query/return the registry value for.</param>
      /// <param name="defaultValue">The string value to use when return value is null.</param>
      /// <returns>The string value within the named key.</returns>
      public string GetHKLMValue(string hklmSubKey, string valueName, string defaultValue)
         {
         string registrySettingValue = defaultValue;

         // The as cast turns a non-string value, such as a DWORD, into null so the default is used
         // instead.
         string regValue = PrimitiveGetRegValue(Registry.LocalMachine, hklmSubKey, valueName, defaultValue) as string;
         if (regValue != null)
            {
            registrySettingValue = regValue;
            }

         return registrySettingValue;
         }

      /// <summary>
      /// Base class method to get the int registry key value from HKCU. It uses the PrimitiveGetRegValue method to do the actual work.
      /// </summary>
      /// <param name="hkcuSubKey">String representing the HKCU subkey of interest to be opened.</param>
      /// <param name="valueName">String representing the valuename to query/return the registry value for.</param>
      /// <param name="defaultValue">The int value to use when return value is null.</param>
      /// <returns>The int value within the named key.</returns>
      public int GetHKCUValue(string hkcuSubKey, string valueName, int defaultValue)
         {
         int registrySettingValue = defaultValue;

         try
            {
            // Same int rules as the HKLM overload, read from the current user's hive.
            object regValue = PrimitiveGetRegValue(Registry.CurrentUser, hkcuSubKey, valueName, defaultValue);
            registrySettingValue = (int)regValue;
            }
         catch (InvalidCastException)
            {
            //do nothing; if invalid cast then keep default value
            }

         return registrySettingValue;
         }
      #endregion
      }
   }
