// Stand-in for the DAO interop (the COM type library of the Jet database engine, which no package
// registry serves). Only the members that the callers use. The engine itself is not rebuilt:
// opening a database fails the way the COM server fails when it is not installed.
using System.Runtime.InteropServices;

namespace DAO
{
    public enum WorkspaceTypeEnum
    {
        dbUseODBC = 1,
        dbUseJet = 2
    }

    public class DBEngineClass
    {
        public Workspace CreateWorkspace(string name, string userName, string password, WorkspaceTypeEnum useType)
        {
            return new Workspace(name, userName);
        }
    }

    public class Workspace
    {
        internal Workspace(string name, string userName)
        {
            Name = name;
            UserName = userName;
        }

        public string Name { get; private set; }

        public string UserName { get; private set; }

        public Database OpenDatabase(string name, object options, object readOnly, object connect)
        {
            // REGDB_E_CLASSNOTREG: the engine's COM classes are not registered on this machine.
            throw new COMException("The Jet database engine is not part of this build.", unchecked((int)0x80040154));
        }
    }

    public abstract class Database
    {
        public abstract void NewPassword(string bstrOld, string bstrNew);

        public abstract void Close();
    }
}
