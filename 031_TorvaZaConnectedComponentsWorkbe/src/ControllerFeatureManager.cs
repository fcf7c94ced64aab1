/*
 * Lazily creates one manager that parses the FeatureConf resource into lookup tables: feature
 * definitions by Id, named feature groups, upgrading groups, target groups, targets, and UP module
 * features. The upgrading groups are ordered lists whose last entry is the latest version. Each
 * target maps a unique key to the union of its features. The comparison methods apply LINQ set
 * operations to two targets' feature lists and rely on ControllerFeature equality by Id to split
 * the differences into common, added, removed and upgrading features. All lookups lock syncRoot,
 * the object that also guards creation. Unknown keys throw KeyNotFoundException, except in
 * GetUPModuleFeature.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using SELDALOR.ControlInfoCollector;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.Properties;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public class ControllerFeatureManager
    {
        /// <summary>
        /// Maps feature Id to feature definition. The load replaces this field outright, and
        /// LoadFeatureList resolves group entries only against it.
        /// </summary>
        private Dictionary<string, ControllerFeature> features = new Dictionary<string, ControllerFeature>();
        private Dictionary<string, List<ControllerFeature>> featureGroups = new Dictionary<string, List<ControllerFeature>>();
        /// <summary>
        /// Each list keeps the Feature order of its XML group, and the last entry counts as the
        /// latest version.
        /// </summary>
        private Dictionary<string, List<ControllerFeature>> featureUpgradingGroups = new Dictionary<string, List<ControllerFeature>>();
        /// <summary>
        /// Maps a target UniqueKey to its features, with AnyController merged in for non-simulator
        /// targets.
        /// </summary>
        private Dictionary<string, List<ControllerFeature>> targets = new Dictionary<string, List<ControllerFeature>>();

        /// <summary>
        /// Loaded from the separate UPModuleFeatures section. Groups and targets never draw from
        /// this table, because LoadFeatureList reads only from features.
        /// </summary>
        private Dictionary<string, ControllerFeature> UPModuleFeatures = new Dictionary<string, ControllerFeature>();
        private Dictionary<string, List<string>> TargetGroups = new Dictionary<string, List<string>>();
        /// <summary>
        /// The field is volatile so the unlocked first check in Instance never sees a half-built
        /// object.
        /// </summary>
        private static volatile ControllerFeatureManager instance;
        /// <summary>
        /// Guards both creation and every lookup. Lock re-entry on the same thread lets the
        /// constructor, GetAddedFeatures and the ControllerFeature upgrade queries nest locks here
        /// without deadlocking.
        /// </summary>
        private static object syncRoot = new object();

        /// <summary>
        /// Uses double-checked locking, and the first access runs the full XML load inside the
        /// lock. If that load throws, instance stays null and the next access tries again.
        /// </summary>
        public static ControllerFeatureManager Instance
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        if (instance == null)
                        {
                            instance = new ControllerFeatureManager();
                        }
                    }
                }

                return instance;
            }
        }

        private ControllerFeatureManager()
        {
            LoadFeatureConfigurationFromXML(XElement.Parse(Resource.FeatureConf));
        }

        public ControllerFeature GetFeature(string featureId)
        {
            lock (syncRoot)
            {
                return features[featureId];
            }
        }

        /// <summary>
        /// Returns the stored list itself, so the lock covers only the lookup and not the caller's
        /// enumeration.
        /// </summary>
        public IEnumerable<ControllerFeature> GetGroupFeatures(string GroupName)
        {
            lock (syncRoot)
            {
                return featureGroups[GroupName];
            }
        }

        public IEnumerable<string> GetTargetGroupTargets(string TargetGroupName)
        {
            lock (syncRoot)
            {
                return TargetGroups[TargetGroupName];
            }
        }

        public IEnumerable<ControllerFeature> GetControllerFeatures(string targetKey)
        {
            lock (syncRoot)
            {
                return targets[targetKey];
            }
        }

        /// <summary>
        /// Intersect is deferred and runs when the caller enumerates, after the lock is released.
        /// It yields the distinct source features, in source order, whose Id also appears in the
        /// destination.
        /// </summary>
        public IEnumerable<ControllerFeature> GetCommonFeatures(string sourceKey, string destKey)
        {
            lock (syncRoot)
            {
                List<ControllerFeature> sourceFeatures = targets[sourceKey];
                List<ControllerFeature> destFeatures = targets[destKey];

                return sourceFeatures.Intersect(destFeatures);
            }
        }

        /// <summary>
        /// Destination features missing from the source are reported, minus the latest versions
        /// reached by upgrades. With upgrading group [A1, A2], source {A1} and destination {A2}, A2
        /// counts as an upgrade and is not listed as added.
        /// </summary>
        public IEnumerable<ControllerFeature> GetAddedFeatures(string sourceKey, string destKey)
        {
            lock (syncRoot)
            {
                List<ControllerFeature> sourceFeatures = targets[sourceKey];
                List<ControllerFeature> destFeatures = targets[destKey];
                List<ControllerFeature> upgradingSourceToDestFeatures = new List<ControllerFeature>();
                foreach (ControllerFeature f in GetUpgradingFeatures(sourceKey, destKey))
                {
                    upgradingSourceToDestFeatures.Add(f.GetLatestVersion());
                }

                return destFeatures.Except(sourceFeatures).Except(upgradingSourceToDestFeatures);
            }
        }

        /// <summary>
        /// Source features missing from the destination are reported, minus those being upgraded.
        /// In the same A1 to A2 case, A1 is not reported as removed.
        /// </summary>
        public IEnumerable<ControllerFeature> GetRemovedFeatures(string sourceKey, string destKey)
        {
            lock (syncRoot)
            {
                List<ControllerFeature> sourceFeatures = targets[sourceKey];
                List<ControllerFeature> destFeatures = targets[destKey];

                return sourceFeatures.Except(destFeatures).Except(GetUpgradingFeatures(sourceKey, destKey));
            }
        }

        /// <summary>
        /// A source feature qualifies only if the destination holds the last member of its group.
        /// With group [A1, A2, A3], source {A1} and destination {A2}, A1 is not upgrading, so it
        /// shows as removed and A2 shows as added.
        /// </summary>
        public IEnumerable<ControllerFeature> GetUpgradingFeatures(string sourceKey, string destKey)
        {
            lock (syncRoot)
            {
                List<ControllerFeature> sourceFeatures = targets[sourceKey];
                List<ControllerFeature> destFeatures = targets[destKey];
                List<ControllerFeature> upgradingSourceToDestFeatures = new List<ControllerFeature>();
                foreach (ControllerFeature f in sourceFeatures.Except(destFeatures))
                {
                    if (f != null && f.IsUpgradeable() && !f.IsLatestVersion())
                    {
                        ControllerFeature featureOfLatestVersion = f.GetLatestVersion();
                        if (destFeatures.Contains(featureOfLatestVersion))
                        {
                            upgradingSourceToDestFeatures.Add(f);
                        }
                    }
                }

                return upgradingSourceToDestFeatures;
            }
        }

        /// <summary>
        /// Unlike the other lookups, an unknown Id returns null instead of throwing.
        /// </summary>
        public ControllerFeature GetUPModuleFeature(string featureId)
        {
            ControllerFeature feature = null;
            lock (syncRoot)
            {
                UPModuleFeatures.TryGetValue(featureId, out feature);
            }

            return feature;
        }

        /// <summary>
        /// Checks against the target whose key is SuperTDB.Instance.ProductID.UniqueKey.
        /// </summary>
        public bool IsFeatureSupported(string featureID)
        {
            return IsFeatureSupported(featureID, SuperTDB.Instance.ProductID.UniqueKey);
        }

        /// <summary>
        /// Matches by Id string. An unknown uniqueKey throws KeyNotFoundException from
        /// GetControllerFeatures rather than returning false.
        /// </summary>
        public bool IsFeatureSupported(string featureID, string uniqueKey)
        {
            if (GetControllerFeatures(uniqueKey).FirstOrDefault(x => x.Id == featureID) == null)
            {
                return false;
            }

            return true;
        }

        public bool IsFeatureUpgradeable(ControllerFeature feature)
        {
            lock (syncRoot)
            {
                foreach (List<ControllerFeature> featureUpgradingGroup in featureUpgradingGroups.Values)
                {
                    if (featureUpgradingGroup.Contains(feature))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// A feature is latest if it is the last entry of any upgrading group. A group that loaded
        /// with no Feature elements makes Last() throw InvalidOperationException.
        /// </summary>
        public bool IsFeatureLatestVersion(ControllerFeature feature)
        {
            lock (syncRoot)
            {
                foreach (List<ControllerFeature> featureUpgradingGroup in featureUpgradingGroups.Values)
                {
                    if (feature.Equals(featureUpgradingGroup.Last()))
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// When several groups contain the feature, the first one in dictionary enumeration order
        /// decides the result.
        /// </summary>
        public ControllerFeature GetLatestVersion(ControllerFeature feature)
        {
            lock (syncRoot)
            {
                foreach (List<ControllerFeature> featureUpgradingGroup in featureUpgradingGroups.Values)
                {
                    if (featureUpgradingGroup.Contains(feature))
                    {
                        return featureUpgradingGroup.Last();
                    }
                }

                return feature;
            }
        }

        private void LoadFeatureConfigurationFromXML(XElement xEl)
        {
            // MergeManager receives the parsed element before any table is read from it.
            MergeManager.MergeControllerChangeInfo(xEl);
            // Target groups load first: a definition's TargetsSupported entry looks its target
            // group up by name and throws on an unknown one.
            LoadTargetGroups(xEl);
            // Definitions load next: groups refer to them by Id and throw on an unknown Id.
            // Targets in turn need the groups, including "AnyController".
            features = LoadFeatureDefinitions(xEl, "FeatureDefinition");

            // Groups load only when definitions exist, and targets only when groups exist.
            // Otherwise those tables stay empty and every target lookup throws
            // KeyNotFoundException.
            if (features.Count > 0)
            {
                LoadFeatureGroups(xEl);

                LoadFeatureUpgradingGroups(xEl);

                if (featureGroups.Count > 0)
                {
                    LoadTargetConfiguration(xEl);
                }
            }

            // UP module definitions load last. Their TargetsSupported entries also look up
            // TargetGroups.
            UPModuleFeatures = LoadFeatureDefinitions(xEl, "UPModuleFeatures");
        }

        /// <summary>
        /// All FeatureGroups sections are read. A duplicate group Name makes Dictionary.Add throw
        /// ArgumentException, and a missing Name attribute throws NullReferenceException.
        /// </summary>
        private void LoadFeatureGroups(XElement xEl)
        {
            var featureGroupsRoots = xEl.Elements("FeatureGroups");

            if (featureGroupsRoots != null && featureGroupsRoots.Count() > 0)
            {
                foreach (XElement xGroup in featureGroupsRoots.Elements("FeatureGroup"))
                {
                    var currGroupName = xGroup.Attribute("Name").Value;
                    var currGroupList = LoadFeatureList(xGroup);
                    featureGroups.Add(currGroupName, currGroupList);
                }
            }
        }

        private void LoadFeatureUpgradingGroups(XElement xEl)
        {
            var featureUpgradingGroupsRoots = xEl.Elements("FeatureUpgradingGroups");

            if (featureUpgradingGroupsRoots != null && featureUpgradingGroupsRoots.Count() > 0)
            {
                foreach (XElement xGroup in featureUpgradingGroupsRoots.Elements("FeatureUpgradingGroup"))
                {
                    var currGroupName = xGroup.Attribute("Name").Value;
                    var currGroupList = LoadFeatureList(xGroup);
                    featureUpgradingGroups.Add(currGroupName, currGroupList);
                }
            }
        }

        /// <summary>
        /// A duplicate Target UniqueKey throws on Add. Each target's list comes from LoadTargets,
        /// which needs the groups already loaded.
        /// </summary>
        private void LoadTargetConfiguration(XElement xEl)
        {
            var targetsRoots = xEl.Elements("Targets");

            if (targetsRoots != null && targetsRoots.Count() > 0)
            {
                foreach (XElement xTarget in targetsRoots.Elements("Target"))
                {
                    var currUniqueKey = xTarget.Attribute("UniqueKey").Value;
                    var currTargetList = LoadTargets(xTarget);

                    targets.Add(currUniqueKey, currTargetList);
                }
            }
        }

        // load the target groups which are defined in the xml config
        private void LoadTargetGroups(XElement xEl)
        {
            var targetGroupRoots = xEl.Elements("TargetGroups");

            // A TargetGroup with no Target children is not added, so a later reference to its name
            // throws in GetTargetGroupTargets.
            if (targetGroupRoots != null && targetGroupRoots.Count() > 0)
            {
                foreach (XElement xTargetGroup in targetGroupRoots.Elements("TargetGroup"))
                {
                    var targetGroupName = xTargetGroup.Attribute("Name").Value;
                    // iterate each target inside the group
                    var targetsRoots = xTargetGroup.Elements("Target");
                    if (targetsRoots != null && targetsRoots.Count() > 0)
                    {
                        List<string> targetList = new List<string>();
                        foreach (XElement xTarget in targetsRoots)
                        {
                            targetList.Add(xTarget.Attribute("UniqueKey").Value);
                        }

                        TargetGroups.Add(targetGroupName, targetList);
                    }
                }
            }
        }

        /// <summary>
        /// Union removes duplicate Ids and keeps first-seen order. With AnyController {A, B} and
        /// group X {B, C}, the target gets {A, B, C}. A missing AnyController group, or a
        /// FeatureGroup with an unknown or absent Name, throws KeyNotFoundException.
        /// </summary>
        private List<ControllerFeature> LoadTargets(XElement xEl)
        {
            List<ControllerFeature> featureList = new List<ControllerFeature>();

            // Simulator does not inherit AnyController features.
            if (!SuperTDB.IsSimulatorController(xEl.AttributeOrDefault("UniqueKey", string.Empty)))
            {
                featureList = featureList.Union(featureGroups["AnyController"]).ToList();
            }

            var featureGroupsRoots = xEl.Elements("FeatureGroup");

            foreach (XElement xGroup in featureGroupsRoots)
            {
                string featureGroup = xGroup.AttributeOrDefault("Name", string.Empty);
                featureList = featureList.Union(featureGroups[featureGroup]).ToList();
            }

            return featureList;
        }

        /// <summary>
        /// Unknown Ids throw KeyNotFoundException, and a missing Id attribute is looked up as an
        /// empty string. Repeated Ids are kept, because the list is built with Add.
        /// </summary>
        private List<ControllerFeature> LoadFeatureList(XElement xEl)
        {
            List<ControllerFeature> featureList = new List<ControllerFeature>();
            var featureRoots = xEl.Elements("Feature");

            foreach (XElement xGroup in featureRoots)
            {
                string featureId = xGroup.AttributeOrDefault("Id", string.Empty);
                featureList.Add(features[featureId]);
            }

            return featureList;
        }

        /// <summary>
        /// Returns the ControllerFeature definitions of a category based on a given XElement value
        /// </summary>
        /// <param name="xEl">The XElement used to load ControllerFeature</param>
        /// <param name="featureCategory">The name of the element holding the feature definitions</param>
        /// <returns>A dictionary of features from the xml file made available to the manager for use</returns>
        private Dictionary<string, ControllerFeature> LoadFeatureDefinitions(XElement xEl, string featureCategory)
        {
            Dictionary<string, ControllerFeature> returnDic = new Dictionary<string, ControllerFeature>();

            var featureDefinitionsRoot = xEl.Elements(featureCategory);

            if (featureDefinitionsRoot != null && featureDefinitionsRoot.Count() > 0)
            {
                foreach (XElement featureDef in featureDefinitionsRoot.Elements("Feature"))
                {
                    var currId = featureDef.Attribute("Id").Value;
                    var currConverterId = featureDef.Attribute("ConverterId").Value;
                    var currConfigurable = bool.Parse(featureDef.Attribute("Configurable").Value);
                    List<System.Guid> targetObjs = new List<System.Guid>();

                    foreach (XElement targetObj in featureDef.Elements("CIPObjects").Elements("CIPObject"))
                    {
                        System.Guid guidObj = new System.Guid(targetObj.Attribute("Guid").Value);
                        targetObjs.Add(guidObj);
                    }

                    List<string> targetsSupported = new List<string>();

                    foreach (XElement targetSupported in featureDef.Elements("TargetsSupported").Elements("TargetGroup"))
                    {
                        targetsSupported = targetsSupported.Union(GetTargetGroupTargets(targetSupported.Attribute("Name").Value)).ToList();
                    }

                    ControllerFeature ft = new ControllerFeature(currId, currConverterId, currConfigurable, targetObjs, targetsSupported);

                    returnDic.Add(currId, ft);
                }
            }

            return returnDic;
        }
    }
}
