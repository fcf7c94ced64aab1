namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    /// 
    /// This is a user defined argument that is passed with the Change event.
    /// 
    public delegate void RegMonitorEventHandler(object sender,
                        RegMonitorEventArgs e);
}
