namespace SELDALOR.AutomationInterface.GraphicTerminal.Types
{
    /// <summary>
    /// Communication protocols a terminal application can be set to.
    /// </summary>
    public enum EnumCommProtocol
    {
        DH485,
        ABEthernet,
        ControlLogixEthernet,
        CompactLogixEthernet,
        DF1,
        Modbus,
        ModbusASCII,
        ModbusEthernet,
        ModbusUNSOLICITED,
        ABMicro800Serial,
        ABMicro800Ethernet
    }

    /// <summary>
    /// Panel devices a screen can hold; cast to the device library's enum of the same order.
    /// </summary>
    public enum EnumPanelDeviceType
    {
        MomentaryPushButton, LatchedPushButton, MaintainedPushButton, MultistatePushButton, GotoScreen, NextScreen,
        PrevScreen, NumericIncrDecr, Key, NumericEntry, StringEntry, ListSelector, ScreenSelector, Image, Text, Border,
        Line, Arc, Polyline, FreeForm, Polygon, Rectangle, RoundedRectangle, Ellipse, Wedge, NumericDisplay,
        StringDisplay, LinearScale, CircularScale, MultistateIndicator, BarGraph, AnalogGauge, ListIndicator, Trend,
        AckAll, Ack, ChangePassword, ClearAllAlarms, ClearAllAlerts, Clear, Close, RecipeDownload, GotoConfig, Login,
        Logout, OK, ResetPassword, RecipeRestore, RecipeSave, RecipeUpload, AlertMessage, AlarmMessage, EnableSecurity,
        RecipeSelector, DataSetSelector, AlarmList, RecipeTable, Print, Email
    }
}
