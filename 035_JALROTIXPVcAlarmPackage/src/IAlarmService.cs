/*
 * Declares a COM-visible contract for opening and closing the alarm editor and retrieving global
 * and per-alarm report data.
 */
using JALROTIX.PVcReportViewerLibrary;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace JALROTIX.PVcAlarmPackage
{
    [Guid("69EB49CC-7BE8-445f-BBDD-E9BA67D576DE")]
    public interface IAlarmService
    {
        void OpenAlarmEditor();

        void CloseAlarmEditor();

        void GetAlarmReportData(out List<AlarmGlobalData> globalData, out List<AlarmReportData> alarms);
    }
}
