using System;

namespace LORLEVEX.Model.DPI
{
    /// <summary>
    /// Marks a class of the drive model with the model version that it was written for.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    internal sealed class UDCClassAttribute : Attribute
    {
        public UDCClassAttribute(string version)
        {
            Version = version;
        }

        public string Version { get; }
    }
}
