/*
 * Checks the lower and upper limits of each trimpot in the trimpot configuration object and turns
 * every failed check into a feature-page build error. The constructor fetches the configuration
 * once. Execute first asks whether the selected device supports trimpots. ValidateTrimpotConfig
 * then collects slot and description pairs, and GenerateBuildErrorFormat maps each pair to an
 * error whose path names the slot. Execute gives null when trimpots are unsupported, and otherwise
 * a list that may be empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using Globalization = SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    [Export(typeof(ICCWBuildTask))]
    public class TrimpotBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// One failure found by ValidateTrimpotConfig: slot is zero-based (the slot ID minus one)
        /// and errorDes is the formatted message naming the channel.
        /// </summary>
        public struct TrimpotErrorDes
        {
            public int slot;
            public string errorDes;
        }

        #region "Member Variables "
        /// <summary>
        /// Set once in the constructor and may be null; Execute and ValidateTrimpotConfig both
        /// check it before reading the trimpots.
        /// </summary>
        private TrimPot trimPot;
        #endregion

        #region "Constructors "
        /// <summary>
        /// Default Constructor for Trimpot Module Build Task
        /// </summary>
        public TrimpotBuildTask()
            : base()
        {
            // The as cast yields null rather than throwing when the returned object is not a
            // TrimPot, which leaves the task with nothing to validate.
            trimPot = (BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_TrimPot) as TrimPot);
        }

        /// <summary>
        /// check if trimpot is supported current selected device
        /// </summary>
        /// <returns></returns>
        private bool IsTrimPotSupported()
        {
            return BuildTaskHelper.IsTrimportSupported();
        }

        #endregion

        #region "Methods "

        public override List<Micro800BuildError> Execute()
        {
            //when trimpot is support on current selected device
            //do the validation in keil creeek start-up build
            if (!IsTrimPotSupported())
            {
                // Unsupported devices get null rather than an empty list, so callers of Execute
                // have to handle both results.
                return null;
            }

            List<Micro800BuildError> listErrors = new List<Micro800BuildError>();

            List<TrimpotErrorDes> listTrimpotErrors = null;
            // The out list is only read when validation fails, and then it holds at least one
            // entry, so GenerateBuildErrorFormat returns a non-empty list here.
            if ((trimPot != null) && (!ValidateTrimpotConfig(out listTrimpotErrors)))
            {
                List<Micro800BuildError> listError = GenerateBuildErrorFormat(listTrimpotErrors);
                if (listError != null && listError.Count > 0)
                {
                    listErrors.AddRange(listError);
                }
            }

            return listErrors;
        }

        /// <summary>
        /// generate the build error format for trimpot errors
        /// </summary>
        /// <param name="errorLists"></param>
        /// <returns></returns>
        private List<Micro800BuildError> GenerateBuildErrorFormat(List<TrimpotErrorDes> errorLists)
        {
            // Null or empty input gives null, not an empty list.
            if ((errorLists == null) || ((errorLists != null) && (errorLists.Count == 0)))
            {
                return null;
            }

            List<Micro800BuildError> listErrors = new List<Micro800BuildError>();
            foreach (TrimpotErrorDes error in errorLists)
            {
                FeaturePageBuildError err = new FeaturePageBuildError();
                err.Type = CCWBuildErrorType.Error;
                err.Description = error.errorDes;
                // Example: slot 1 gives "Slot1." followed by the CAT_UPInstance value. The slot is
                // already zero-based here, and the category set below is GUID_TrimPot, not the one
                // used in the path.
                err.ErrorPath = string.Format("{0}{1}.{2}", "Slot",error.slot
                    , SuperTDBConstants.CAT_UPInstance);
                err.FeatureCategory = SuperTDBConstants.GUID_TrimPot;

                listErrors.Add(err);
            }

            return listErrors;
        }

        /// <summary>
        /// Returns true only when no check adds an error; trimpotErrors is always a fresh list,
        /// even when trimPot is null or holds no trimpots.
        /// </summary>
        private bool ValidateTrimpotConfig(out List<TrimpotErrorDes> trimpotErrors)
        {
            trimpotErrors = new List<TrimpotErrorDes>();
            if (trimPot != null)
            {
                foreach (TrimPotData trimPotData in trimPot.TrimPots)
                {
                    if (trimPotData != null)
                    {
			            string szLimitErrorInfo = string.Empty;
                        TrimpotErrorDes error;
                        // One struct value serves all checks of a channel; since List.Add copies a
                        // struct, each added entry keeps the description set just before it.
                        error = new TrimpotErrorDes();
                        // The slot ID taken from the trimpot ID is shifted to zero-based, while
                        // channelID goes into the message unchanged.
                        int slotID = TrimPotData.GetSlotID(trimPotData.ID) - 1;
                        byte channelID = TrimPotData.GetChannelID(trimPotData.ID);

                        // The lower limit is checked on its own first, and only if it passes is it
                        // checked against the upper limit with the flag true, so a channel reports
                        // at most one lower-side error.
                        if (!TrimpotValidation.ValidateLowerLimit(trimPotData.LowerLimit, out szLimitErrorInfo))
                        {
                            error.slot = slotID;
                            error.errorDes = string.Format(Globalization.DataAndMetadataRes.TrimpotBuildErrorDescription,
                                                        channelID, szLimitErrorInfo);

                            trimpotErrors.Add(error);
                        }
                        else if (!TrimpotValidation.ValidateLimitsMixture(trimPotData.LowerLimit, trimPotData.UpperLimit,
                                                                                true, out szLimitErrorInfo))
                        {
                            error.slot = slotID;
                            error.errorDes = string.Format(Globalization.DataAndMetadataRes.TrimpotBuildErrorDescription,
                                          channelID, szLimitErrorInfo);

                            trimpotErrors.Add(error);        
                        }

                        
                        // The upper limit follows the same pattern with the flag false, regardless
                        // of the lower-side result, so one channel can add up to two errors.
                        if (!TrimpotValidation.ValidateUpperLimit(trimPotData.UpperLimit, out szLimitErrorInfo))
                        {
                            error.slot = slotID;
                            error.errorDes = string.Format(Globalization.DataAndMetadataRes.TrimpotBuildErrorDescription,
                                                          channelID, szLimitErrorInfo);
                            trimpotErrors.Add(error);
                        }
                        else if (!TrimpotValidation.ValidateLimitsMixture(trimPotData.LowerLimit, trimPotData.UpperLimit,
                                                                                 false, out szLimitErrorInfo))
                        {
                            error.slot = slotID;
                            error.errorDes = string.Format(Globalization.DataAndMetadataRes.TrimpotBuildErrorDescription,
                                         channelID, szLimitErrorInfo);

                            trimpotErrors.Add(error);
                        }
                        
                    }
                }
            }

            return trimpotErrors.Count == 0;


        }
        #endregion
    }
}
