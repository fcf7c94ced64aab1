using System.Collections.Generic;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Represents a Function Block category
    /// contained within an SF
    /// </summary>
    public interface ISafetyCategory
    {
        /// <summary>
        /// Return the category name
        /// </summary>
        string DisplayedName { get; }

        /// <summary>
        /// returns the Group Tag
        /// </summary>
        SafetyFunctionLane GroupTag { get; set; }

        /// <summary>
        /// returns a list of children
        /// that are contained within this category
        /// </summary>
        List<IFunctionBlock> Children { get; }

        /// <summary>
        /// Adds a child to this category
        /// </summary>
        /// <param name="element">element</param>
        void AddChild(IFunctionBlock element);

        /// <summary>
        /// Show in Toolbox
        /// </summary>
        bool ShowInToolbox { get; set; }

        /// <summary>
        /// UniqueIdMap
        /// </summary>
        List<UniqueIdMapData> UniqueIdMap { get; }
    }
}
