/*
 * Builds the three kinds of tree items that every manager uses, and holds the localized folder
 * labels and data-type names they share. Parent and child are tied only by strings. A root's ID is
 * its name, and every lower item's ID is its parent's ID, a dot and its own name, so an ID spells
 * out the full path from the root.
 */
using SELDALOR.Core.Globalization;
using TorvaZa.Client.Services.Query.AbstractItem;

namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    public static class DIBCreator
    {
        /// <summary>
        /// These are read from the CrossReferenceBrowser resource class when DIBCreator is first
        /// initialised. The same strings serve both as folder captions and as CommonDataType values
        /// on leaves.
        /// </summary>
        public static readonly string Programs = CrossReferenceBrowser.DIBPrograms;
        public static readonly string GlobalVariables = CrossReferenceBrowser.DIBGlobalVariables;
        public static readonly string Instructions = CrossReferenceBrowser.DIBInstructions;
        public static readonly string UserDefinedFunctionBlocks = CrossReferenceBrowser.DIBUserDefinedFunctionBlocks;
        public static readonly string Functions = CrossReferenceBrowser.DIBFunctions;
        public static readonly string FunctionBlocks = CrossReferenceBrowser.DIBFunctionBlocks;
        public static readonly string Operator = CrossReferenceBrowser.DIBOperators;
        public static readonly string DefinedWords = CrossReferenceBrowser.DIBDefinedWords;
        public static readonly string Variables = CrossReferenceBrowser.DIBVariables;
        public static readonly string UserDefinedFunctions = CrossReferenceBrowser.DIBUserDefinedFunctions;

        /// <summary>
        /// Roots have no parent, are shown bold and start expanded; like folders, they cannot be
        /// selected or drilled into.
        /// </summary>
        public static DataItemBase CreateRootLevelDIB(string name)
        {
            return new DataItemBase
            {
                CommonName = name,
                GUITreeViewParentID = null,
                GUITreeViewID = name,
                GUITextFontWeight = "Bold",
                GUISupportsDrillIn = "False",
                GUISupportsSelection = "False",
                GUIIsExpanded = "True"
            };
        }

        /// <summary>
        /// Folders start collapsed and are not selectable.
        /// </summary>
        public static DataItemBase CreateMidLevelDIB(string name, string parentId)
        {
            return new DataItemBase
            {
                CommonName = name,
                GUITreeViewParentID = parentId,
                GUITreeViewID = parentId + "." + name,
                GUITextFontWeight = "Normal",
                GUISupportsDrillIn = "False",
                GUISupportsSelection = "False",
                GUIIsExpanded = "False"
            };
        }

        /// <summary>
        /// Leaves are the only selectable items. dataType fills CommonDataType, and context, which
        /// may be null, is passed with the name to SetObjectMapValue. Equal sibling names, or names
        /// containing a dot, can produce matching IDs.
        /// </summary>
        public static DataItemBase CreateLeafDIB(string name, string parentId, object context = null, string dataType = null)
        {
            var leafDib = new DataItemBase
            {
                CommonName = name,
                GUITreeViewParentID = parentId,
                GUITreeViewID = parentId + "." + name,
                GUITextFontWeight = "Normal",
                GUISupportsDrillIn = "False",
                GUISupportsSelection = "True",
                GUIIsExpanded = "False",
                CommonDataType = dataType
            };

            leafDib.SetObjectMapValue(name, context);
            return leafDib;
        }


    }
}
