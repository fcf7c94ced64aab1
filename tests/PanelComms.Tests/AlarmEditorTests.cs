using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JALROTIX.PVcAlarmPackage.VM;
using JALROTIX.PVcBridgePackage.Interfaces;
using JALROTIX.PVcBridgePackage.Interfaces.PVcApplicationManager;
using JALROTIX.PVcBridgePackage.Interfaces.PVcLocalServices;
using JALROTIX.PVcBridgePackage.Services;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using MvDesigntimeLib;
using Xunit;

namespace PanelComms.Tests
{
    /// <summary>
    /// The alarm editor's view models (035) over the bridge services, which they find through the
    /// shell as the editor does: alarms are added, edited within their limits, pasted from a
    /// spreadsheet row, deleted, saved and read back.
    /// </summary>
    public class AlarmEditorTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "AlarmEditorTests-" + Guid.NewGuid().ToString("N"));
        private PVcBridgeServicesLocal session;

        public AlarmEditorTests()
        {
            DesignerEngine.Instance.DataFolder = folder;
        }

        public void Dispose()
        {
            session.Dispose();
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), null);
            Directory.Delete(folder, true);
        }

        private IPVcApplicationManager Start()
        {
            if (session != null)
            {
                session.Dispose();
            }
            session = new PVcBridgeServicesLocal();
            Assert.True(((IPVcLocalServices)session).StartBridge());
            var services = new PVcBridgeServices(session);
            PanelShell.Instance.Set(typeof(SPVcBridgeServices), services);
            return services;
        }

        [Fact]
        public void EditedAndPastedAlarmsAreSavedWithinTheirLimits()
        {
            IPVcApplicationManager app = Start();
            int appId;
            Assert.True(app.SetPlatformType("2711R-T7T_L"));
            Assert.True(app.CreateNewApplication(out appId));

            var editor = new AlarmsVM();
            editor.AddAlarmConfigSpec();
            VMAlarmConfigSpec high = editor.AlarmConfigSpecs.Single();
            high.TriggerAddress = "Boiler_Temp";
            high.TriggDataType = EnumTriggerDataType.ALARM_NUMERIC;
            high.EdgeDetect = EnumEdgeDetect.ALARM_RISING;
            high.TriggerValue = 95;
            high.DeadBandType = EnumDeadBandType.ALARM_PERCENT;
            high.DeadBandLevel = 150;
            high.AlarmMessage = "Boiler temperature high";
            editor.GlobalAlarmSetting.HistorySize = 256;
            foreach (AlarmSpecs row in editor.ConvertToAlarmSpecs("Low_Water\tBit\tFalling\t0.5\tValue\t0\tWater low\tFalse\tFalse\t\tTrue\tTrue\tTrue\t104\t16316664\n"))
            {
                editor.AddAlarmConfigSpec(row, 0);
            }
            editor.AddAlarmConfigSpec();
            editor.RemoveAlarmConfigSpecs(new List<VMAlarmConfigSpec> { editor.AlarmConfigSpecs[2] });
            Assert.True(app.SaveApplication("Boiler"));

            app = Start();
            Assert.True(app.OpenExistingApplication("Boiler", out appId));
            var reopened = new AlarmsVM();
            Assert.Equal(256u, reopened.GlobalAlarmSetting.HistorySize);
            Assert.Equal(new[] { "Boiler_Temp ALARM_NUMERIC ALARM_RISING 95 Boiler temperature high", "Low_Water ALARM_BIT ALARM_FALLING 1 Water low" },
                reopened.AlarmConfigSpecs.Select(a => a.TriggerAddress + " " + a.TriggDataType + " " + a.EdgeDetect + " " + a.TriggerValue + " " + a.AlarmMessage));
            Assert.Equal(100.0, reopened.AlarmConfigSpecs[0].DeadBandLevel);
        }
    }
}
