namespace NORSAREX.Enums
{
    /// <summary>Plug-in fitted between cascaded light-curtain pairs.</summary>
    public enum CascadingPluginType
    {
        None,
        NotDefined,
        Invalid,
        NullPlugin,
        Normal,
        Manual,
        Io,
        Rx,
        NetworkInput,
        SafetyPlugin,
        LA_9Z_EX_Cascading_None,
        LA_9Z_EX_Cascading_Dynamic,
        CascadingIO8
    }
}
