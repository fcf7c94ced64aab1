using System;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// Defines if a feature is allowed.
    /// </summary>
    public interface IAcfIsFeatureAllowed
    {
        /// <summary>
        /// Query if the feature is allowed.
        /// </summary>
        /// <param name="feature">Id of the feature.</param>
        /// <param name="args"> 
        /// Extra arguments for the query.
        /// </param>
        /// <returns>
        /// <b>true</b> if allowed; <b>false</b> otherwise.
        /// </returns>
        bool IsFeatureAllowed(Guid feature, IAcfFeatureArgs args);
    }
}
