using System;
using System.Collections.Generic;

namespace SELDALOR.AutomationInterface.GraphicTerminal.Types
{
    /// <summary>
    /// One object of a terminal application (a manager, screen, tag, alarm...): its properties by
    /// display name and its child objects.
    /// </summary>
    public interface IGraphicTerminalTypeBase
    {
        int ID { get; set; }
        int DefaultChildrenCount { get; }
        List<IGraphicTerminalPropertyInfo> PropertyList { get; }
        IEnumerable<IGraphicTerminalTypeBase> EnumChildren();
        string GetDesigntimeNameByDisplayName(string displayName);
        object GetProperty(string propertyName);
        bool SetProperty(string propertyName, object value);
        bool LoadChildren();
        IGraphicTerminalDataBase LoadData();
    }

    /// <summary>
    /// A property of a terminal object: the name shown and the design-time name behind it.
    /// </summary>
    public interface IGraphicTerminalPropertyInfo
    {
        string Description { get; }
        string Name { get; }
        Type PropertyType { get; }
        string DesigntimeName { get; }
        bool CanRead { get; }
        bool CanWrite { get; }
    }

    /// <summary>
    /// A snapshot of a terminal object: property values as text and the snapshots of its children.
    /// </summary>
    public interface IGraphicTerminalDataBase
    {
        Dictionary<string, string> Properties { get; set; }
        List<IGraphicTerminalDataBase> Children { get; set; }
        /// <summary>The property whose value names the object among its siblings.</summary>
        string KeyPropertyName { get; set; }
    }
}
