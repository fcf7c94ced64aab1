using System;
using System.Collections.Generic;
using System.Linq;
using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;


namespace LORLEVEX.Model.DSI.Node
{
    /// <summary>
    /// Contains lists of the feature IDs to hide, modules to map according to code range matching *.Trim.xml configuration file.
    /// </summary>
    public class DsiXmlLimiting : FreezableBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets (when unfrozen) the brand code for the connection.
        /// </summary>	
        public DraroVioBrandCode Brand
        {
            get
            {
                return m_brand;
            }

            set
            {
                FailIfImmutable();
                m_brand = value;
            }
        }

        /// <summary>
        /// Gets the collection describing the range of ID's for accessory modules.  May be empty set
        /// if no accessory modules are supported by the limiting.
        /// </summary>
        public ModuleIdRangeSet AccessoryModules
        {
            get
            {
                return m_accessoryModules;
            }
        }

        /// <summary>
        /// Gets the collection of text strings used for sorting catalog.
        /// </summary>
        public TextStrings TextStrings
        {
            get
            {
                return m_textStrings;
            }
        }

        /// <summary>
        /// Gets a reference to the collection of device IDs to hide.
        /// Device IDs are concatenated as: unsigned short DeviceId = (ConfigCode &lt;&lt; 8) | FamilyCode where rightmost is LSB <para />
        /// Wild cards or ranges of family / config are excluded.
        /// </summary>
        public ISet<ushort> HiddenDevices
        {
            get
            {
                return m_hiddenDevices;
            }
        }

        /// <summary>
        /// Gets the mapping of driver codes (e.g., 530) to module ID ranges to be hosted in RSDrive.
        /// </summary>
        public IDictionary<DsiDriverCode, ModuleIdRangeSet> DriverCodeToIdRange
        {
            get
            {
                return m_driverCodeToIdRange;
            }
        }

