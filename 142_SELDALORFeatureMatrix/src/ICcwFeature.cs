/*
 * A named feature whose state the matrix reads, sets and refreshes on change notifications.
 */
namespace SELDALOR.FeatureMatrix
{
    using System.ComponentModel;
    using Microsoft.VisualStudio.Shell.Interop;

    public interface ICcwFeature
    {
        string FeatureName { get; }
        FeatureState State { get; }

        void Refresh(object sender, PropertyChangedEventArgs e);
        bool SetState(FeatureState state);
    }
}
