using LORLEVEX.Utilities;
using System.Globalization;

namespace LORLEVEX.OperationComponents
{
    /// <summary>
    /// Extension functions for working with info objects
    /// </summary>
    public static class WorkflowInfoExtensions
    {
        const string s_TargetDifferencesTitle = @"TargetDifferencesTitle";
        const string s_Disable_TryCreateFromPreviousConnection = @"Disable_TryCreateFromPreviousConnection";
        const string s_BrowseNodeInfo = @"BrowseNodeInfo";
        const string s_MergeDataInfo = @"MergeDataInfo";
        const string s_ImportFileName = @"ImportFileName";
        const string s_ExportFileName = @"ExportFileName";
        const string s_SignatureMatch = @"SignatureMatch";
        const string s_CompareTargetHeaderText = @"CompareTargetHeaderText";

        /// <summary>
        /// Get the target differences title
        /// </summary>
        public static string GetTargetDifferencesTitle(this WorkflowInfo info)
        {
            // A missing key or a value that is not a LocalizedString gives an empty string, never
            // null.
            info.ValueSet.TryGetValue(s_TargetDifferencesTitle, out object title);
            string nullableString = (title as LocalizedString)?.BestUIString;
            return nullableString ?? string.Empty;
        }

        /// <summary>
        /// Set the target differences title
        /// </summary>
        public static void SetTargetDifferencesTitle(this WorkflowInfo info, string title)
        {
            var localizedText = new LocalizedString();
            // The title is stored only under the invariant culture.
            localizedText.Strings[CultureInfo.InvariantCulture.LCID] = title;

            info.ValueSet[s_TargetDifferencesTitle] = localizedText;
        }

        /// <summary>
        /// Get the target compare header text
        /// </summary>
        public static string GetCompareTargetHeaderText(this WorkflowInfo info)
        {
            // Returns an empty string when the key is missing or holds another type.
            info.ValueSet.TryGetValue(s_CompareTargetHeaderText, out object text);
            string nullableString = (text as LocalizedString)?.BestUIString;
            return nullableString ?? string.Empty;
        }

        /// <summary>
        /// Set the target compare header text
        /// </summary>
        public static void SetCompareTargetHeaderText(this WorkflowInfo info, string compareOptionsText)
        {
            var localizedText = new LocalizedString();
            // Stored only under the invariant culture, like the target differences title.
            localizedText.Strings[CultureInfo.InvariantCulture.LCID] = compareOptionsText;

            info.ValueSet[s_CompareTargetHeaderText] = localizedText;
        }

        /// <summary>
        /// Get if we skip try to create from previous connection or not.
        /// </summary>
        public static bool GetSkipTryCreateFromPreviousConnection(this WorkflowInfo info)
        {
            // Only the presence of the key counts; its stored value is never read.
            return info.ValueSet.ContainsKey(s_Disable_TryCreateFromPreviousConnection);
        }


        /// <summary>
        /// Set if we skip try to create from previous connection or not.
        /// </summary>
        public static void SetSkipTryCreateFromPreviousConnection(this WorkflowInfo info, bool skipTryCreateFromPreviousConnection)
        {
            if (skipTryCreateFromPreviousConnection)
            {
                info.ValueSet[s_Disable_TryCreateFromPreviousConnection] = true.ToString();
            }
            else
            {
                // Clearing removes the key, because any stored value would still mean skip.
                info.ValueSet.Remove(s_Disable_TryCreateFromPreviousConnection);
            }
        }

        /// <summary>
        /// Initialize a subroutine and all its children
        /// </summary>
        /// <param name="subroutine">The subroutine to initialize</param>
        /// <param name="configuration">The configuration</param>
        public static void InitializeRecursive(this IWorkflowSubroutine subroutine, IWorkflowConfiguration configuration)
        {
            // Breadth-first: each composite queues its children before it is itself initialized.
            System.Collections.Generic.Queue<IWorkflowSubroutine> subroutines = new System.Collections.Generic.Queue<IWorkflowSubroutine>();
            subroutines.Enqueue(subroutine);
            while (subroutines.Count > 0)
            {
                IWorkflowSubroutine nextTarget = subroutines.Dequeue();
                // Determine if we need to requeue any children
                if (nextTarget is CompositeRoutine compositeTarget)
                {
                    foreach (IWorkflowSubroutine child in compositeTarget.Subroutines)
                    {
                        subroutines.Enqueue(child);
                    }
                }
                // Place Holders , no real node here
                nextTarget.Initialize(configuration, null);
            }
        }

