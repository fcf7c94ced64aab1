/*
 * Holds a named group of function blocks for one lane, with display text resolved from a resource
 * id. Adding a child stamps it with the category's lane, and the unique-id map is created on first
 * read.
 */
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.Model
{
    internal class SafetyCategory : ISafetyCategory
    {
        private string resourceId_;

        public string Name { get; private set; }

        public bool ShowInToolbox { get; set; }

        private List<IFunctionBlock> children_ = new List<IFunctionBlock>();

        public string ResourceId
        {
            get { return resourceId_; }
            // Setting the id also resolves DisplayedName immediately, which keeps the two in step.
            private set
            {
                resourceId_ = value;
                DisplayedName = SLEResourceHelper.GetString(resourceId_);
            }
        }

        public SafetyFunctionLane GroupTag { get; set; }

        // ReSharper disable once AutoPropertyCanBeMadeGetOnly.Local
        public string DisplayedName { get; private set; }

        private List<UniqueIdMapData> uniqueIdMap_;

        public List<UniqueIdMapData> UniqueIdMap
        {
            // Created on first read, so callers never receive null.
            get { return uniqueIdMap_ ?? (uniqueIdMap_ = new List<UniqueIdMapData>()); }
        }

        #region Child Nodes

        public List<IFunctionBlock> Children
        {
            get { return children_; }
        }

        public void AddChild(IFunctionBlock element)
        {
            // Null children are ignored without error.
            if (element == null) return;
            Children.Add(element);
            // The lane is copied at add time, so changing GroupTag later does not update children
            // already added.
            element.GroupTag = GroupTag;
        }

        #endregion

        /// <summary>
        /// Defaults to hidden from the toolbox.
        /// </summary>
        public SafetyCategory(string name, string resourceId, SafetyFunctionLane group)
            : this(name, resourceId, group, false)
        {
        }

        public SafetyCategory(string name, string resourceId, SafetyFunctionLane group, bool showInToolbox)
        {
            Name = name;
            // Assigned through the property setter so that DisplayedName is filled during
            // construction.
            ResourceId = resourceId;
            GroupTag = group;
            ShowInToolbox = showInToolbox;
        }
    }
}
