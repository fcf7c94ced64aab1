/*
 * Holds the variable and resource collections through which this partial configuration element
 * meets IAcfConfiguration; only code inside the class can replace either collection.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.MLConverter.CAMCCW
{
    /// <summary>
    /// Represents an Acf Configuration
    /// </summary>
    internal partial class Acf61131Configuration : SymbolicElement, IAcfConfiguration
    {
        #region IAcfVariableCollectionProvider Members

        public IAcfCollection<IAcfVariable> Variables { get; private set; }

        #endregion

        #region IAcfResourceCollectionProvider Members

        /// <summary>
        /// CCWCamProvider.GetIsa5Resource searches this collection by name, ignoring case, and
        /// returns null when it is null.
        /// </summary>
        public IAcfCollection<IAcfResource> Resources { get; private set; }

        #endregion
    }
}
