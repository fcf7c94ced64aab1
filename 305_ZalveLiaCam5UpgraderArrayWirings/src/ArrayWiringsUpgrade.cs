/*
 * Upgrades a project database whose version is at or below 05.30.24 by spreading the wiring of
 * each wired array or dimensioned symbol over consecutive I/O symbol rows, one complex wiring per
 * element. UpdateArrayWirings takes the password from a UserNameSecurityToken, opens a
 * DataBaseConnection, loads a ProjectStructure data set and runs UpdateProjectArrayWirings on it
 * in memory. It writes the data set back only when that pass reports a change. The pass uses
 * IsWired and the two IsUpgradable checks to pick symbols, and WireComplexVar to mark each I/O
 * row. The connection is closed in a finally block whatever the outcome.
 */
#region

using System;
using System.Data;
using System.Data.OleDb;
using System.IdentityModel.Tokens;
using System.Linq;
using ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.DataAccess;
using ProjectStructure = ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure;

#endregion

namespace ZalveLia.Cam5.Upgrader.ArrayWirings
{
    public class ArrayWiringsUpgrade
    {
        #region Constants and Fields

        private const string _versionToCompare = "05.30.24";

        /// <summary>
        /// SQLState compared against the first OLE DB error. On a match the failure is reported as
        /// UnauthorizedAccessException instead of a false result.
        /// </summary>
        private const string _sqlStateInvalidPassword = "3031";

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Returns true when no upgrade is needed or the upgrade succeeded. Returns false for an
        /// OleDbException whose state is not the password state. A null or malformed oldVersion
        /// throws from the Version constructor before the try block, so that exception is not
        /// wrapped.
        /// </summary>
        public static bool UpdateArrayWirings(string databaseFile, string oldVersion, SecurityToken securityToken)
        {
            var currentVersion = new Version(_versionToCompare);
            var databaseVersion = new Version(oldVersion);
            if (databaseVersion > currentVersion)
            {
                //No Upgrade needed
                return true;
            }

            // Any other token type, or an empty password, leaves the password empty, and the
            // connection string then carries no database password keyword.
            var userNameSecurityToken = securityToken as UserNameSecurityToken;
            string databasePassword = string.Empty;
            if ((userNameSecurityToken != null) && !string.IsNullOrEmpty(userNameSecurityToken.Password))
            {
                databasePassword = userNameSecurityToken.Password;
            }

            // Created outside the try block, so a failure while building the connection string is
            // not wrapped or caught here.
            var dbController = new DataBaseConnection(databaseFile, databasePassword);

            try
            {
                var project = new ProjectStructure.ProjectStructure();
            
                    dbController.Connection.Open();
                
                    dbController.FillDataSet(project);
                
                    // All edits happen on the in-memory rows. UpdateDataSet then writes the
                    // modified and deleted rows in one transaction, or rolls back all of them.
                    bool needUpdateDatabase = UpdateProjectArrayWirings(project);
                    if (needUpdateDatabase)
                    {
                       
                            dbController.UpdateDataSet(project);
                      
                    }
               
            }
            catch (OleDbException oleEx)
            {
                // Only the first OLE DB error decides between rethrowing and returning false.
                var odbcError = oleEx.Errors[0];
                var odbcState = odbcError == null ? string.Empty : odbcError.SQLState;
                if (odbcState.Equals(_sqlStateInvalidPassword))
                {
                    var unAuthorizedAccessException = new UnauthorizedAccessException(oleEx.Message, oleEx);
                    throw unAuthorizedAccessException;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Every non-OLE DB failure is rethrown as InvalidOperationException with the
                // original as the inner exception. That includes the ArgumentExceptions from the
                // upgradability checks.
                var invalidOperationException = new InvalidOperationException(ex.Message, ex);
                throw invalidOperationException;
            }
            finally
            {
                dbController.Close();
            }

            return true;
        }

        /// <summary>
        /// For each live wired symbol that is a one-dimension array or dimensioned variable whose
        /// wiring has no comma, it takes the wiring prefix up to the last '.' and starts at the
        /// first I/O row pointing to the symbol. It walks the device's I/O rows in Order and wires
        /// the next countFields of them to prefix plus a running number starting at that row's
        /// Order. Example: wiring "A.B.3", Order 3, countFields 4 gives rows 3 to 6 the values
        /// "A.B.3" to "A.B.6", and the symbol wiring becomes "A.B.3,A.B.4,A.B.5,A.B.6".
        /// </summary>
        internal static bool UpdateProjectArrayWirings(ProjectStructure.ProjectStructure project)
        {
            bool changesWhereMade = false;

            foreach (ProjectStructure.ProjectStructure.SymbolsRow symbolRow in project.Symbols)
            {
                // Symbols deleted by WireComplexVar earlier in this loop are skipped here.
                if((symbolRow.RowState != DataRowState.Deleted) && IsWired(symbolRow))
                {
                    var countFields = 0;
                    // The || stops at a true array check, so its countFields is used. Otherwise
                    // the dimension check resets countFields and sets it. Either check may throw
                    // for nested arrays or a dimension count other than one.
                    if (IsUpgradableArrayVar(project, symbolRow, out countFields) || IsUpgradableDimensionVar(project, symbolRow, out countFields))
                    {
                        // A comma means the symbol was already expanded, so running the upgrade
                        // again leaves it alone.
                        if (symbolRow.Wiring.IndexOf(',') == -1) // La variable est entièrement câblée à une seule variable directe.
                        {
                            string wiringWithoutIndex = symbolRow.Wiring;
                            // With no '.' in the wiring, LastIndexOf gives -1 and the prefix is
                            // empty, so the element wirings are just the numbers.
                            string sWiring = wiringWithoutIndex.Substring(0, wiringWithoutIndex.LastIndexOf('.') + 1);
                            // When no I/O row references the symbol, the symbol is left unchanged.
                            ProjectStructure.ProjectStructure._I_O_SymbolsRow directVar = project._I_O_Symbols.FirstOrDefault(i => i.RefSymbols == symbolRow.RefSymbols);
                            if(directVar != null)
                            {
                                var device = project.Instance_of_device.FindByRefInstance(directVar.RefInstance);
                                
                                var symbolToUpgrade = directVar.Order;
                                var currentArrayOrder = symbolToUpgrade;
                                var lastArrayOrder = symbolToUpgrade + countFields - 1;
                                // The suffix comes from this counter, not from the number in the
                                // wiring text. It grows by one per wired row, even if Order values
                                // have gaps.
                                var currentFieldOrder = currentArrayOrder;

                                foreach (ProjectStructure.ProjectStructure._I_O_SymbolsRow loopVar in device._GetI_O_SymbolsRows().OrderBy(s => s.Order))
                                {
                                    if(loopVar.Order >= symbolToUpgrade && loopVar.Order <= lastArrayOrder)
                                    {
                                        var completeWiring = sWiring + currentFieldOrder;
                                        WireComplexVar(completeWiring, project, symbolRow, loopVar);                                 
                                        // The first element's wiring is already the symbol's whole
                                        // wiring, so only later elements are appended.
                                        if(loopVar.Order != symbolToUpgrade)
                                        {
                                            symbolRow.Wiring +=  "," + completeWiring;
                                        }
                                        currentFieldOrder++;
                                        changesWhereMade = true;
                                    }
                                    // Rows are sorted by Order, so nothing after this point can
                                    // fall in the range.
                                    if(loopVar.Order > lastArrayOrder)
                                    {                           
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return changesWhereMade;
        }

        /// <summary>
        /// Types whose definition RefDataType is 4 take the array path. Exactly one
        /// Array_type_dimension row gives countFields = End - Start + 1, for example Start 0 and
        /// End 9 give 10. Zero or several dimension rows, or an element type also of 4, throw
        /// ArgumentException. Every other type returns false with countFields 0.
        /// </summary>
        internal static bool IsUpgradableArrayVar(ProjectStructure.ProjectStructure project, ProjectStructure.ProjectStructure.SymbolsRow symbolRow, out int countFields)
        {
            bool canBeUpgraded = false;
            countFields = 0;
            ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure.ProjectStructure.Definition_typeRow definitionRow = project.Definition_type.FindByRefDefType(symbolRow.RefDefType);
            if(definitionRow.RefDataType == 4)
            {
                var arrayRow = project.Definition_type.FindByRefDefType(definitionRow.RefDefType1);//the type of vars inside the array
                if(arrayRow.RefDataType == 4)
                {
                    throw new ArgumentException(Resource.ErrorInvalidArrayOfArrayType);
                }


                int count = project.Array_type_dimension.Count(d => d.RefDefType == symbolRow.RefDefType);
                if(count == 1)
                {
                    var arrayInfoRow = project.Array_type_dimension.FirstOrDefault(d => d.RefDefType == symbolRow.RefDefType);
                    if(arrayInfoRow != null)
                    {
                        countFields = arrayInfoRow.End - arrayInfoRow.Start + 1;
                        canBeUpgraded = true;
                    }
                }
                else
                {
                    throw new ArgumentException(Resource.ErrorInvalidMultipleDimensionsType);
                }
            }
            return canBeUpgraded;
        }

        /// <summary>
        /// Applies only to symbols with HasDimension set. Exactly one Dimension row gives
        /// countFields = End - Start + 1, for example Start 1 and End 8 give 8. A definition
        /// RefDataType of 4, or zero or several Dimension rows, throws ArgumentException.
        /// </summary>
        internal static bool IsUpgradableDimensionVar(ProjectStructure.ProjectStructure project, ProjectStructure.ProjectStructure.SymbolsRow symbolRow, out int countFields)
        {
            var canBeUpgraded = false;
            countFields = 0;
            if (symbolRow.HasDimension)
            {
                ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure.ProjectStructure.Definition_typeRow definitionRow = project.Definition_type.FindByRefDefType(symbolRow.RefDefType);
                if (definitionRow.RefDataType == 4)
                {
                    throw new ArgumentException(Resource.ErrorInvalidDimensionOfArrayType);
                }

                int count = project.Dimension.Count(d => d.RefSymbols == symbolRow.RefSymbols);
                if (count == 1)//2D arrays are not supported.
                {
                    var dimRow = project.Dimension.FirstOrDefault(d => d.RefSymbols == symbolRow.RefSymbols);
                    if (dimRow != null)
                    {
                        countFields = dimRow.End - dimRow.Start + 1;
                        canBeUpgraded = true;
                    }
                }
                else
                {
                    throw new ArgumentException(Resource.ErrorInvalidMultipleDimensionsType);
                }
            }

            return canBeUpgraded;
        }

        /// <summary>
        /// The first I/O row already points to the symbol being expanded, so the re-pointing branch
        /// only acts on later rows. Deleting the other Symbols row marks it Deleted, so
        /// UpdateDataSet later sends a DELETE for it.
        /// </summary>
        internal static void WireComplexVar(string sWiring, ProjectStructure.ProjectStructure project, ProjectStructure.ProjectStructure.SymbolsRow symbolRow, ProjectStructure.ProjectStructure._I_O_SymbolsRow directVar
            )
        {
            if (directVar == null)
            {
                throw new ArgumentException("The specified direct variable is not recognized.", "WireComplexVar");
            }

            // La variable imo van etre renommée en [&UCxMyAv].   [&UCxMyAv] utilise l'objet %IMO = 'Md'.%IMO
            // Il faut garder le IMO et il faut s'assurer également, que la variable IMO utilisée provienne du device.
            // Donc, si la variable IMO n'est pas la propriété directe sur le device, il faut enlever la variable IMO
            // et utiliser la variable directe en lieu et place puisque, dès maintenant, la variable IMO va être 
            // utilisée par la propriété complexe.
            if (directVar.RefSymbols != symbolRow.RefSymbols)
            {
                ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure.ProjectStructure.SymbolsRow imoShouldBeDeleted = project.Symbols.FindByRefSymbols(directVar.RefSymbols);
                directVar.RefSymbols = symbolRow.RefSymbols;
                imoShouldBeDeleted.Delete();
            }

            directVar.ComplexWiring = sWiring;
            directVar.IsComplexMember = true;
        }

        /// <summary>
        /// A symbol counts as wired only when Wiring is non-null and non-empty and RefVarInstance
        /// is not 4.
        /// </summary>
        internal static bool IsWired(ProjectStructure.ProjectStructure.SymbolsRow symbolRow)
        {
            return !symbolRow.IsWiringNull()
                   && !string.IsNullOrEmpty(symbolRow.Wiring)
                   && symbolRow.RefVarInstance != 4;
        }

        #endregion
    }
}
