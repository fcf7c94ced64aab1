using System;

namespace ZalveLia.ObviFen.FeatureMatrix.Features.Control.Iec61131
{
    /// <summary>
    /// Marks the members that a control feature of the IEC 61131 model guards.
    /// </summary>
    public static class Acf61131ControlFeatures
    {
        /// <summary>Adding a user/system variable to a resource.</summary>
        [AttributeUsage(AttributeTargets.Property)]
        public sealed class AddUserSystemVariableAttribute : Attribute
        {
        }
    }
}