        /// <summary>
        /// Get the browse node info, make sure that it is managed.
        /// </summary>
        public static CreateNodeInfo GetBrowseNodeInfo(this WorkflowInfo info)
        {
            info.ValueSet.TryGetValue(s_BrowseNodeInfo, out object browseNodeInfo);
            return browseNodeInfo as CreateNodeInfo;
        }

        /// <summary>
        /// Sets the browse node info, make sure that it is managed.
        /// </summary>
        public static void SetBrowseNodeInfo(this WorkflowInfo info, CreateNodeInfo browseNodeInfo)
        {
            // Null removes the key, so the getter returns null again rather than a stale value.
            if (browseNodeInfo.IsNull())
            {
                info.ValueSet.Remove(s_BrowseNodeInfo);
            }
            else
            {
                info.ValueSet[s_BrowseNodeInfo] = browseNodeInfo;
            }
        }

        /// <summary>
        /// Gets the Merge data info, make sure that it is managed.
        /// </summary>
        public static MergeDataInfo GetMergeDataInfo(this WorkflowInfo info)
        {
            info.ValueSet.TryGetValue(s_MergeDataInfo, out object info2);
            return info2 as MergeDataInfo;
        }

        /// <summary>
        /// Sets the Merge data info, make sure that it is managed.
        /// </summary>
        public static void SetMergeDataInfo(this WorkflowInfo info, MergeDataInfo mergeDataInfo)
        {
            if (mergeDataInfo.IsNull())
            {
                info.ValueSet.Remove(s_MergeDataInfo);
            }
            else
            {
                info.ValueSet[s_MergeDataInfo] = mergeDataInfo;
            }
        }

        /// <summary>
        /// Gets the import file name.
        /// </summary>
        public static string GetImportFileName(this WorkflowInfo info)
        {
            info.ValueSet.TryGetValue(s_ImportFileName, out object info2);
            return info2 as string;
        }

        /// <summary>
        /// Sets the import file name
        /// </summary>
        public static void SetImportFileName(this WorkflowInfo info, string importFileName)
        {
            if (importFileName.IsNull())
            {
                info.ValueSet.Remove(s_ImportFileName);
            }
            else
            {
                info.ValueSet[s_ImportFileName] = importFileName;
            }
        }

        /// <summary>
        /// Gets the export file name.
        /// </summary>
        public static string GetExportFileName(this WorkflowInfo info)
        {
            info.ValueSet.TryGetValue(s_ExportFileName, out object info2);
            return info2 as string;
        }

        /// <summary>
        /// Sets the export file name
        /// </summary>
        public static void SetExportFileName(this WorkflowInfo info, string exportFileName)
        {
            if (exportFileName.IsNull())
            {
                info.ValueSet.Remove(s_ExportFileName);
            }
            else
            {
                info.ValueSet[s_ExportFileName] = exportFileName;
            }
        }

        /// <summary>
        /// Gets the signature match result.
        /// </summary>
        public static SignatureMatch GetSignatureMatch(this WorkflowInfo info)
        {
            info.ValueSet.TryGetValue(s_SignatureMatch, out object match);
            return match as SignatureMatch;
        }

        /// <summary>
        /// Sets the signature match result.
        /// </summary>
        public static void SetSignatureMatch(this WorkflowInfo info, SignatureMatch signatureMatch)
        {
            if (signatureMatch.IsNull())
            {
                info.ValueSet.Remove(s_SignatureMatch);
            }
            else
            {
                info.ValueSet[s_SignatureMatch] = signatureMatch;
            }
        }
    }
}
