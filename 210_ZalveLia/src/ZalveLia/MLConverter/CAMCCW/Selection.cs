/*
 * Holds mutable references to the selected solution, project, CAM project, configuration,
 * resource, library, POU, tree node and element, plus a free Tag object, as plain properties; no
 * property checks its value or depends on another.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;


namespace ZalveLia.MLConverter.CAMCCW
{
    internal partial class Selection : IAcfSelection
    {
        #region IAcfSelection Members

        public IAcfCamProject CamProject { get; set; }

        public IAcfConfiguration Configuration { get; set; }

        public IAcfElement Element { get; set; }

        public IAcfLibrary Library { get; set; }

        public IAcfTreeNode Node { get; set; }

        public IAcfPou Pou { get; set; }

        public IAcfProject Project { get; set; }

        public IAcfResource Resource { get; set; }

        public IAcfSolution Solution { get; set; }

        public object Tag { get; set; }

        /// <summary>
        /// A shallow copy: the copy refers to the same elements.
        /// </summary>
        public IAcfSelection Clone()
        {
            // Reassigning a property on the clone leaves the original's property untouched.
            return (IAcfSelection)MemberwiseClone();
        }

        #endregion
    }
}
