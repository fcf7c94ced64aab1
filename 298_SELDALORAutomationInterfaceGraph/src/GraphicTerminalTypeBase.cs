/*
 * Shared base for graphic terminal object wrappers: a tree of children, a list of property
 * descriptors built by reflection over a type's browsable properties, and a recursive snapshot
 * into plain dictionaries. Subclasses override GetProperty, SetProperty and LoadChildren and fill
 * Children and InternalPropertyList. LoadData then walks the tree and asks each node for the value
 * of every listed property by its display name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SELDALOR.AutomationInterface.GraphicTerminal.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Types.DeviceInfo;
using SELDALOR.AutomationInterface.GraphicTerminal.Types;

using JALROTIX.CommonLibrary.Designtime.ComponentModel;
using JALROTIX.PVcBridgePackage.Interfaces;
using System.ComponentModel;
using Newtonsoft.Json;



namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    internal abstract class GraphicTerminalTypeBase : IGraphicTerminalTypeBase
    {
        #region Member Objects and Properties
        internal IPVcBridgeServicesProvider BridgeServicesProvider { get; set; }
        /// <summary>
        /// Set by subclasses and exposed unchanged through DefaultChildrenCount.
        /// </summary>
        protected int InternalDefaultChildrenCount;
        public int ID { get; set; }
        protected List<GraphicTerminalTypeBase> Children = new List<GraphicTerminalTypeBase>();
        public IEnumerable<IGraphicTerminalTypeBase> EnumChildren()
        {
            return Children;
        }
        protected List<GraphicTerminalPropertyInfo> InternalPropertyList = new List<GraphicTerminalPropertyInfo>();
        /// <summary>
        /// Returns a new list on each access, so adding to or removing from the result does not
        /// change the descriptors this object holds.
        /// </summary>
        public List<IGraphicTerminalPropertyInfo> PropertyList
        {
            get { return InternalPropertyList.ToList<IGraphicTerminalPropertyInfo>(); }
        }
        #endregion

        public string GetDesigntimeNameByDisplayName(string displayName)
        {
            // Exact, case-sensitive match on the display name, and the first match wins. For
            // example, a descriptor with Name "Width (px)" and DesigntimeName "Width" maps "Width
            // (px)" to "Width"; an unknown name gives null.
            GraphicTerminalPropertyInfo info = InternalPropertyList.Find(x => x.Name == displayName);
            if (info == null)
                return null;
            else
                return info.DesigntimeName;
        }

        /// <summary>
        /// Base defaults return no values and accept no writes, so a subclass that does not
        /// override GetProperty contributes no properties to LoadData.
        /// </summary>
        public virtual object GetProperty(string propertyName)
        {
            return null;
        }

        public virtual bool SetProperty(string propertyName, object value)
        {
            return false;
        }

        public virtual bool LoadChildren()
        {
            return true;
        }

        /// <summary>
        /// Depth-first: each child is snapshotted through its own, possibly overridden, LoadData
        /// before this node's properties are read; KeyPropertyName is left unset.
        /// </summary>
        public virtual IGraphicTerminalDataBase LoadData()
        {
            GraphicTerminalDataBase result = new GraphicTerminalDataBase();
            result.Children = new List<IGraphicTerminalDataBase>();
            result.Properties = new Dictionary<string, string>();
            foreach (GraphicTerminalTypeBase child in Children)
            {
                IGraphicTerminalDataBase childData = child.LoadData();
                result.Children.Add(childData);
            }
            foreach (IGraphicTerminalPropertyInfo propInfo in PropertyList)
            {
                object propValue = this.GetProperty(propInfo.Name);
                // Null values are left out rather than stored; other values are stored as their
                // ToString text under the display name.
                if (propValue != null)
                {
                    result.Properties.Add(propInfo.Name, propValue.ToString());
                }
            }
            return result;
        }

        public int DefaultChildrenCount { get { return InternalDefaultChildrenCount; } }

        internal void LoadInternalPropertyList(Type t)
        {
            // Appends without clearing, so calling it twice lists every property twice.
            foreach (GraphicTerminalPropertyInfo p in GetPropertiesOfType(t))
            {
                InternalPropertyList.Add(p);
            }
        }


        /// <summary>
        /// Lazily yields one descriptor per public property of t, skipping any property named Id
        /// and any marked Browsable(false). Attributes are queried with inherit set to false.
        /// </summary>
        internal static IEnumerable<GraphicTerminalPropertyInfo> GetPropertiesOfType(Type t)
        {
            PropertyInfo[] pinfos = t.GetProperties();
            foreach (var pinfo in pinfos)
            {
                if (pinfo.Name == "Id")
                    continue;
                string desc = string.Empty;
                string dispName = string.Empty;
                bool browsable = true;
                var browsableAttribute = pinfo.GetCustomAttributes(typeof(BrowsableAttribute), false) as BrowsableAttribute[];
                if (browsableAttribute != null &&
                    browsableAttribute.Length > 0)
                {
                    browsable = browsableAttribute[0].Browsable;
                }
                if (!browsable)
                    continue;

                var pVcDescriptionAttribute = pinfo.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
                if (pVcDescriptionAttribute != null &&
                    pVcDescriptionAttribute.Length > 0)
                {
                    desc = pVcDescriptionAttribute[0].Description;
                }
                // Display name precedence is DisplayNameExAttribute, then DisplayNameAttribute,
                // then the property name itself, which is also used when the attribute found gives
                // an empty name.
                var designTimeNameAttributes = pinfo.GetCustomAttributes(typeof(DisplayNameExAttribute), false) as DisplayNameExAttribute[];
                if (designTimeNameAttributes != null && designTimeNameAttributes.Length > 0)
                {
                    dispName = designTimeNameAttributes[0].DisplayName;
                }
                else
                {

                    var designTimeNameAttributes2 = pinfo.GetCustomAttributes(typeof(DisplayNameAttribute), false) as DisplayNameAttribute[];
                    if (designTimeNameAttributes2 != null && designTimeNameAttributes2.Length > 0)
                    {
                        dispName = designTimeNameAttributes2[0].DisplayName;
                    }
                }
                if (string.IsNullOrEmpty(dispName))
                {
                    dispName = pinfo.Name;
                }

                // Name carries the display name used for lookups and LoadData keys, while
                // DesigntimeName keeps the real property name; both access flags are set true
                // whatever the property's accessors are.
                yield return new GraphicTerminalPropertyInfo()
                {
                    Name = dispName,
                    PropertyType = pinfo.PropertyType,
                    Description = desc,
                    DesigntimeName = pinfo.Name,
                    CanRead = true,
                    CanWrite = true
                };
            }
        }

    }

    internal class GraphicTerminalPropertyInfo : IGraphicTerminalPropertyInfo
    {
        public string Description { get; set; }
        public string Name { get; set; }
        public Type PropertyType { get; set; }
        public string DesigntimeName { get; set; }
        public bool CanRead { get; set; }
        public bool CanWrite { get; set; }
    }

    /// <summary>
    /// Result node of LoadData: property text keyed by display name, plus child snapshots in the
    /// order of Children.
    /// </summary>
    public class GraphicTerminalDataBase : IGraphicTerminalDataBase
    {
        public Dictionary<string, string> Properties { get; set; }
        public List<IGraphicTerminalDataBase> Children { get; set; }
        public string KeyPropertyName { get; set; }
    }
}
