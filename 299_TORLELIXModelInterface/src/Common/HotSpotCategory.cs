namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Members map one to one onto the plugin slot views.
    /// </summary>
    public enum HotSpotCategory
    {
        None = 0,
        PluginSlot1 = 1, // corresponding to PluginSlot1.uidl
        PluginSlot2 = 2, // corresponding to PluginSlot2.uidl
    }
}
