/*
 * Builds a fixed map from table name to the SQL SELECT that reads that table. The static
 * constructor fills it once, and Identities exposes it.
 */
namespace ZalveLia.ObviFen.DataAccess
{
    using System.Collections.Generic;

    internal static class DBCommands
    {
        /// <summary>
        /// Each key is a table name and each value is the query text for that table.
        /// </summary>
        private static readonly Dictionary<string, string> _identities = new Dictionary<string, string>();

        static DBCommands()
        {
            // Joins dimension rows to their parameters, so it returns only the dimensions of
            // parameters whose RefParDirection is nonzero.
            _identities["FFB parameters dimension"] = "SELECT [FFB parameters dimension].RefParameter, [FFB parameters dimension].Start, [FFB parameters dimension].[End], [FFB parameters dimension].[Order] FROM ([FFB parameters dimension] INNER JOIN [Functions and FB Parameters] ON [FFB parameters dimension].RefParameter = [Functions and FB Parameters].RefParameter) where [Functions and FB Parameters].RefParDirection<>0";
            // Uses the same RefParDirection <> 0 filter as the dimension query, so both result
            // sets describe the same parameters.
            _identities["Functions and FB Parameters"] = "SELECT [RefParameter],[RefPOUs],[Name],[Order],[RefDefType],[RefParDirection],[ShortName],[Extend],[NbMaxExtend],[SingleTextLine],[StringSize],[RefParamInstance],[InitValue],[RefLibrary], [Attributes] FROM [Functions and FB Parameters] where [RefParDirection]<>0";
            // The two inner joins drop any binding variable whose group row or symbol row is
            // missing.
            _identities["ExportedBindingVars"] = "SELECT [ExportedBindingVars].[RefExportedBindingGroup], [ExportedBindingVars].[RefSymbol], [ExportedBindingVars].[RefExportedBindingVar], [ExportedBindingVars].[IsComplexMember], [ExportedBindingVars].[Is1499], [ExportedBindingVars].[ComplexMemberName] FROM ([ExportedBindingVars] INNER JOIN [ExportedBindingGroups] ON [ExportedBindingGroups].[RefExportedBindingGroup] = [ExportedBindingVars].RefExportedBindingGroup) INNER JOIN [Symbols] ON [Symbols].RefSymbols = [ExportedBindingVars].RefSymbol";
        }

        /// <summary>
        /// Returns the live dictionary, not a copy, so a change made by one caller is seen by every
        /// later caller.
        /// </summary>
        public static Dictionary<string, string> Identities
        {
            get
            {
                return _identities;
            }
        }
    }
}
