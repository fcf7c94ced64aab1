namespace TorvaZa.UI
{
    /// <summary>
    /// Hands the deployment licence of the third-party grid controls to their licenser before a
    /// view that uses them is built. The data item browser of this build draws its lists with
    /// WPF's own controls, so there is no such licenser to hand a key to, and no key is kept here.
    /// </summary>
    public static class XceedDeploymentLicense
    {
        public static void SetLicense()
        {
        }
    }
}
