/*
 * Reads and resets the IDE's source-control provider choice through Visual Studio's registry
 * roots. SetCurrentSourceControlToNone writes an empty GUID as the current provider in the user
 * settings root. IsSourceControlProviderInstalled checks for registered providers in the
 * configuration root. Both log a SecurityException as a warning instead of throwing.
 */
using System;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace ZalveLia.Acf.Core.Shell
{
   public class SourceControlOptions
    {
       public static void SetCurrentSourceControlToNone()
       {
           CurrentSourceControl = Guid.Empty;
       }

        private static Guid CurrentSourceControl
        {
            set
            {
                try
                {
                    using (RegistryKey registryRoot = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_UserSettings))
                    {
                        if (registryRoot != null)
                        {
                            using (RegistryKey key2 = registryRoot.OpenSubKey("CurrentSourceControlProvider", true))
                            {
                                if (key2 != null)
                                {
                                    // GetValue returns null if the default value is absent, and
                                    // Convert.ToString then yields an empty string.
                                    string strA = Convert.ToString(key2.GetValue(string.Empty));
                                    // The key is opened writable, and the value is written only
                                    // when the stored default text differs from Guid.Empty's text.
                                    // A missing default value, read as an empty string, is
                                    // therefore overwritten, while an already cleared provider is
                                    // left alone.
                                    if (strA != Guid.Empty.ToString())
                                    {
                                        key2.SetValue(string.Empty, value.ToString());
                                    }

                                }
                            }
                        }
                    }
                }
                catch (System.Security.SecurityException se)
                {
                    AcfVsxPackage.logger.Warn("CurrentSourceControl cannot be changed.",se);
                }

            }
        }

       public static bool IsSourceControlProviderInstalled
       {
           get
           {
               // Starts as true, so a missing registry root, a missing SourceControlProviders key
               // or a SecurityException all report a provider as installed. Only an existing key
               // with no subkeys gives false.
               bool flag = true;
               try
               {
                   using (RegistryKey registryRoot = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
                   {
                       if (registryRoot != null)
                       {
                           using (RegistryKey key2 = registryRoot.OpenSubKey("SourceControlProviders"))
                           {
                               if (key2 != null)
                               {
                                   flag = key2.SubKeyCount > 0;
                               }
                           }
                       }
                   }
               }
               catch (System.Security.SecurityException se)
               {
                   AcfVsxPackage.logger.Warn("IsSourceControlProviderInstalled cannot be accessed.", se);
               }
               return flag;
           }
       }
    }
}
