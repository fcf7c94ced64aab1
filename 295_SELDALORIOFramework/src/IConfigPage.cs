/*
 * Contract for one configuration page: it gives its ID, name, help topic and config bytes at an
 * offset, signals dirty changes by event, and says whether it can close.
 */
namespace SELDALOR.IOFramework
{
    using SELDALOR.DataAccessor;
    using System;
    using SELDALOR.MSP.ModuleProfileLoader.Base;

    public interface IConfigPage : IModuleEvent
    {
        event EventHandler<PageConfigChangedEventArgs> IsDirtyChanged;
        IModuleConfigPageMgr ModulePageMgr { get; }
        UInt16 ConfigDataOffset { get; }
        Byte[] ConfigData { get; }
        Guid PageID { get; }
        String PageName { get; }
        string GetHelpTopic();
        Boolean IsDirty { get; }
        Boolean CanClose();
    }
}
