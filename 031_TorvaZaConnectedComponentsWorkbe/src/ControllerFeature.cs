/*
 * Holds one feature definition: an Id, a converter Id, a configurable flag, CIP object Guids and
 * supported target keys. Identity rests on Id alone, so the set operations in
 * ControllerFeatureManager treat two instances with the same Id as one feature. The upgrade
 * queries pass this instance to the ControllerFeatureManager singleton, which loads the whole
 * feature configuration on first use.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public class ControllerFeature : IControllerFeature, IFeatureUpgradeable, IEquatable<ControllerFeature>
    {
        /// <summary>
        /// The lists start empty so that CIPGuids and TargetsSupported never return null when the
        /// constructor receives null or empty lists.
        /// </summary>
        private List<Guid> cipGuids = new List<Guid>();
        private List<string> targetsSupported = new List<string>();
        public ControllerFeature(string id, string featureConverterId, bool configurable, List<Guid> cipObjs, List<string> targets)
        {
            Id = id;
            FeatureConverterId = featureConverterId;
            IsConfigurable = configurable;
            if ((cipObjs != null) && (cipObjs.Count > 0))
            {
                // Non-empty lists are kept by reference, not copied, so later changes the caller
                // makes to them show through the properties.
                cipGuids = cipObjs;
            }
            if ((targets != null) && (targets.Count > 0))
            {
                targetsSupported = targets;
            }
        }
        public string Id { get; private set; }
        public string FeatureConverterId { get; private set; }
        public bool IsConfigurable { get; private set; }
        public IEnumerable<Guid> CIPGuids
        {
            get
            {
                return cipGuids.AsEnumerable();
            }
        }
        public IEnumerable<string> TargetsSupported
        {
            get
            {
                return targetsSupported.AsEnumerable();
            }
        }

        /// <summary>
        /// Asks the singleton whether any upgrading group contains a feature with this Id.
        /// </summary>
        public bool IsUpgradeable()
        {
            return ControllerFeatureManager.Instance.IsFeatureUpgradeable(this);
        }

        public bool IsLatestVersion()
        {
            return ControllerFeatureManager.Instance.IsFeatureLatestVersion(this);
        }

        /// <summary>
        /// Returns the last feature of the first upgrading group that contains this Id, or this
        /// same instance when no group does.
        /// </summary>
        public ControllerFeature GetLatestVersion()
        {
            return ControllerFeatureManager.Instance.GetLatestVersion(this);
        }

        /// <summary>
        /// Requires the exact same runtime type, so an instance of a subclass is never equal to a
        /// plain ControllerFeature with the same Id.
        /// </summary>
        public override bool Equals(object right)
        {
            // If parameter is null return false.
            if (right == null)
            {
                return false;
            }

            // If parameter is the same object as this, return true.
            if (object.ReferenceEquals(this, right))
            {
                return true;
            }

            // If parameter cannot be cast to ControllerFeature return false.
            if (GetType() != right.GetType())
            {
                return false;
            }

            // Return true if the fields match:
            return Equals(right as ControllerFeature);
        }

        /// <summary>
        /// Hashes only Id, consistent with Equals, which Intersect, Except, Union and Contains
        /// depend on.
        /// </summary>
        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Uses ordinal string equality on Id, so case and every character must match. ConverterId,
        /// flags, Guids and targets are ignored.
        /// </summary>
        public bool Equals(ControllerFeature right)
        {
            // Return true if the fields match.
            return this.Id == right.Id;
        }
    }
}
