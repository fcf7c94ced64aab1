/*
 * Declares program language codes and an interface for importing controller, data type and program
 * XML or exchange files. The interface also creates and deletes variables, and creates structure
 * types, array types and define words.
 */
using SELDALOR.AutomationInterface.Micro800.Types.Variable;
using System.Collections.Generic;

namespace SELDALOR.AutomationInterface.Micro800.Types
{
    /// <summary>
    /// Defines the program language.
    /// </summary>
    public enum ProgramLanguage
    {
        /// <summary>
        /// The values are explicit: None is 0 and the languages use 2, 4 and 5, so casting any
        /// other int gives an unnamed value.
        /// </summary>
        None = 0,

        /// <summary>
        /// ST language
        /// </summary>
        ST = 2,

        /// <summary>
        /// LD language
        /// </summary>
        LD = 4,

        /// <summary>
        /// FBD
        /// </summary>
        FBD = 5
    }

    public interface IAamProxy
    {
        void XmlImportController(string filePath);

        void XmlImportDataTypes(string filePath);

        void XmlImportProgram(string filePath, string pouName, ProgramLanguage language);

        void XmlImportUDFB(string filePath, string pouName, ProgramLanguage language);

        /// <summary>
        /// Called without the optional arguments, no password is passed and existing POUs are
        /// replaced.
        /// </summary>
        void ImportPous(string exchangeFilePath, string password = null, bool replaceExistingPous = true);

        /// <summary>
        /// The optional arguments default to no dimensions, Var direction, ReadWrite access,
        /// NonRetain and a string size of 0.
        /// </summary>
        IAIVariable CreateVariable(string pouName,
            string variableName,
            string dataTypeName,
            List<System.Tuple<uint, uint>> dimensions = null,
            Directions direction = Directions.Var,
            AccessRights accessRight = AccessRights.ReadWrite,
            Modifiers modifiers = Modifiers.NonRetain,
            uint stringSize = 0);

        void DeleteVariable(string pouName, string variableName);

        void CreateStructureType(string structName, List<System.Tuple<string, string>> fields);

        void CreateArrayType(string name, string dataTypeName, List<System.Tuple<uint, uint>> dimensions);

        void CreateDefineWord(string name, string equivalent);
    }
}
