using log4net;

namespace ZalveLia.JALRITO.ControllerInfoProvider.Vsx
{
    /// <summary>
    /// The log of the controller information package; the package configures it from its log
    /// configuration when it initializes.
    /// </summary>
    public static class ControllerInfoProviderLogger
    {
        public static readonly ILog Logger = LogManager.GetLogger(typeof(ControllerInfoProviderLogger));
    }
}
