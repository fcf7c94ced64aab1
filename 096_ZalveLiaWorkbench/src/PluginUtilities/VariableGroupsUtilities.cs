/*
 * Builds the variable-groups context menu and changes group membership for the selected variables.
 * It decides whether the menu is shown and enabled, and it fills one submenu item per group (tag)
 * found in the context's tag collection provider. Selected items arrive as IServiceProvider
 * objects and are turned into IAcfTaggedPart through GetService. Every membership decision goes
 * through GetListOfTaggedPartsToAddToGroup, which collects the parts that do not yet reference a
 * given group. TryGetGroupSourceAndSelectedTagPartsToAddToGroup finds a group by name and yields
 * exactly the list that AddTaggedPartsToGroup takes. The class is static and keeps no state
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Iec61499;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Workbench.Internal;
using ZalveLia.Workbench.Internal.Dictionary;
using Wba = ZalveLia.Workbench.Aam.Dictionary;
using System.Windows.Forms;

namespace ZalveLia.Workbench.PluginUtilities
{
    public static class VariableGroupsUtilities
    {
        /// <summary>
        /// Decides visibility only, not enablement. A context that is not a POU counts as not being
        /// a function, so only the feature matrix decides for it.
        /// </summary>
        public static bool IsMainGroupMenuVisible(IAcfElement context)
        {
            IAcfPou acfPouElement = context as IAcfPou;

            bool isAFunction = (acfPouElement != null
                                && acfPouElement.Kind == AcfPouKind.Function);

            // Hide menu in case of not supported in Dictionary or if is a Function
            return (AcfFeatureMatrixUtility.IsVariableGroupsSupported && !isAFunction);
        }

        /// <summary>
        /// Enabled only outside debug mode, with a readable main part and at least one group, and
        /// when every selected part (or only the main part, if selectedTagParts is null) is
        /// non-null with readable TagReferences. It stays true even if every part is already in
        /// every group; in that case the submenu items are disabled one by one instead.
        /// </summary>
        public static bool IsMainGroupMenuEnabled(IAcfElement context, IAcfTaggedPart mainSelectedTagPart, IList<IAcfTaggedPart> selectedTagParts, bool isDebugMode)
        {
            if (isDebugMode || mainSelectedTagPart == null || mainSelectedTagPart.TagReferences == null)
            {
                return false;
            }

            IAcfTagCollectionProvider tagsProvider = GetTagCollectionProvider(context);

            if (tagsProvider == null || tagsProvider.Tags.Count == 0)
            {
                return false;
            }

            if (selectedTagParts == null)
                selectedTagParts = new List<IAcfTaggedPart> { mainSelectedTagPart };

            // The null checks inside GetListOfTaggedPartsToAddToGroup do not depend on the group,
            // so any unreadable part makes this fail on the first group.
            foreach (IAcfTag group in tagsProvider.Tags)
            {
                List<IAcfTaggedPart> listOfTaggedPartsToAddToGroup = new List<IAcfTaggedPart>();
                bool success = GetListOfTaggedPartsToAddToGroup(selectedTagParts, group, listOfTaggedPartsToAddToGroup);

                // Some objects are not dictionary elements (such as the Main of a folder) and they can't have their TagReferences read
                if (!success)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The menu item is reused, so it is rebuilt in place: first reset to visible, enabled and
        /// empty, then hidden or disabled as the checks decide. The two callbacks are only invoked
        /// when the menu is visible.
        /// </summary>
        public static void TryBuildVariableGroupsContextMenu(ToolStripMenuItem toolStripMenu, IAcfElement context, Func<IServiceProvider> getMainSelectedServiceProvider, Func<List<IServiceProvider>> getSelectedServiceProviders, bool isDebugMode, EventHandler onClickGroupAction)
        {
            if (toolStripMenu == null)
            {
                throw new ArgumentNullException("toolStripMenu");
            }
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            if (getMainSelectedServiceProvider == null)
            {
                throw new ArgumentNullException("getMainSelectedServiceProvider");
            }
            if (getSelectedServiceProviders == null)
            {
                throw new ArgumentNullException("getSelectedServiceProviders");
            }
            if (onClickGroupAction == null)
            {
                throw new ArgumentNullException("onClickGroupAction");
            }

            // Enabled, Visible and items are reset on every build because the same menu item is reused
            // across openings.
            toolStripMenu.Enabled = true;
            toolStripMenu.Visible = true;
            toolStripMenu.DropDownItems.Clear();

            bool isVisible = IsMainGroupMenuVisible(context);
            if (isVisible)
            {
                IServiceProvider selectedTagPartProvider = getMainSelectedServiceProvider.Invoke();
                IAcfTaggedPart mainSelectedTagPart = TryToGetTaggedPartFromServiceProvider(selectedTagPartProvider);

                List<IServiceProvider> selectedTagPartProviders = getSelectedServiceProviders.Invoke();
                List<IAcfTaggedPart> selectedTagParts = TryGetTaggedPartsFromServiceProviders(selectedTagPartProviders);

                // The counts differ when a provider yields no tagged part or when two providers
                // yield the same part, because both are dropped during conversion. For example, 3
                // providers of which one has no IAcfTaggedPart give 2 parts, so the whole menu is
                // disabled instead of acting on part of the selection.
                if (selectedTagPartProviders == null || selectedTagPartProviders.Count != selectedTagParts.Count)
                {
                    toolStripMenu.Enabled = false;
                }
                else
                {
                    TryBuildVariableGroupsContextSubMenus(toolStripMenu, context, mainSelectedTagPart, selectedTagParts, isDebugMode, onClickGroupAction);
                }
            }
            else
            {
                // Visible is set to false here and reset to true at the start of the next build.
                toolStripMenu.Visible = false;
            }
        }

        /// <summary>
        /// Returns false with a null list when no group has that name. Otherwise it returns true
        /// only when at least one selected part does not already reference the group. The list then
        /// holds just those parts, so adding them never duplicates a reference.
        /// </summary>
        public static bool TryGetGroupSourceAndSelectedTagPartsToAddToGroup(string groupName, IAcfElement context, Func<List<IServiceProvider>> getSelectedServiceProviders, out IAcfTag groupSource, out IList<IAcfTaggedPart> selectedTagPartsToAddToGroup)
        {
            groupSource = GetGroupFromName(context, groupName);

            if (groupSource == null)
            {
                selectedTagPartsToAddToGroup = null;
                return false;
            }

            selectedTagPartsToAddToGroup = new List<IAcfTaggedPart>();

            List<IServiceProvider> selectedTagPartProviders = getSelectedServiceProviders.Invoke();
            List<IAcfTaggedPart> selectedTagParts = TryGetTaggedPartsFromServiceProviders(selectedTagPartProviders);

            bool success = GetListOfTaggedPartsToAddToGroup(
                                selectedTagParts,
                                groupSource,
                                selectedTagPartsToAddToGroup
                                );

            if (selectedTagPartsToAddToGroup.Count == 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null both for a null provider and for a provider that offers no IAcfTaggedPart
        /// service.
        /// </summary>
        public static IAcfTaggedPart TryToGetTaggedPartFromServiceProvider(IServiceProvider selectedTagPartProvider)
        {
            if (selectedTagPartProvider == null)
            {
                return null;
            }
            return selectedTagPartProvider.GetService(typeof(IAcfTaggedPart)) as IAcfTaggedPart;
        }

        /// <summary>
        /// Maps each group to whether it can still be added to. For example, with two selected
        /// parts where one already references group A, A maps to true; if both reference A, it maps
        /// to false.
        /// </summary>
        public static Dictionary<IAcfTag, bool> TryGetListAndStateOfGroups(IAcfElement context, IList<IAcfTaggedPart> selectedTagParts)
        {
            Dictionary<IAcfTag, bool> list = new Dictionary<IAcfTag, bool>();
            IAcfTagCollectionProvider provider = GetTagCollectionProvider(context);

            foreach (IAcfTag group in provider.Tags)
            {
                List<IAcfTaggedPart> partsToAddToGroup = new List<IAcfTaggedPart>();
                GetListOfTaggedPartsToAddToGroup(selectedTagParts, group, partsToAddToGroup);

                bool enabled = partsToAddToGroup.Count > 0;
                list[group] = enabled;
            }

            return list;
        }

        /// <summary>
        /// Adds the group only to parts that lack it, so calling this twice leaves a single
        /// reference per part.
        /// </summary>
        public static void AddTaggedPartsToGroup(IList<IAcfTaggedPart> selectedTagPartsToAddToGroup, IAcfTag groupSource)
        {
            if (selectedTagPartsToAddToGroup == null)
            {
                throw new ArgumentNullException("selectedTagPartsToAddToGroup");
            }
            if (groupSource == null)
            {
                throw new ArgumentNullException("groupSource");
            }

            foreach (IAcfTaggedPart tagPart in selectedTagPartsToAddToGroup)
            {
                if (!tagPart.TagReferences.Contains(groupSource))
                {
                    tagPart.TagReferences.Add(groupSource);
                }
            }
        }

        /// <summary>
        /// The mirror of AddTaggedPartsToGroup: it removes the group only where it is present, so
        /// parts outside the group are left untouched.
        /// </summary>
        public static void RemoveTaggedPartsFromGroup(IList<IAcfTaggedPart> selectedTagPartsToAddToGroup, IAcfTag groupSource)
        {
            if (selectedTagPartsToAddToGroup == null)
            {
                throw new ArgumentNullException("selectedTagPartsToAddToGroup");
            }
            if (groupSource == null)
            {
                throw new ArgumentNullException("groupSource");
            }

            foreach (IAcfTaggedPart tagPart in selectedTagPartsToAddToGroup)
            {
                if (tagPart.TagReferences.Contains(groupSource))
                {
                    tagPart.TagReferences.Remove(groupSource);
                }
            }
        }

        private static void TryBuildVariableGroupsContextSubMenus(ToolStripMenuItem toolStripMenu, IAcfElement context, IAcfTaggedPart mainSelectedTagPart, IList<IAcfTaggedPart> selectedTagParts, bool isDebugMode, EventHandler onClickGroupAction)
        {
            bool isEnabled = IsMainGroupMenuEnabled(context, mainSelectedTagPart, selectedTagParts, isDebugMode);
            if (!isEnabled)
            {
                toolStripMenu.Enabled = false;
            }
            else
            {
                BuildVariableGroupsContextSubMenus(toolStripMenu, context, selectedTagParts, onClickGroupAction);
            }
        }

        /// <summary>
        /// Every item shares onClickGroupAction, so the clicked group can only be told apart
        /// through the item. The item's text is the group's Name, the same value GetGroupFromName
        /// matches when given as groupName.
        /// </summary>
        private static void BuildVariableGroupsContextSubMenus(ToolStripMenuItem toolStripMenu, IAcfElement context, IList<IAcfTaggedPart> selectedTagParts, EventHandler onClickGroupAction)
        {
            Dictionary<IAcfTag, bool> listOfGroups =
                    TryGetListAndStateOfGroups(
                        context,
                        selectedTagParts
                    );

            foreach (KeyValuePair<IAcfTag, bool> group in listOfGroups)
            {
                ToolStripMenuItem subMenu = new ToolStripMenuItem(
                    group.Key.Name,
                    null,
                    onClickGroupAction)
                {
                    Enabled = group.Value,
                };
                toolStripMenu.DropDownItems.Add(subMenu);
            }
        }

        /// <summary>
        /// Appends to the caller's list and does not clear it. On the first null part or null
        /// TagReferences it returns false, and any parts already appended stay in the list.
        /// </summary>
        private static bool GetListOfTaggedPartsToAddToGroup(IList<IAcfTaggedPart> selectedTagParts, IAcfTag group, IList<IAcfTaggedPart> listOfTaggedPartsToAddToGroup)
        {
            foreach (IAcfTaggedPart tagPart in selectedTagParts)
            {
                // Some objects are not dictionary elements (such as the Main of a folder) and they can't have their TagReferences read
                if (tagPart == null || tagPart.TagReferences == null)
                {
                    return false;
                }

                if (!tagPart.TagReferences.Contains(group))
                {
                    listOfTaggedPartsToAddToGroup.Add(tagPart);
                }
            }

            return true;
        }

        /// <summary>
        /// Matching ignores case and returns the first match in provider order, so two groups whose
        /// names differ only in case resolve to the earlier one.
        /// </summary>
        private static IAcfTag GetGroupFromName(IAcfElement context, string expectedGroupName)
        {
            IAcfTagCollectionProvider provider = GetTagCollectionProvider(context);

            foreach (IAcfTag group in provider.Tags)
            {
                if (group.Name.Equals(expectedGroupName, StringComparison.OrdinalIgnoreCase))
                {
                    return group;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the first IAcfServiceProviderElement among the context's thread elements. It
        /// returns null when there is none or when that element offers no tag collection provider.
        /// </summary>
        private static IAcfTagCollectionProvider GetTagCollectionProvider(IAcfElement context)
        {
            IAcfServiceProviderElement serviceProvider = context.GetThreadElements<IAcfServiceProviderElement>().FirstOrDefault();

            IAcfTagCollectionProvider provider = (serviceProvider != null)
                                                 ? serviceProvider.GetService(typeof(IAcfTagCollectionProvider)) as IAcfTagCollectionProvider
                                                 : null;
            return provider;
        }

        /// <summary>
        /// Skips providers that yield no tagged part and skips repeated parts. The result can
        /// therefore be shorter than the input, which TryBuildVariableGroupsContextMenu compares
        /// against to detect such selections. A null input gives an empty list.
        /// </summary>
        private static List<IAcfTaggedPart> TryGetTaggedPartsFromServiceProviders(List<IServiceProvider> selectedTagPartProviders)
        {
            List<IAcfTaggedPart> selectedTags = new List<IAcfTaggedPart>();

            if (selectedTagPartProviders == null)
            {
                return selectedTags;
            }

            foreach (IServiceProvider selectedTagPartProvider in selectedTagPartProviders)
            {
                IAcfTaggedPart taggedPart = TryToGetTaggedPartFromServiceProvider(selectedTagPartProvider);
                if (taggedPart != null && !selectedTags.Contains(taggedPart))
                {
                    selectedTags.Add(taggedPart);
                }
            }

            return selectedTags;
        }
    }
}
