/*
 * Handles the COM launch of the auditor. It parses the host's port settings into AdcInfo, opens a
 * cached clone of the offline device access and, when given, an online one, then shows
 * AdcSettingsForm modally over the host window. On OK, it writes the settings string back in the
 * same format and copies the offline data into an instance bound to the offline schema ids. In
 * every other case dialogResult stays Cancel, including when an exception is swallowed. Both
 * device accesses are disposed in the finally block.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using PelreVo;
using ZenmeTro;

namespace AdcAuditorWizard
{
    /// <summary>
    /// Implements the ICOMAdcAuditLauncher interface so this COM object can be launched.
    /// </summary>
    [Guid("7B48CEA9-774C-4CBD-A16D-73A5CA51E2ED")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("AdcAuditorWizard.ICOMAdcAuditLauncher")]
    [ComVisible(true)]
    public class CoCOMAdcAuditLauncher : ICOMAdcAuditLauncher
    {

        #region ICOMAdcAuditLauncher methods

        /// <summary>
        /// adcSettings has the form "port,enabled,failOnError,password;" repeated, for example
        /// "0,1,0,1234;3,1,1,0;". It is both input and output.
        /// </summary>
        public void ShowAuditor(int parentWindow, int offlineSchema, int offlineDisplaySchema, int onlineSchema, ref string adcSettings, int connectedPort, int isHardRun, out int dialogResult)
        {
            // Preset to Cancel, so any exception or non-OK result reports Cancel to the caller.
            dialogResult = (int)DialogResult.Cancel;

            AdcInfo adcInfo = new AdcInfo();
            adcInfo.OfflineConnectedPort = connectedPort;
            adcInfo.IsHardRun = isHardRun != 0;
            try
            {
                // RemoveEmptyEntries drops the trailing ';' and any empty segments.
                string[] arrAdcSettings = adcSettings.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string strPortSetting in arrAdcSettings)
                {
                    string[] portInfo = strPortSetting.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    // A port above 255, a non-numeric field, fewer than four fields or a duplicate
                    // port throws here or at Add. The catch then leaves dialogResult as Cancel and
                    // adcSettings unchanged.
                    byte port = byte.Parse(portInfo[0]);
                    int adcEnabled = int.Parse(portInfo[1]);
                    int failOnError = int.Parse(portInfo[2]);
                    int safetyPassword = int.Parse(portInfo[3]);
                    // Enabled maps to bit 1 and fail-on-error to bit 2, so "5,1,1,0" gives port 5
                    // a Usage of 3.
                    adcInfo.PortInfo.Add(port, new AdcPortInfo(port) { Usage = (AdcUsageSetting)((adcEnabled == 0 ? 0 : 1) | (failOnError == 0 ? 0 : 2)), SafetyPassword = safetyPassword, ExistsOffline = true });
		            }

                //Create new instances of the DeviceAccessDT using the passed in connection instance guid's
                using (DeviceAccessDT offlineDA = new DeviceAccessDT(offlineSchema, offlineDisplaySchema, eClientApp.ADCAuditWizard))
                {
                    // The wizard works on the clone; the schema-bound instance is disposed as soon
                    // as this block ends.
                    adcInfo.OfflineDA = offlineDA.CreateCacheClone() as DeviceAccessDT;
                }
                // With onlineSchema at zero or below, OnlineDA stays null, and the finally block
                // checks for that.
                if (onlineSchema > 0)
                {
                    adcInfo.OnlineDA = new DeviceAccessDT(onlineSchema, onlineSchema, eClientApp.ADCAuditWizard);
                }
                
                //Show the settings form using the specified parent window. 


                IWin32Window window = new WindowWrapper((long)parentWindow);
                // WindowWrapper turns the host's integer handle into the IWin32Window owner for
                // the dialog.
                using (AdcSettingsForm currentForm = new AdcSettingsForm(window, adcInfo))
                {
                    DialogResult currentResult = currentForm.ShowDialog(window);
                    if (currentResult == DialogResult.OK)
                    {
                        dialogResult = (int)currentResult;
                        StringBuilder settings = new StringBuilder();
                        // PortInfo is a SortedList, so entries come out in ascending port order.
                        // Only ports marked ExistsOffline are written back.
                        foreach (var entry in adcInfo.PortInfo)
                        {
                            if (entry.Value.ExistsOffline)
                            {
                                // This reverses the parse: a Usage of 3 with password 0 on port 5
                                // becomes "5,1,1,0;".
                                settings.AppendFormat("{0},{1},{2},{3};", entry.Key, (int)(entry.Value.Usage & AdcUsageSetting.A_AdcEnabled) == 0 ? 0 : 1, (int)(entry.Value.Usage & AdcUsageSetting.B_AdcFailOnError) == 0 ? 0 : 1, entry.Value.SafetyPassword);
                            }
                        }
                        adcSettings = settings.ToString();
                        // A fresh instance on the same offline schema ids receives the wizard's
                        // offline data and is then disposed.
                        using (DeviceAccessDT offlineCopy = new DeviceAccessDT(offlineSchema, offlineDisplaySchema, eClientApp.ADCAuditWizard))
                        {
                            offlineCopy.CopyDataFrom(adcInfo.OfflineDA);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                // Runs on success, cancel and exception alike.
                if (adcInfo.OfflineDA != null)
                {
                    adcInfo.OfflineDA.Dispose();
                }
                if (adcInfo.OnlineDA != null)
                {
                    adcInfo.OnlineDA.Dispose();
                }
            }
        }
        #endregion
    }
}
