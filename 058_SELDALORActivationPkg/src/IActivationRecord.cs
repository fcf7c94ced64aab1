/*
 * Read-only view of the feature names and versions used for activation, personalized ones
 * included, plus edition checks.
 */
using System;

namespace SELDALOR.ActivationPkg
{
    public interface IActivationRecord
    {
        String ActivationFeatureName { get; }
        String ActivationFeatureVersion { get; }
        String ActivationPerFeatureName { get; }
        String ActivationPerFeatureVersion { get; }
        bool IsDevEdition();
        bool IsStandEdition();
    }
}
