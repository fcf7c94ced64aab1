/*
 * Exposes two selection lists for the rating table of the node's primary module, duty modes and
 * special types, each as a dictionary from selection-data object to display name, plus the active
 * entry of each. RefreshData rebuilds both; the active entry is found by matching the module's
 * current full rating data, then picking the dictionary key with the same rating code and options.
 * Without a primary module the lists are empty and both selections are null.
 */
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Utilities;
using System.Collections.Generic;
using System.Linq;

namespace LORLEVEX.DefaultPresentationBuilders.DpiNode
{
    public class RatingManagementHelper
    {
        private IDpiNode m_dpiNode;

        private object m_selectedRatingOption;
        /// <summary>
        /// Keyed by DutySelectionData, valued by duty mode name; filled by
        /// UpdateSelectedSpecialTypes.
        /// </summary>
        private Dictionary<object, string> m_ratingOptions;

        private object m_selectedSpecialTypeOption;
        /// <summary>
        /// Keyed by SpecialTypeSelectionData, valued by special type name; filled by
        /// UpdateRatingOptions.
        /// </summary>
        private Dictionary<object, string> m_specialTypeOptions;

        public object SelectedRatingOption
        {
            get
            {
                return m_selectedRatingOption;
            }
        }

        public Dictionary<object, string> RatingOptions
        {
            get
            {
                return m_ratingOptions;
            }
        }

        public object SelectedSpecialTypeOption
        {
            get
            {
                return m_selectedSpecialTypeOption;
            }
        }

        public Dictionary<object, string> SpecialTypeOptions
        {
            get
            {
                return m_specialTypeOptions;
            }
        }

        public RatingManagementHelper(IDpiNode dpiNode)
        {
            m_dpiNode = dpiNode;
            // Fills all four fields so the properties are usable right after construction.
            RefreshData();
        }

        #region DutySelection
        
        public FullRatingData GetCurrentFullRatingData()
        {
            if (GetDpiRatingManagement().IsNotNull())
            {
                return GetDpiRatingManagement().Data.Value;
            }
            return null;
        }

        public IDpiRatingManagement GetDpiRatingManagement()
        {
            // The null-conditional ends the whole chain, so a node with no primary module yields
            // null rather than throwing.
            return m_dpiNode.PrimaryModule?.RatingTable.RatingManagement;
        }

        public void RefreshData()
        {
            UpdateRatingOptions();
            UpdateSelectedSpecialTypes();
        }

        private DutySelectionData GetCurrentDutySelectionData(FullRatingData fullRatingData)
        {

            // Returns the first duty mode whose rating data equals the given data, or null when
            // none does, including when the list is empty.
            return GetDutyModesForRating().FirstOrDefault(x => x.RatingData.Equals(fullRatingData));
        }

        private Dictionary<string, DutySelectionData> GetDutySelectionOptionsDictionary()
        {

            // ToDictionary throws if two duty modes share a name.
            return GetDutyModesForRating().ToDictionary(x => x.DutyModeName);
        }

        private List<DutySelectionData> GetDutyModesForRating()
        {
            if (GetDpiRatingManagement().IsNotNull())
            {
                using (TaskToken token = new TaskToken())
                {
                    return GetDpiRatingManagement().GetDutyModesForRating(token);
                }
            }
            else
            {
                return new List<DutySelectionData>();
            }

        }

        private void UpdateSelectedSpecialTypes()
        {

            m_ratingOptions = SwapValueAndKeyDictionary(GetDutySelectionOptionsDictionary());

            // GetDutyModesForRating is queried again here, so the matched object is not the key
            // instance; FindRatingDataMatchInDictionary returns the stored key so the selection is
            // one of the dictionary's keys.
            m_selectedRatingOption = GetCurrentDutySelectionDataFromDictionary(m_ratingOptions);
        }

        private object GetCurrentDutySelectionDataFromDictionary(Dictionary<object, string> dictionary)
        {

            DutySelectionData dutySelectionData = GetCurrentDutySelectionData(GetCurrentFullRatingData());
            if (dutySelectionData.IsNotNull())
            {
                return FindRatingDataMatchInDictionary(dutySelectionData, dictionary);
            }

            return null;
        }
        #endregion

        #region SpecialType
        private SpecialTypeSelectionData GetCurrentSpecialTypeSelectionData(FullRatingData fullRatingData)
        {
            return GetSpecialTypesForDutyMode().FirstOrDefault(x => x.RatingData.Equals(fullRatingData));
        }

        private Dictionary<string, SpecialTypeSelectionData> GetSpecialTypesDictionary()
        {
            return GetSpecialTypesForDutyMode().ToDictionary(x => x.SpecialTypeName);
        }

        private List<SpecialTypeSelectionData> GetSpecialTypesForDutyMode()
        {
            if (GetDpiRatingManagement().IsNotNull())
            {
                using (TaskToken token = new TaskToken())
                {
                    return GetDpiRatingManagement().GetSpecialTypesForDutyMode(token);
                }
            }
            else
            {
                return new List<SpecialTypeSelectionData>();
            }

        }

        private void UpdateRatingOptions()
        {

            m_specialTypeOptions = SwapValueAndKeyDictionary(GetSpecialTypesDictionary());

            m_selectedSpecialTypeOption = GetCurrentSpecialTypeSelectionDataFromDictionary(m_specialTypeOptions);
        }

        private object GetCurrentSpecialTypeSelectionDataFromDictionary(Dictionary<object, string> dictionary)
        {

            // When the current rating data matches no special type, the selection stays null.
            SpecialTypeSelectionData specialTypeSelectionData = GetCurrentSpecialTypeSelectionData(GetCurrentFullRatingData());
            if (specialTypeSelectionData.IsNotNull())
            {
                return FindRatingDataMatchInDictionary(specialTypeSelectionData, dictionary);
            }

            return null;
        }
        #endregion

        #region misc
        private Dictionary<object, string> SwapValueAndKeyDictionary<T>(Dictionary<string, T> dictionary)
        {
            // Turns name-to-data into data-to-name. Example: {"A": d1, "B": d2} becomes {d1: "A",
            // d2: "B"}.
            return dictionary.ToDictionary(kvp => (object)kvp.Value, kvp => kvp.Key);
        }

        private bool RatingDataCompare(IRatingData ratingData0, IRatingData ratingData1)
        {
            // Two entries count as the same when both rating code and rating options match,
            // whatever their other fields hold.
            return (ratingData0.RatingData.RatingCode == ratingData1.RatingData.RatingCode &&
                    ratingData0.RatingData.RatingOptions == ratingData1.RatingData.RatingOptions);
        }

        private object FindRatingDataMatchInDictionary(IRatingData ratingData, Dictionary<object, string> dictionary)
        {
            // Linear scan in dictionary order; the first matching key wins, and null comes back
            // when none matches.
            foreach (var item in dictionary)
            {
                if (RatingDataCompare((IRatingData)item.Key, ratingData))
                {
                    return item.Key;
                }
            }

            return null;
        }
        #endregion
    }
}
