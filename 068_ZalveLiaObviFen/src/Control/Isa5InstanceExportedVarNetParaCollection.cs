namespace ZalveLia.ObviFen.Control
{
    using System.Collections.Generic;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.FeatureMatrix;

    /// <summary>
    /// This class implements a collection of instance exported variable network parameters.
    /// </summary>
    internal class Isa5InstanceExportedVarNetParaCollection : Isa5Collection<IIsa5InstanceExportedVarNetPara>, IIsa5InstanceExportedVarNetParaCollection
    {
        /// <summary>
        /// Initializes a new instance of the Isa5InstanceExportedVarNetParaCollection class.
        /// </summary>
        /// <param name="initialCollection">Contains elements that are copied to this collection.</param>
        public Isa5InstanceExportedVarNetParaCollection(IEnumerable<IIsa5InstanceExportedVarNetPara> initialCollection)
            : base(Isa5ControlFeatures.AddInstanceExportedVarNetPara, Isa5ControlFeatures.RemoveInstanceExportedVarNetPara, initialCollection)
        {
        }
    }
}
