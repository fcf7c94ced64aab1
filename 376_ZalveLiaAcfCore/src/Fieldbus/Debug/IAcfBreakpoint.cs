using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.DeviceManagement;

namespace ZalveLia.Acf.Fieldbus.Debug
{
    /// <summary>
    /// A breakpoint set in a language container.
    /// </summary>
    public interface IAcfBreakpoint : IAcfElement
    {
        IAcfLanguageContainer LanguageContainer { get; }
        IAcfLocation Location { get; }
        IAcfServiceProviderElement Context { get; }
        bool Enable { get; set; }
        bool Running { get; }
        AcfStepStatus acfStep { get; }
        void SetRunning(bool value);
        void SetStep(AcfStepStatus value);
        bool Delete();
    }
}
