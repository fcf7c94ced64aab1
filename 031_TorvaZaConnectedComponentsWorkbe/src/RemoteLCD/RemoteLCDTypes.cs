namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.RemoteLCD
{
    /// <summary>
    /// The connection status of the remote LCD
    /// </summary>
    public enum RemoteLCD_ConnectionStatus
    {
        /// <summary>
        /// No explicit values, so these run 0 to 2 in the order listed; keep the order if values
        /// are stored or compared.
        /// </summary>
        NOT_PRESENT,
        PRESENT_NOT_CONNECTED,
        CONNECTED
    };

    /// <summary>
    ///  The display mode of the remote LCD
    /// </summary>
    public enum RemoteLCD_DisplayMode
    {
        NORMAL,
        USER
    };

    /// <summary>
    ///  The backlight mode of the remote LCD
    /// </summary>
    public enum RemoteLCD_BacklightMode
    {
        ALWAYS_OFF,
        ON_FOR_TIME,
        ALWAYS_ON
    };

    /// <summary>
    ///  The backlight color of the remote LCD
    /// </summary>
    public enum RemoteLCD_BacklightColor
    {
        WHITE,
        BLUE,
        RED,
        GREEN
    };

    /// <summary>
    ///  The P_Number Font size of the remote LCD
    /// </summary>
    public enum RemoteLCD_CBM_FONT
    {
        /// <summary>
        /// Default is 0, so an unset font size falls back to Default.
        /// </summary>
        Default,
        Small,
        Large,
        ExtraLarge
    };

    /// <summary>
    ///  The series of the remote LCD
    /// </summary>
    public enum RemoteLCD_Series
    {
        SER_A,
        SER_B,
        SER_C
    }

    /// <summary>
    ///  The revision of the remote LCD
    /// </summary>
    public enum RemoteLCD_Revision
    {
        REV_A,
        REV_B,
        REV_C
    }

    /// <summary>
    ///  The type of the remote LCD
    /// </summary>
    public enum RemoteLCD_Type
    {
        /// <summary>
        /// Set to 0 so that a default-initialized field means no remote display is configured.
        /// </summary>
        Type_NotConfigured = 0,
        /// <summary>
        /// Takes the value 1, following Type_NotConfigured.
        /// </summary>
        Type_2080_REMLCDC
    }
    /// <summary>
    ///  The P_Button Activated State of the remote LCD
    /// </summary>
    public enum RemoteLCD_P_BUTTON
    {
        /// <summary>
        /// DeActivate is 0 and Activate is 1, so a default value means the button is not activated.
        /// </summary>
        DeActivate,
        Activate
    }
}
