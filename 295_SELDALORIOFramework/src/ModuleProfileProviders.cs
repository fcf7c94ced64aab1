/*
 * Plain holders for profile provider data. Each class stores its constructor arguments in
 * properties that only the constructor sets, and none checks that the paths or names exist.
 */
namespace SELDALOR.IOFramework
{
    using System;
    /// <summary>
    /// Provider described by a profile directory, an assembly full name and the class name of its
    /// config page manager.
    /// </summary>
    public class DllModuleProfileProvider : IDllModuleProfileProvider
    {
        public DllModuleProfileProvider(String profileDir, String assemblyFullName, String pageMgrClassName)
        {
            this.ProfileDirectory = profileDir;
            this.AssemblyFullName = assemblyFullName;
            this.ConfigPageMgrClassName = pageMgrClassName;
        }

        public String ProfileDirectory
        {
            get;
            private set;
        }

        public String AssemblyFullName
        {
            get;
            private set;
        }

        public String ConfigPageMgrClassName
        {
            get;
            private set;
        }

    }
    /// <summary>
    /// Provider described by a profile directory and a profile full name.
    /// </summary>
    public class XamlModuleProfileProvider : IXamlModuleProfileProvider
    {
        public XamlModuleProfileProvider(String profileDir, String profileFullName)
        {
            ProfileDirectory = profileDir;
            ProfileFullName = profileFullName;
        }

        public String ProfileDirectory
        {
            get;
            private set;
        }

        public String ProfileFullName
        {
            get; private set;
        }
    }

    /// <summary>
    /// Holds the same data as the Xaml provider, but implements IGenericModuleProfileProvider, so
    /// code that tests for that interface finds it.
    /// </summary>
    public class GenericMoudleProfileProvider : IGenericModuleProfileProvider
    {
        public GenericMoudleProfileProvider(String profileDir, String profileFullName)
        {
            this.ProfileDirectory = profileDir;
            this.ProfileFullName = profileFullName;
        }

        public String ProfileDirectory
        {
            get;
            private set;
        }

        public String ProfileFullName
        {
            get;
            private set;
        }
    }


}
