using System;
using System.IO;

namespace ZalveLia.OPC.DA
{
    /// <summary>
    /// The password that opens a project's database (PrjLibrary.mdb) through the Jet provider.
    /// The workbench creates project databases without a password, so there is none to give; what
    /// can fail is the installation: no database in the project folder, or no Jet provider to open
    /// it (not registered, or a runtime without COM activation, as Mono). Those failures throw
    /// ArgumentException, which GetMdbConnection reports as "Cannot read the password protected
    /// MDB, review your installation procedure" and the database queries take as "no answer".
    /// </summary>
    internal class MDB_Password
    {
        private const string DatabaseFileName = "PrjLibrary.mdb";
        private const string JetProvider = "Microsoft.Jet.OLEDB.4.0";

        public string GetMdbPassword(string theProjectPath, ParamContainer theParams)
        {
            if (!File.Exists(Path.Combine(theProjectPath ?? string.Empty, DatabaseFileName)))
            {
                throw new ArgumentException("No project database in " + theProjectPath);
            }
            Type provider;
            try
            {
                provider = Type.GetTypeFromProgID(JetProvider);
            }
            catch (NotImplementedException e)
            {
                throw new ArgumentException("No " + JetProvider + " provider on this runtime", e);
            }
            if (provider == null)
            {
                throw new ArgumentException(JetProvider + " is not registered");
            }
            return string.Empty;
        }
    }
}
