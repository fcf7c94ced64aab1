/*
 * Gives other packages access to the alarm tool window through a service. Callers can show the
 * window and point the shell's selection at the alarm node, hide the window, or turn the window's
 * current alarm settings into report rows. Every operation asks the owning package for tool window
 * instance 0, so all callers share one window. Opening the window and reading report data both
 * create it if it is missing. Closing only acts on a window that already exists. The report data
 * is read from the view model of the AlarmControl hosted in that window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using JALROTIX.PVcReportViewerLibrary;

using PVcPrjOrgPkgInterface = JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;


namespace JALROTIX.PVcAlarmPackage
{
    /// <summary>
    /// The package creates one instance and registers it under the SAlarmService key, so every
    /// caller of the service reaches this same object.
    /// </summary>
    public class AlarmService : IAlarmService, SAlarmService
    {
        #region data

        // Backing store for the Parent
        private readonly PVcAlarmPackagePackage m_Package;

        #endregion

        #region methods

        public AlarmService (PVcAlarmPackagePackage package)
        {
            // Every window lookup below goes through this package's FindToolWindow.
            m_Package = package;
        }

        void IAlarmService.OpenAlarmEditor ()
        {
            // The create flag is true, so the first call builds the pane. The as-cast yields null
            // if the pane found is not an AlarmToolWindow, and that case is reported the same way
            // as a failure to create.
            var twPane = m_Package.FindToolWindow (typeof (AlarmToolWindow), 0, true) as AlarmToolWindow;
            if (twPane == null || twPane.Frame == null)
            {
                throw new NotSupportedException (Resources.CanNotCreateWindow);
            }

            var windowFrame = (IVsWindowFrame) twPane.Frame;
            // ThrowOnFailure turns a failing HRESULT from Show into an exception, so node tracking
            // below is skipped when the window cannot be shown.
            ErrorHandler.ThrowOnFailure (windowFrame.Show ());

            //, retrieve node and track it
            PVcPrjOrgPkgInterface.IPVcPrjOrgService PVcPrjOrgService = Microsoft.VisualStudio.Shell.Package.GetGlobalService (typeof (PVcPrjOrgPkgInterface.SPVcPrjOrgService)) as PVcPrjOrgPkgInterface.IPVcPrjOrgService;
            // Without the project organizer service the window still opens, but the shell
            // selection is left unchanged.
            if (PVcPrjOrgService != null)
            {
                IVsHierarchy hierarchy;
                uint uiID;
                // Asks the organizer for the hierarchy and item id of the alarm node.
                // TrackNodeSelection ignores a null hierarchy.
                PVcPrjOrgService.GetNodeHierarchy (PVcPrjOrgPkgInterface.PVcNodeHierarchy.PVcAlarmNodeHierarchy, out hierarchy, out uiID);
                twPane.TrackNodeSelection (hierarchy, uiID);
            }
        }

        void IAlarmService.CloseAlarmEditor ()
        {
            // The create flag is false here, so closing never builds a window just to hide it. A
            // null pane means there is nothing to hide.
            ToolWindowPane twPane = m_Package.FindToolWindow (typeof (AlarmToolWindow), 0, false);
            if (twPane != null)
            {
                var windowFrame = (IVsWindowFrame) twPane.Frame;
                ErrorHandler.ThrowOnFailure (windowFrame.Hide ());
            }
        }

        /// <summary>
        /// Both out lists are assigned before any lookup. If the pane's Window is not an
        /// AlarmControl, both come back empty rather than null.
        /// </summary>
        void IAlarmService.GetAlarmReportData(out List<AlarmGlobalData> globalData, out List<AlarmReportData> alarms)
        {
            alarms = new List<AlarmReportData>();
            globalData = new List<AlarmGlobalData>();

            ToolWindowPane twPane = m_Package.FindToolWindow(typeof(AlarmToolWindow), 0, true);
            if (twPane == null || twPane.Frame == null)
            {
                throw new NotSupportedException(Resources.CanNotCreateWindow);
            }

            var alarmControl = twPane.Window as AlarmControl;
            if (alarmControl != null)
            {
                // Two fixed global rows are added in order. The history-clear flag becomes the
                // localized True or False text, and the history size is written with ToString.
                var data1 = new AlarmGlobalData()
                {
                    Caption = PVcAlarmPkgStrRes.ClearAlarmHistory,
                    Value = alarmControl.AlarmsVM.GlobalAlarmSetting.HistoryPowerCycle ? PVcAlarmPkgStrRes.True : PVcAlarmPkgStrRes.False
                };
                globalData.Add(data1);

                data1 = new AlarmGlobalData()
                {
                    Caption = PVcAlarmPkgStrRes.AlarmHistorySize,
                    Value = alarmControl.AlarmsVM.GlobalAlarmSetting.HistorySize.ToString()
                };
                globalData.Add(data1);

                // The converters are created once and reused for every alarm row.
                var TriggerDataTypeConverter = new TriggerDataTypeEnumConverter();
                var DeadBandTypeConverter = new DeadBandTypeEnumConverter();
                var EdgeDetectEnumConverter = new EdgeDetectEnumConverter();
                var ColorConverter = new ColorConverter();


                // ToList takes a snapshot, so the loop walks a copy of the spec collection rather
                // than the live one.
                foreach (var a in alarmControl.AlarmsVM.AlarmConfigSpecs.ToList())
                {
                    // Enum and color values go through the converters to become display strings.
                    // Three names change on the way: PrintReq becomes Print, EmailReq becomes
                    // SendEmail, and EmailTitle becomes EmailSubject.
                    var alarmData = new AlarmReportData()
                    {
                        AckRequired = a.AckRequired,
                        AlarmMessage = a.AlarmMessage,
                        BackColor = (string) ColorConverter.ConvertTo(a.BackColor, typeof(string)),
                        DeadBandLevel = a.DeadBandLevel,
                        DeadBandType = (string) DeadBandTypeConverter.ConvertTo(a.DeadBandType, typeof(string)),
                        DispReq = a.DispReq,
                        EdgeDetect = (string) EdgeDetectEnumConverter.ConvertTo(a.EdgeDetect, typeof(string)),
                        ForeColor = (string) ColorConverter.ConvertTo(a.ForeColor, typeof(string)),
                        Log = a.Log,
                        TriggDataType = (string) TriggerDataTypeConverter.ConvertTo(a.TriggDataType, typeof(string)),
                        TriggerAddress = a.TriggerAddress,
                        TriggerValue = a.TriggerValue,
                        Print = a.PrintReq,
                        SendEmail = a.EmailReq,
                        EmailSubject = a.EmailTitle
                    };
                    alarms.Add(alarmData);
                }
            }
        }

        #endregion
    }
}
