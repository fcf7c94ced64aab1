using System;

namespace ZalveLia.Workbench.Core.Authoring
{
    /// <summary>
    /// Defines a collection of well-known custom UI source identifiers used by the Workbench.
    /// </summary>
    public static class WbUISources
    {
        /// <summary>
        /// Identifies the Deployment view UI source.
        /// </summary>
        public static readonly Guid DeploymentViewDeviceSourceId = new Guid("f1e01fca-e559-4404-9836-1372fa8df028");

        /// <summary>
        /// Identifies the Parameters UI source.
        /// </summary>
        /// <remarks>
        /// The Parameters UI source displays the global parameters and variables.
        /// </remarks>
        public static readonly Guid ParametersVariableSourceId = new Guid("479b6663-7208-408f-82aa-bcefba9ef04c");
    }
}
