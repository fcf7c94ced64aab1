namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PluginModuleInfoExtension
{
    /// <summary>
    /// The PluginModuleInfoExtension definition.
    /// </summary>
    public enum UPModulePageType : ushort
    {
        /// <summary>
        /// The ALl Page.
        /// </summary>
        All = 0,
        /// <summary>
        /// The General Page
        /// </summary>
        General = 1
    }


    /// <summary>
    /// PluginModule Vendor Id, Module ID and Module Rev defined here.
    /// </summary>
    public enum UPModulePhysicalIds : ushort
    {
        /// <summary>
        ///  UP Analog 2080-IF2 Module Id
        /// </summary>
        Analog_2080_IF2 = 96,

        /// <summary>
        /// UP Analog 2080-IF4 Module Id
        /// </summary>
        Analog_2080_IF4 = 98,

        /// <summary>
        /// UP Analog 2080-OF2 Module Id
        /// </summary>
        Analog_2080_OF2 = 100,

        /// <summary>
        /// UP Analog 2080-TC2 Module Id
        /// </summary>
        Analog_2080_TC2 = 102,

        /// <summary>
        /// UP Analog 2080-RTD2 Module Id
        /// </summary>
        Analog_2080_RTD2 = 104,

        /// <summary>
        /// UP  Speciaty 2080-LC20-MEMBAK-RTC Module Id
        /// </summary>
        Speciaty_2080_MEMBAK_RTC = 2,

        /// <summary>
        /// UP Speciaty 2080-LC30-MEMBAK-RTC2 Module Id
        /// </summary>
        Speciaty_2080_MEMBAK_RTC2 = 4,

        /// <summary>
        /// UP Speciaty 2080-MOT-HSC Module Id
        /// </summary>
        Speciaty_2080_MOT_HSC = 48,

        /// <summary>
        /// UP Speciaty 2080-TRIMPOT6 Module Id
        /// </summary>
        Speciaty_2080_TRIMPOT6 = 72,

        /// <summary>
        /// UP Speciaty 2080-SDCARD Module Id
        /// </summary>
        Speciaty_2080_SD_CARD = 18,

        /// <summary>
        /// UP Digital 2080-IQ4 Module Id
        /// </summary>
        Digital_2080_IQ4 = 192,

        /// <summary>
        /// UP Digital 2080-OB4 Module Id
        /// </summary>
        Digital_2080_OB4 = 193,

        /// <summary>
        /// UP Digital 2080-OV4 Module Id
        /// </summary>
        Digital_2080_OV4 = 194,

        /// <summary>
        /// UP Digital 2080-IQ4OB4 Module Id
        /// </summary>
        Digital_2080_IQ4OB4 = 195,

        /// <summary>
        /// UP Digital 2080-IQ4OV4 Module Id
        /// </summary>
        Digital_2080_IQ4OV4 = 196,

        /// <summary>
        /// UP Digital 2080_OW4I Module Id
        /// </summary>
        Digital_2080_OW4I = 197,

        /// <summary>
        /// UP Communication 2080-SERIALISOL Module Id
        /// </summary>
        Communication_2080_SERIAL_ISOL = 32,

        /// <summary>
        /// UP Communication 2080_DNET20 Module Id
        /// </summary>
        Communication_2080_DNET20 = 34
    }
}
