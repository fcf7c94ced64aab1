using System.ComponentModel;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Model
{
    /// <summary>
    /// Converts a value through its type converter (Isa5TargetInfo turns a feature into its display text).
    /// </summary>
    internal static class ConvertExtensions
    {
        public static T ConvertTo<T>(this object value)
        {
            return (T)TypeDescriptor.GetConverter(value).ConvertTo(value, typeof(T));
        }
    }
}
