using System;
using System.Windows.Forms;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// Standard interface implemented by all config feature configurable objects
    /// </summary>
    public interface IConfigObject
    {
        /// <summary>
        /// Method invoked when the property value of this configuration object is changed
        /// </summary>
        /// <param name="o">The instance of the config object for which the property value has changed</param>
        /// <param name="e">The event data associated with the change</param>
        void OnPropertyValueChanged(object o, PropertyValueChangedEventArgs e);

        /// <summary>
        /// Returns a GUID that will be used to populate the ShellObject.Guid for this
        /// instance.
        /// </summary>
        /// <returns>The unique guid for this configuration object</returns>
        Guid GetGuid();

        /// <summary>
        /// Returns the category GUID of this hosted configuration object
        /// </summary>
        /// <returns>The category guid for this configuration object</returns>
        Guid GetCategory();

        /// <summary>
        /// Returns the ClassName, Category and Class ID
        /// </summary>
        /// <returns>The CIP Type Info for this configuration object</returns>
        CIPTypeInfo GetTypeInfo();

        /// <summary>
        /// Gets description of this configuration object
        /// </summary>
        /// <returns>The description for this configuration object</returns>
        string GetDescription();
    }
}