        /// <summary>
        /// Gets the collection of defined technology-fieldbus sets for catalog organizations.
        /// </summary>
        public IList<CatalogOrganizationSet> CatalogOrganizationSets
        {
            get
            {
                return m_catalogOrganizationSets;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns true if and only if the <paramref name="id"/> is in the Hidden
        /// Device list.
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool IsDeviceHidden(DsiId id)
        {
            // Packs the ID as (ConfigCode << 8) | FamilyCode; for example config 0x02 and family
            // 0x15 give 0x0215. This must match the packing used when filling HiddenDevices.
            ushort deviceId = (ushort)(id.FamilyCode + (id.ConfigCode << 8));
            return m_hiddenDevices.Contains(deviceId);
        }

        /// <summary>
        /// Tries to get a catalog classification list by searching for an applicable
        /// catalog organization which would contain the <paramref name="id"/>, then 
        /// returns the array of strings which would describe the catalog hierarchy for
        /// that <paramref name="id"/>.
        /// </summary>
        /// <param name="id">Identifies the device of interest.</param>
        /// <param name="classificationList">Returns an array of strings describing how
        /// the catalog would contain the <paramref name="id"/>, if found.</param>
        /// <returns>True if and only if a classification is found for the <paramref name="id"/>.</returns>
        internal bool Try_GetCatalogClassification(DsiId id, out string[] classificationList)
        {
            // Stays null unless a match is found.
            classificationList = null;

            var classList = new List<string>();

            // Top-level sets are tried in list order, and the first one that contains the ID
            // decides the result.
            foreach (var set in m_catalogOrganizationSets)
            {
                if (TryGetCatalogClassificationRecursive(set, id, classList))
                {
                    classificationList = classList.ToArray();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Recursively checks to see if the current set matches the id.
        /// Collects a "classification" list as it searches.  If a match is found,
        /// returns the classification list.
        /// </summary>
        /// <param name="set"></param>
        /// <param name="id"></param>
        /// <param name="classificationList"></param>
        /// <returns></returns>
        private static bool TryGetCatalogClassificationRecursive(CatalogOrganizationSet set, DsiId id,
            List<string> classificationList)
        {
            // A matching set adds its group name even when that name is empty, so the last entry
            // can be blank.
            if (set.RangeSet.IsIdInRange(id))
            {
                classificationList.Add(set.GroupName);
                return true;
            }

            // Sets with no name are searched but add no level to the path.
            if (set.GroupName.HasContent())
            {
                classificationList.Add(set.GroupName);
            }

            foreach (var childSet in set.Children)
            {
                if (TryGetCatalogClassificationRecursive(childSet, id, classificationList))
                {
                    return true;
                }
            }

            // Backtracks. The name pushed above is popped, so a failed branch leaves the list
            // exactly as it was before.
            if (set.GroupName.HasContent())
            {
                classificationList.RemoveAt(classificationList.Count - 1);
            }
            return false;
        }

        #endregion

        #region Protected Methods

        /// <inheritdoc />
        protected override void OnFrozen()
        {
            // Every owned collection is frozen or wrapped read-only too, so a frozen limiting
            // cannot be changed through any of its properties.
            base.OnFrozen();
            m_accessoryModules.Freeze();
            TextStrings.Freeze();
            // Collections are wrapped before their elements are frozen; the loops below read
            // through the read-only wrappers.
            m_hiddenDevices = m_hiddenDevices.AsReadOnly();
            m_driverCodeToIdRange = m_driverCodeToIdRange.AsReadOnly();
            m_catalogOrganizationSets = m_catalogOrganizationSets.AsReadOnly();

            foreach (var moduleIdRange in m_driverCodeToIdRange.Values)
            {
                moduleIdRange.Freeze();
            }

            foreach (var set in m_catalogOrganizationSets)
            {
                set.Freeze();
            }
        }

        /// <inheritdoc />
        public override IFreezable CloneUnfrozen()
        {
            // The brand and the single-object members are set in the initializer, while the
            // collections are filled afterwards through their getters.
            var clone = new DsiXmlLimiting
            {
                Brand = Brand,
                m_accessoryModules = (ModuleIdRangeSet)AccessoryModules.CloneUnfrozen(),
                m_textStrings = (TextStrings)TextStrings.CloneUnfrozen()
            };

            clone.HiddenDevices.AddRange(HiddenDevices);

            // Each range set is cloned on its own so the copy can be edited without touching the
            // frozen original.
            clone.DriverCodeToIdRange.AddRange(DriverCodeToIdRange.Select(a => new KeyValuePair<DsiDriverCode, ModuleIdRangeSet>(
                a.Key,
                (ModuleIdRangeSet)a.Value.CloneUnfrozen())));
            clone.CatalogOrganizationSets.AddRange(CatalogOrganizationSets.Select(a => (CatalogOrganizationSet)a.CloneUnfrozen()));
            return clone;
        }

        #endregion

        #region Private

        private DraroVioBrandCode m_brand = (DraroVioBrandCode)0;

        private ModuleIdRangeSet m_accessoryModules = new ModuleIdRangeSet();

        private TextStrings m_textStrings = new TextStrings();

        private ISet<ushort> m_hiddenDevices = new HashSet<ushort>();

        private IDictionary<DsiDriverCode, ModuleIdRangeSet> m_driverCodeToIdRange = new Dictionary<DsiDriverCode, ModuleIdRangeSet>();

        private IList<CatalogOrganizationSet> m_catalogOrganizationSets = new List<CatalogOrganizationSet>();

        #endregion
    }

    /// <summary>
    /// Represents an individual range of module identifiers.
    /// This can use identify a range of module family codes and a specific brand code.
    /// </summary>
    public class ModuleIdRange : FreezableBase
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets (when unfrozen) the family code range for the range.
        /// </summary>
        public ValueRange FamilyCode
        {
            get
            {
                return m_familyCode;
            }

            set
            {
                Guard.ArgumentNotNull(value, "value");

                FailIfImmutable();
                m_familyCode = value;
            }
        }

        /// <summary>
        /// Gets or sets (when unfrozen) the brand to be used for this module.
        /// </summary>
        public DraroVioBrandCode Brand
        {
            get
            {
                return m_brand;
            }

            set
            {
                FailIfImmutable();
                m_brand = value;
            }
        }

        #endregion

        #region Public Methods

        /// <see cref="IsFamilyInRange(byte)"/>.
        public bool IsInRange(DraroVioId id)
        {
            // The brand must match exactly as well as the family; IsFamilyInRange skips the brand
            // check.
            return id.BrandCode == m_brand && FamilyCode.IsInRange(id.FamilyCode);
        }

        /// <summary>
        /// Gets bool indicating if the specified module family is included in the range.
        /// </summary>
        /// <param name="family">Module family code value.</param>
        /// <returns><see lang="true"/> if module family code is in range, otherwise <see lang="false"/>.</returns>
        public bool IsFamilyInRange(byte family)
        {
            return FamilyCode.IsInRange(family);
        }

        /// <inheritdoc />
        public override IFreezable CloneUnfrozen()
        {
            // The ValueRange is shared rather than copied, since it has no public setters.
            return new ModuleIdRange
            {
                FamilyCode = FamilyCode,
                Brand = Brand
            };
        }

        #endregion

        #region Private

        /// <summary>
        /// The default range has Min 255 and Max 0, so it contains no value until a real range is
        /// assigned.
        /// </summary>
        private ValueRange m_familyCode = new ValueRange(255, 0);

        private DraroVioBrandCode m_brand = (DraroVioBrandCode)0;

        #endregion
    }

    /// <summary>
    /// Represents a list of ranges and provides methods determine if an ID is included.
    /// </summary>
    public class ModuleIdRangeSet : FreezableBase
    {
        #region Public Properties

        /// <summary>
        /// Gets a collection of ranges; order has no importance and duplicates are allowed.
        /// </summary>
        public IList<ModuleIdRange> Ranges
        {
            get
            {
                return m_ranges;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Gets bool indicating if the specified ID is included in the set.
        /// </summary>
        /// <param name="id">Module ID.</param>
        /// <returns><see lang="true"/> if ID is in set, otherwise <see lang="false"/>.</returns>
        public bool IsIdInRange(DraroVioId id)
        {
            // Order does not matter; the first range that matches ends the search, and an empty
            // set matches nothing.
            foreach (var range in Ranges)
            {
                if (range.IsInRange(id))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets bool indicating if the specified module family is in a range value.
        /// This method ignores the brand code.
        /// </summary>
        /// <param name="family">Module family code value.</param>
        /// <returns><see lang="true"/> if module family code is in range, otherwise <see lang="false"/>.</returns>
        public bool IsFamilyInRange(byte family)
        {
            foreach (var range in Ranges)
            {
                if (range.IsFamilyInRange(family))
                {
                    return true;
                }
            }

            return false;
        }

        #endregion

        #region Protected Methods

        /// <inheritdoc />
        protected override void OnFrozen()
        {
            base.OnFrozen();
            // Wrapping first makes the Ranges loop below read through the read-only list.
            m_ranges = m_ranges.AsReadOnly();

            foreach (var range in Ranges)
            {
                range.Freeze();
            }
        }

        #endregion

        #region Private

        private IList<ModuleIdRange> m_ranges = new List<ModuleIdRange>();

        #endregion

        /// <inheritdoc />
        public override IFreezable CloneUnfrozen()
        {
            // Each range is cloned into a new list so the clone is unfrozen all the way down.
            return new ModuleIdRangeSet { m_ranges = new List<ModuleIdRange>(m_ranges.Select(a => (ModuleIdRange)a.CloneUnfrozen())) };
        }
    }

    /// <summary>
    /// Holds the text strings used for sorting catalog.
    /// </summary>
    public class TextStrings : FreezableBase
    {
        #region Public Methods

        /// <summary>
        /// Tries to get the specified text based on the specified ID.
        /// </summary>
        /// <param name="idText">The ID for which to retrieve the text.</param>
        /// <param name="text">Text for the specified Identifier.</param>
        /// <returns><see langword="true"/> if the corresponding text was found, else <see langword="false"/>.</returns>
        public bool TryGetText(string idText, out string text)
        {
            // Uses the UI culture rather than the formatting culture.
            int lcid = System.Globalization.CultureInfo.CurrentUICulture.LCID;
            return TryGetText(idText, lcid, out text);
        }

        /// <summary>
        /// Returns the specified text based on the specified ID.  Like above, but uses explicit
        /// locale ID "langid" to search for the idText.
        /// </summary>
        /// <param name="idText"></param>
        /// <param name="lcid"></param>
        /// <param name="text"></param>
        /// <returns></returns>
        public bool TryGetText(string idText, int lcid, out string text)
        {
            text = string.Empty;
            SortedList<int, string> textOptions;
            if (!m_strings.TryGetValue(idText, out textOptions))
            {
                return false;
            }

            // Fallback order: exact LCID, then its neutral LCID, then LCID 9, then the entry with
            // the lowest LCID (SortedList keeps keys in order).
            if (!textOptions.TryGetValue(lcid, out text))
            {
                if (!textOptions.TryGetValue(lcid.GetNeutralLcid(), out text))
                {
                    if (!textOptions.TryGetValue(9, out text))
                    {
                        text = textOptions.Values.FirstOrDefault();
                    }
                }
            }

            // Also returns false when an entry is found but its text is empty or null.
            return !string.IsNullOrEmpty(text);
        }

        /// <summary>
        /// Adds the text string for the specified LCID and id to the collection.
        /// </summary>
        /// <param name="idText"></param>
        /// <param name="lcid"></param>
        /// <param name="text"></param>
        public void Add(string idText, int lcid, string text)
        {
            // Duplicate LCIDs for the same ID make SortedList.Add throw.
            FailIfImmutable();
            SortedList<int, string> textOptions;
            if (!m_strings.TryGetValue(idText, out textOptions))
            {
                textOptions = new SortedList<int, string>();
                m_strings[idText] = textOptions;
            }

            textOptions.Add(lcid, text);
        }

        public override IFreezable CloneUnfrozen()
        {
            TextStrings clone = new TextStrings();

            foreach (var kvp in m_strings)
            {
                // Every text table is rebuilt so the clone shares no mutable lists with the
                // original.
                var clonedOptions = new SortedList<int, string>();

                clone.m_strings[kvp.Key] = clonedOptions;

                foreach (var option in kvp.Value)
                {
                    clonedOptions.Add(option.Key, option.Value);
                }
            }

            return clone;
        }
        #endregion

        #region Private

        private Dictionary<string, SortedList<int, string>> m_strings = new Dictionary<string, SortedList<int, string>>();

        #endregion
    }
}
