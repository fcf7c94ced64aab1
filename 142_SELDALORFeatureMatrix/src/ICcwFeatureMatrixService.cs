/*
 * Registry of features by name. Lookups of unknown names yield null, Unknown or false, and Refresh
 * with a name reaches only that feature. The Guid attribute gives the service type a fixed COM
 * identity.
 */
namespace SELDALOR.FeatureMatrix
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [Guid("81580B77-C2C1-436F-834D-511C2EAAA029")]
    public interface ICcwFeatureMatrixService
    {
        ICcwFeature Find(string featureName);
        FeatureState GetState(string featureName);
        bool SetState(string featureName, FeatureState state);
        void Refresh(object sender, PropertyChangedEventArgs e);
        void Refresh(string featureName, object sender, PropertyChangedEventArgs e);
        bool Register(ICcwFeature feature);
        bool Unregister(string featureName);
    }
}
