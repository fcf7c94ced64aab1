using System.Reflection;

namespace SELDALOR.AutomationInterface.GraphicTerminal
{
    /// <summary>
    /// Finds the public instance property of a runtime data class (a tag, an alarm, a setting) that
    /// a design-time name stands for; null when the class has none of that name.
    /// </summary>
    internal class PVcDotnetTypeHelper
    {
        public PropertyInfo GetProperty<T>(string propertyName)
        {
            return string.IsNullOrEmpty(propertyName) ? null : typeof(T).GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);
        }
    }
}
