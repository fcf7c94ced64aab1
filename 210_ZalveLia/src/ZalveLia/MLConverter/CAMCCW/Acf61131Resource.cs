/*
 * Exposes a resource's tasks, programs and variables as collections that only the class itself can
 * replace, plus a publicly writable debug-info flag, all as plain auto-properties over
 * SymbolicElement's naming and identity members.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;

namespace ZalveLia.MLConverter.CAMCCW
{
    internal partial class Acf61131Resource : SymbolicElement, IAcf61131Resource
    {
        #region IAcfTaskCollectionProvider Members

        public IAcfCollection<IAcfTask> Tasks { get; private set; }

        #endregion

        #region IAcfResourceProgramCollectionProvider Members

        /// <summary>
        /// Represents the collection of programs within the resource
        /// </summary>
        public IAcfCollection<IAcfResourceProgram> Programs { get; private set; }

        #endregion

        public bool IsGeneratingDebugInfo { get; set; }

        public IAcfCollection<IAcfVariable> Variables { get; private set; }
    }
}
