using System;
using System.ComponentModel;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A display name attribute that can be applied to classes, enums, properties, fields and events.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event)]
    public class DisplayName2Attribute : DisplayNameAttribute
    {
        /// <summary>
        /// Behaves the same as DisplayNameAttribute, but its usage also allows classes, enums,
        /// fields and events.
        /// </summary>
        public DisplayName2Attribute(string displayName) : base(displayName) { }
    }
}
