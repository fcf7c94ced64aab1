/*
 * Exposes four shared category objects for variables. Each is created once, when the class is
 * first used, from a category constant and its localized name and description.
 */
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.ObviFen.Control
{
    public class Isa5VariableCategories
    {
        /// <summary>
        /// These are public static fields, so every user of the class shares them.
        /// </summary>
        public static IAcfCategory Normal = new AcfCategory(Constants.CategoryNormal, Globalization.Categories.NormalName, Globalization.Categories.NormalDescription, "");
        public static IAcfCategory Interrupt = new AcfCategory(Constants.CategoryInterrupt, Globalization.Categories.InterruptName, Globalization.Categories.InterruptDescription, "");
        public static IAcfCategory SystemVariable = new AcfCategory(Constants.CategorySystemVariable, Globalization.Categories.SystemVarName, Globalization.Categories.SystemVarDescription, "");
        public static IAcfCategory UserSystemVariable = new AcfCategory(Constants.CategoryUserSystemVariable, Globalization.Categories.UserSystemVarName, Globalization.Categories.UserSystemVarDescription, "");
    }
}
