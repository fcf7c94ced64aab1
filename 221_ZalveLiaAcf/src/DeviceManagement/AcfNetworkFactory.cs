using ZalveLia.Acf.Control.Network;


namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    /// A network factory.
    /// </summary>
    public partial class AcfNetworkFactory : AcfElement, IAcfNetworkFactory
    {
    }
}
