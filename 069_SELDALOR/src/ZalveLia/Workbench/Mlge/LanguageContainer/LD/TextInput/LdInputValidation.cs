namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput
{
    #region Using declarations.

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative.Ld;
    using ZalveLia.Acf.Core.Authoring;
    using System;
    using System.Linq;

    #endregion

    /// <summary>
    /// The text ld input validation.
    /// </summary>
    public static class LdInputValidation
    {
        /// <summary>
        /// The is vaild parameter name.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="instanceName">
        /// The instance name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsVaildParameterName(string name, bool instanceName = false)
        {
            if (string.IsNullOrWhiteSpace(name))
            {
                return false;
            }

            // Instance names may not end in "_".
            if (instanceName && name.EndsWith("_"))
            {
                return false;
            }

            // Parameter names made only of underscores or blanks are rejected.
            if (!instanceName && string.IsNullOrWhiteSpace(name.Replace("_", "")))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The is vaild instance name.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="variables">
        /// The variables.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public static bool IsVaildInstanceName(string name, IAcfPou pou, IAcfCollection<IAcfVariable> variables)
        {
            if (name == string.Empty || name == "?")
            {
                return true;
            }

            IAcfVariable variable = variables.FirstOrDefault(variable1 => string.Equals(variable1.Name, name, StringComparison.OrdinalIgnoreCase));
            if (variable != null)
            {
                // An existing variable is valid only when its type is this POU; a name already
                // used by another type is rejected.
                return String.Equals(variable.DataType.Name, pou.Name, StringComparison.OrdinalIgnoreCase);
            }

            var symbolicElementValidator =
                   pou.Validator as IAcfSymbolicElementValidator;

            // With no validator, any new name is accepted.
            return symbolicElementValidator == null
                   || symbolicElementValidator.Validate(name, pou).Count == 0;
        }
    }
}
