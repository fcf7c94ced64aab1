/*
 * Two profile provider kinds: one locates a profile by assembly and page manager class name, the
 * other by profile name.
 */
namespace SELDALOR.IOFramework
{
    using System;
    public interface IDllModuleProfileProvider : IModuleProfileProvider
    {
        String AssemblyFullName { get; }
        String ConfigPageMgrClassName { get; }
    }

    public interface IGenericModuleProfileProvider : IModuleProfileProvider
    {
        String ProfileFullName { get; }
    }
}
