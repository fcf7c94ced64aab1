#define CODE_ANALYSIS

#region Using directives

using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.ComponentModel;

#endregion

namespace ZalveLia.Workbench.CrossReferenceBrowser.Globalization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class CrossReferenceBrowser
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal CrossReferenceBrowser()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("ZalveLia.Workbench.CrossReferenceBrowser.Globalization.CrossReferenceBrowser", typeof(CrossReferenceBrowser).Assembly);
                    resourceMan = temp;
                }

                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }

            set
            {
                resourceCulture = value;
            }
        }

        public static string AsterixCountTooltip
        {
            get
            {
                return ResourceManager.GetString("AsterixCountTooltip", resourceCulture);
            }
        }

        public static string BlocksGroupName
        {
            get
            {
                return ResourceManager.GetString("BlocksGroupName", resourceCulture);
            }
        }

        public static string CalledByDescription
        {
            get
            {
                return ResourceManager.GetString("CalledByDescription", resourceCulture);
            }
        }

        public static string CategoryLookAndFeelGridColor
        {
            get
            {
                return ResourceManager.GetString("CategoryLookAndFeelGridColor", resourceCulture);
            }
        }

        public static string CloseStatusBar
        {
            get
            {
                return ResourceManager.GetString("CloseStatusBar", resourceCulture);
            }
        }

        public static string CollapseAllTooltip
        {
            get
            {
                return ResourceManager.GetString("CollapseAllTooltip", resourceCulture);
            }
        }

        public static string CrossReferenceDataOutOfDate
        {
            get
            {
                return ResourceManager.GetString("CrossReferenceDataOutOfDate", resourceCulture);
            }
        }

        public static string CrossReferenceDataUpToDate
        {
            get
            {
                return ResourceManager.GetString("CrossReferenceDataUpToDate", resourceCulture);
            }
        }

        public static string CrossReferenceExpressionDeclaration
        {
            get
            {
                return ResourceManager.GetString("CrossReferenceExpressionDeclaration", resourceCulture);
            }
        }

        public static string CrossReferenceExpressionInvalid
        {
            get
            {
                return ResourceManager.GetString("CrossReferenceExpressionInvalid", resourceCulture);
            }
        }

        public static string CrossReferenceServiceInaccessible
        {
            get
            {
                return ResourceManager.GetString("CrossReferenceServiceInaccessible", resourceCulture);
            }
        }

        public static string DefinedWordsGroupName
        {
            get
            {
                return ResourceManager.GetString("DefinedWordsGroupName", resourceCulture);
            }
        }

        public static string DescriptionAlternatingGridRowColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionAlternatingGridRowColor", resourceCulture);
            }
        }

        public static string DescriptionGridRowColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionGridRowColor", resourceCulture);
            }
        }

        public static string DescriptionNotUsedTextColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionNotUsedTextColor", resourceCulture);
            }
        }

        public static string DescriptionReferenceSelectionColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionReferenceSelectionColor", resourceCulture);
            }
        }

        public static string DescriptionSearchHighlightColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionSearchHighlightColor", resourceCulture);
            }
        }

        public static string DescriptionSymbolSelectionColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionSymbolSelectionColor", resourceCulture);
            }
        }

        public static string DescriptionUsedManyTextColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionUsedManyTextColor", resourceCulture);
            }
        }

        public static string DescriptionUsedOnceTextColor
        {
            get
            {
                return ResourceManager.GetString("DescriptionUsedOnceTextColor", resourceCulture);
            }
        }

        public static string ExpandAllTooltip
        {
            get
            {
                return ResourceManager.GetString("ExpandAllTooltip", resourceCulture);
            }
        }

        public static string FilterWaterMark
        {
            get
            {
                return ResourceManager.GetString("FilterWaterMark", resourceCulture);
            }
        }

        public static string FindCommand
        {
            get
            {
                return ResourceManager.GetString("FindCommand", resourceCulture);
            }
        }

        public static string GlobalScope
        {
            get
            {
                return ResourceManager.GetString("GlobalScope", resourceCulture);
            }
        }

        public static string GotoDeclaration
        {
            get
            {
                return ResourceManager.GetString("GotoDeclaration", resourceCulture);
            }
        }

        public static string GotoReferenceCommand
        {
            get
            {
                return ResourceManager.GetString("GotoReferenceCommand", resourceCulture);
            }
        }

        public static string GridColumnAlias
        {
            get
            {
                return ResourceManager.GetString("GridColumnAlias", resourceCulture);
            }
        }

        public static string GridColumnCategory
        {
            get
            {
                return ResourceManager.GetString("GridColumnCategory", resourceCulture);
            }
        }

        public static string GridColumnComment
        {
            get
            {
                return ResourceManager.GetString("GridColumnComment", resourceCulture);
            }
        }

        public static string GridColumnCount
        {
            get
            {
                return ResourceManager.GetString("GridColumnCount", resourceCulture);
            }
        }

        public static string GridColumnDataType
        {
            get
            {
                return ResourceManager.GetString("GridColumnDataType", resourceCulture);
            }
        }

        public static string GridColumnDevice
        {
            get
            {
                return ResourceManager.GetString("GridColumnDevice", resourceCulture);
            }
        }

        public static string GridColumnEquivalent
        {
            get
            {
                return ResourceManager.GetString("GridColumnEquivalent", resourceCulture);
            }
        }

        public static string GridColumnLanguage
        {
            get
            {
                return ResourceManager.GetString("GridColumnLanguage", resourceCulture);
            }
        }

        public static string GridColumnName
        {
            get
            {
                return ResourceManager.GetString("GridColumnName", resourceCulture);
            }
        }

        public static string GridColumnProject
        {
            get
            {
                return ResourceManager.GetString("GridColumnProject", resourceCulture);
            }
        }

        public static string GridColumnResource
        {
            get
            {
                return ResourceManager.GetString("GridColumnResource", resourceCulture);
            }
        }

        public static string GridColumnScope
        {
            get
            {
                return ResourceManager.GetString("GridColumnScope", resourceCulture);
            }
        }

        public static string GroupsViewTooltip
        {
            get
            {
                return ResourceManager.GetString("GroupsViewTooltip", resourceCulture);
            }
        }

        public static string InvalidOperationError
        {
            get
            {
                return ResourceManager.GetString("InvalidOperationError", resourceCulture);
            }
        }

        public static string LastUpdateMessage
        {
            get
            {
                return ResourceManager.GetString("LastUpdateMessage", resourceCulture);
            }
        }

        public static string LockedWarning
        {
            get
            {
                return ResourceManager.GetString("LockedWarning", resourceCulture);
            }
        }

        public static string NameAlternatingGridRowColor
        {
            get
            {
                return ResourceManager.GetString("NameAlternatingGridRowColor", resourceCulture);
            }
        }

        public static string NameGridRowColor
        {
            get
            {
                return ResourceManager.GetString("NameGridRowColor", resourceCulture);
            }
        }

        public static string NameNotUsedTextColor
        {
            get
            {
                return ResourceManager.GetString("NameNotUsedTextColor", resourceCulture);
            }
        }

        public static string NameReferenceSelectionColor
        {
            get
            {
                return ResourceManager.GetString("NameReferenceSelectionColor", resourceCulture);
            }
        }

        public static string NameSearchHighlightColor
        {
            get
            {
                return ResourceManager.GetString("NameSearchHighlightColor", resourceCulture);
            }
        }

        public static string NameSymbolSelectionColor
        {
            get
            {
                return ResourceManager.GetString("NameSymbolSelectionColor", resourceCulture);
            }
        }

        public static string NameUsedManyTextColor
        {
            get
            {
                return ResourceManager.GetString("NameUsedManyTextColor", resourceCulture);
            }
        }

        public static string NameUsedOnceTextColor
        {
            get
            {
                return ResourceManager.GetString("NameUsedOnceTextColor", resourceCulture);
            }
        }

        public static string NextReferenceCommand
        {
            get
            {
                return ResourceManager.GetString("NextReferenceCommand", resourceCulture);
            }
        }

        public static string NextTooltip
        {
            get
            {
                return ResourceManager.GetString("NextTooltip", resourceCulture);
            }
        }

        public static string NoReferencesFound
        {
            get
            {
                return ResourceManager.GetString("NoReferencesFound", resourceCulture);
            }
        }

        public static string NotFoundTooltip
        {
            get
            {
                return ResourceManager.GetString("NotFoundTooltip", resourceCulture);
            }
        }

        public static string PleaseSelect
        {
            get
            {
                return ResourceManager.GetString("PleaseSelect", resourceCulture);
            }
        }

        public static string PleaseUpdate
        {
            get
            {
                return ResourceManager.GetString("PleaseUpdate", resourceCulture);
            }
        }

        public static string PreviousReferenceCommand
        {
            get
            {
                return ResourceManager.GetString("PreviousReferenceCommand", resourceCulture);
            }
        }

        public static string PreviousTooltip
        {
            get
            {
                return ResourceManager.GetString("PreviousTooltip", resourceCulture);
            }
        }

        public static string ProgramsGroupName
        {
            get
            {
                return ResourceManager.GetString("ProgramsGroupName", resourceCulture);
            }
        }

        public static string ReadFromDescription
        {
            get
            {
                return ResourceManager.GetString("ReadFromDescription", resourceCulture);
            }
        }

        public static string ReferenceLocatorServiceInaccessible
        {
            get
            {
                return ResourceManager.GetString("ReferenceLocatorServiceInaccessible", resourceCulture);
            }
        }

        public static string ReportError
        {
            get
            {
                return ResourceManager.GetString("ReportError", resourceCulture);
            }
        }

        public static string ReportWarning
        {
            get
            {
                return ResourceManager.GetString("ReportWarning", resourceCulture);
            }
        }

        public static string ResetDefaultLayout
        {
            get
            {
                return ResourceManager.GetString("ResetDefaultLayout", resourceCulture);
            }
        }

        public static string ResetPermanentLayout
        {
            get
            {
                return ResourceManager.GetString("ResetPermanentLayout", resourceCulture);
            }
        }

        public static string SaveDefaultLayout
        {
            get
            {
                return ResourceManager.GetString("SaveDefaultLayout", resourceCulture);
            }
        }

        public static string SavePermanentLayout
        {
            get
            {
                return ResourceManager.GetString("SavePermanentLayout", resourceCulture);
            }
        }

        public static string SearchWaterMark
        {
            get
            {
                return ResourceManager.GetString("SearchWaterMark", resourceCulture);
            }
        }

        public static string ShowDependencyTree
        {
            get
            {
                return ResourceManager.GetString("ShowDependencyTree", resourceCulture);
            }
        }

        public static string ShowList
        {
            get
            {
                return ResourceManager.GetString("ShowList", resourceCulture);
            }
        }

        public static string ShowPreviewCommand
        {
            get
            {
                return ResourceManager.GetString("ShowPreviewCommand", resourceCulture);
            }
        }

        public static string ShowTree
        {
            get
            {
                return ResourceManager.GetString("ShowTree", resourceCulture);
            }
        }

        public static string ToolWindowTitle
        {
            get
            {
                return ResourceManager.GetString("ToolWindowTitle", resourceCulture);
            }
        }

        public static string UnlockProtection
        {
            get
            {
                return ResourceManager.GetString("UnlockProtection", resourceCulture);
            }
        }

        public static string UpdateCrossReferenceTooltip
        {
            get
            {
                return ResourceManager.GetString("UpdateCrossReferenceTooltip", resourceCulture);
            }
        }

        public static string UpdateInProgressMessage
        {
            get
            {
                return ResourceManager.GetString("UpdateInProgressMessage", resourceCulture);
            }
        }

        public static string UsedByDescription
        {
            get
            {
                return ResourceManager.GetString("UsedByDescription", resourceCulture);
            }
        }

        public static string VariablesGroupName
        {
            get
            {
                return ResourceManager.GetString("VariablesGroupName", resourceCulture);
            }
        }

        public static string View
        {
            get
            {
                return ResourceManager.GetString("View", resourceCulture);
            }
        }

        public static string WriteToDescription
        {
            get
            {
                return ResourceManager.GetString("WriteToDescription", resourceCulture);
            }
        }

        public static string XreferenceColumnAction
        {
            get
            {
                return ResourceManager.GetString("XreferenceColumnAction", resourceCulture);
            }
        }

        public static string XreferenceColumnLocation
        {
            get
            {
                return ResourceManager.GetString("XreferenceColumnLocation", resourceCulture);
            }
        }

        public static string XreferenceColumnUsage
        {
            get
            {
                return ResourceManager.GetString("XreferenceColumnUsage", resourceCulture);
            }
        }
    }
}
