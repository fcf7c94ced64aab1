using System;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;

namespace ZalveLia.Acf.Fieldbus.Monitor
{
    /// <summary>
    /// A monitored variable: its values read from and written to the device.
    /// </summary>
    public interface IAcfMonitoringSubscription : IAcfMonitoringStatus, IAcfVariableAccess
    {
        DateTime LastReadTime { get; }
        DateTime LastWriteTime { get; }
        AcfMonitoringValueQuality ValueQuality { get; }
        void Read();
        void ReadPhysicalValue();
        void ReadLock();
        void Write(object value);
        void WritePhysicalValue(object value);
        void WriteLock(bool value);
        IAcfVariableAccess VariableAccess { get; }
        DateTime GetLastReadTime(AcfMonitoringValueType type);
        DateTime GetLastWriteTime(AcfMonitoringValueType type);
        AcfMonitoringValueQuality GetValueQuality(AcfMonitoringValueType type);
        void Read(AcfMonitoringValueType type);
        void Write(object value, AcfMonitoringValueType type);
    }
}
