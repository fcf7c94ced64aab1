namespace telvoTor.ECIP.CIP
{
    /// <summary>
    /// Port type (attribute 2 of the Port object, a UINT) with the numbers of the CIP
    /// specification. None is type 0, a connection that ends in this device.
    /// </summary>
    public enum PortObjectPortTypes : ushort
    {
        None = 0,
        Backplane = 1,
        ControlNet = 2,
        ControlNetRedundant = 3,
        EtherNetIP = 4,
        DeviceNet = 5,
        CompoNet = 200,
        ModbusTCP = 201,
        ModbusSL = 202,
        SercosIII = 203,
        NotConfigured = 0xFFFF
    }
}
