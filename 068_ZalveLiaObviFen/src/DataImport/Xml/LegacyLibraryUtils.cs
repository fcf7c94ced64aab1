/*
 * Finds the data type name of a variable or parameter that refers to a type in a referenced legacy
 * library, by reading that library's database file. The proxy's row gives a library reference
 * number and a type number. The library reference with the same number is looked up among the
 * dependencies of the owning library. Its file is then queried over Jet OLE DB, in either the
 * Definition Type table or the POUs table. Every failure, and every case that does not resolve,
 * yields an empty string.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public static class LegacyLibraryUtils
    {
        /// <summary>
        /// The instance flag on the row (RefVarInstance or RefParamInstance equal to 1) selects the
        /// Definition Type table, and any other value selects POUs. Any exception, such as a
        /// missing file or a database error, becomes an empty string.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031")]
        public static string GetVariableDataTypeFromReferencedLibrary(Isa5VariableProxy proxy)
        {
            try
            {
                var symbol = proxy.Remote as Isa5Symbol;
                if (symbol != null)
                {
                    var sRow = symbol.GetRow();
                    return GetVariableDataTypeFromReferencedLibrary(symbol.Root as Isa5Library, sRow.RefDefType, sRow.RefLibrary, sRow.RefVarInstance == 1);
                }
                var param = proxy.Remote as Isa5Parameter;
                if (param != null)
                {
                    var sParamRow = param.GetRow();
                    return GetVariableDataTypeFromReferencedLibrary(param.Root as Isa5Library, sParamRow.RefDefType, sParamRow.RefLibrary, sParamRow.RefParamInstance == 1);
                }
                return string.Empty;
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        private static string GetVariableDataTypeFromReferencedLibrary(Isa5Library library, int refDefType,
                                                                       int refLibrary, bool isDefinitionType)
        {
            // Takes the first dependency whose row has the same RefLibrary; with no match the type
            // stays unresolved.
            var d = library.Dependencies.OfType<Isa5LibraryReference>().FirstOrDefault(l =>
            {
                return l.GetRow().RefLibrary == refLibrary;
            });
            if (d == null)
            {
                return string.Empty;
            }
            var libName = d.SourceFileSystem;
            return GetDataTypeFromDatabase(libName, refDefType, isDefinitionType);
        }

        private static string GetDataTypeFromDatabase(FileSystemInfo libName, int refDefType, bool isDefinitionType)
        {
            // The using block disposes the connection that Query opens, whether the query succeeds
            // or throws.
            var connection = GetConnectionString(libName);
            using (var conn = new OleDbConnection(connection))
            {
                return isDefinitionType ?
                    GetDefinitionTypeFromConnection(conn, refDefType) :
                    GetPouTypeFromConnection(conn, refDefType);
            }
        }

        /// <summary>
        /// Builds a Jet 4.0 connection string for the library file as user admin, with
        /// PersistSecurityInfo off.
        /// </summary>
        private static string GetConnectionString(FileSystemInfo libName)
        {
            var connectionstring = new OleDbConnectionStringBuilder();
            connectionstring["Provider"] = "Microsoft.Jet.OLEDB.4.0";
            connectionstring["Data Source"] = libName.FullName;
            connectionstring["User Id"] = "admin";
            connectionstring.PersistSecurityInfo = false;
            return connectionstring.ConnectionString;
        }

        private static string GetDefinitionTypeFromConnection(OleDbConnection connection, int refDefType)
        {
            // OLE DB binds parameters by position, so the single parameter fills the one
            // placeholder whatever its name.
            return Query(connection, "SELECT Name FROM [Definition Type] WHERE RefDefType= @RefDefType", p =>
            {
                p.Add("@RefDefType", OleDbType.Integer).Value = refDefType;
            });
        }

        private static string GetPouTypeFromConnection(OleDbConnection connection, int refPous)
        {
            return Query(connection, "SELECT Name FROM [POUs] WHERE RefPOUs= @RefPOUs", p =>
            {
                p.Add("@RefPOUs", OleDbType.Integer).Value = refPous;
            });
        }

        /// <summary>
        /// ExecuteScalar gives the first column of the first row. No row gives null and so an empty
        /// string, and a DBNull value also prints as an empty string.
        /// </summary>
        private static string Query(OleDbConnection connection, string commandText,
                                    Action<OleDbParameterCollection> addParameters)
        {
            using (var command = new OleDbCommand(commandText, connection))
            {
                addParameters(command.Parameters);
                connection.Open();
                var dataType = command.ExecuteScalar();
                return dataType != null ? dataType.ToString() : string.Empty;
            }
        }
    }
}
