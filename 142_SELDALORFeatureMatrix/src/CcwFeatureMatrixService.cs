/*
 * Keeps a registry of features keyed by name and routes lookups, state reads, state changes and
 * refresh notifications to them. The dictionary is created on the first Register, so until then
 * lookups give null, GetState gives Unknown, SetState gives false and refreshes do nothing. The
 * constructor subscribes to the EventListener singleton, and each property change it raises is
 * traced and then passed to every registered feature. SolutionListener calls the same all-feature
 * Refresh on solution and project events.
 */
namespace SELDALOR.FeatureMatrix
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;

    using SELDALOR.EventListener;

    public class CcwFeatureMatrixService : ICcwFeatureMatrixService
    {
        /// <summary>
        /// Keyed by each feature's FeatureName; stays null until the first Register.
        /// </summary>
        private Dictionary<string, ICcwFeature> _features;

        public CcwFeatureMatrixService()
        {
            ((INotifyPropertyChanged) EventListener.Instance).PropertyChanged += this.OnPropertyChanged;
        }

        /// <summary>
        /// ToList copies the values, so callers can enumerate while features are registered or
        /// removed; yields an empty list when nothing is registered.
        /// </summary>
        protected IEnumerable<ICcwFeature> Features =>
            this._features == null
                ? (IEnumerable<ICcwFeature>) new List<ICcwFeature>()
                : this._features.Values.ToList();

        public ICcwFeature Find(string featureName)
        {
            if (this._features == null)
            {
                return null;
            }

            // A null featureName reaches Dictionary.ContainsKey, which throws
            // ArgumentNullException.
            if (!this._features.ContainsKey(featureName))
            {
                return null;
            }

            return this._features[featureName];
        }

        public FeatureState GetState(string featureName)
        {
            ICcwFeature feature = this.Find(featureName);
            if (feature == null)
            {
                return FeatureState.Unknown;
            }

            return feature.State;
        }

        /// <summary>
        /// Returns false for an unregistered name; otherwise the feature decides whether the change
        /// succeeds.
        /// </summary>
        public bool SetState(string featureName, FeatureState state)
        {
            ICcwFeature feature = this.Find(featureName);
            if (feature == null)
            {
                return false;
            }

            return feature.SetState(state);
        }

        /// <summary>
        /// The dictionary is enumerated directly, so a feature must not register or unregister from
        /// inside its Refresh; changing a Dictionary during enumeration throws
        /// InvalidOperationException.
        /// </summary>
        public void Refresh(object sender, PropertyChangedEventArgs e)
        {
            if (this._features == null)
            {
                return;
            }

            foreach (KeyValuePair<string, ICcwFeature> keyValuePair in this._features)
            {
                if (keyValuePair.Value != null)
                {
                    keyValuePair.Value.Refresh(sender, e);
                }
            }
        }

        public void Refresh(string featureName, object sender, PropertyChangedEventArgs e)
        {
            ICcwFeature feature = this.Find(featureName);
            if (feature == null)
            {
                return;
            }

            feature.Refresh(sender, e);
        }

        /// <summary>
        /// Duplicate names are rejected, and the first registration stays. For example, registering
        /// a second feature named "X" returns false and leaves the original "X" in place.
        /// </summary>
        public bool Register(ICcwFeature feature)
        {
            if (this._features == null)
            {
                this._features = new Dictionary<string, ICcwFeature>();
            }

            if (this._features.ContainsKey(feature.FeatureName))
            {
                return false;
            }

            this._features.Add(feature.FeatureName, feature);
            return true;
        }

        /// <summary>
        /// Returns false both when nothing was ever registered and when the name is absent.
        /// </summary>
        public bool Unregister(string featureName)
        {
            if (this._features == null)
            {
                return false;
            }

            if (!this._features.ContainsKey(featureName))
            {
                return false;
            }

            this._features.Remove(featureName);
            return true;
        }

        /// <summary>
        /// Traces the property name, then fans the change out to all features.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Trace.WriteLine(e.PropertyName);
            this.Refresh(sender, e);
        }
    }
}
