namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Enumerates all possible values for quality of Microvariables.
    /// </summary>
    public enum Isa5EnumQuality
    {
        /// <summary>
        /// Represents the BAD.ALL_SENSORS value.
        /// </summary>
        BAD = 0,

        /// <summary>
        /// Represents the BAD.CONFIG_ERROR value.
        /// </summary>
        BAD_CONFIG_ERROR = 4,

        /// <summary>
        /// Represents the BAD.NOT_CONNECTED value.
        /// </summary>
        BAD_NOT_CONNECTED = 8,

        /// <summary>
        /// Represents the BAD.DEVICE_FAILURE value.
        /// </summary>
        BAD_DEVICE_FAILURE = 12,

        /// <summary>
        /// Represents the BAD.SENSOR_FAILURE value.
        /// </summary>
        BAD_SENSOR_FAILURE = 16,

        /// <summary>
        /// Represents the BAD.LAST_KNOWN value.
        /// </summary>
        BAD_LAST_KNOWN = 20,

        /// <summary>
        /// Represents the BAD.COMM_FAILURE value.
        /// </summary>
        BAD_COMM_FAILURE = 24,

        /// <summary>
        /// Represents the BAD.OUT_OF_SERVICE value.
        /// </summary>
        BAD_OUT_OF_SERVICE = 28,

        /// <summary>
        /// Represents the BAD.WAITING_FOR_INIT value.
        /// </summary>
        BAD_WAITING_FOR_INITIAL_DATA = 32,

        /// <summary>
        /// Represents the UNCERTAIN.ANY value.
        /// </summary>
        UNCERTAIN = 64,

        /// <summary>
        /// Represents the UNCERTAIN.LAST_USABLE value.
        /// </summary>
        UNCERTAIN_LAST_USABLE = 68,

        /// <summary>
        /// Represents the UNCERTAIN.SENSOR_CAL value.
        /// </summary>
        UNCERTAIN_SENSOR_CAL = 80,

        /// <summary>
        /// Represents the UNCERTAIN.EGU_EXCEEDED value.
        /// </summary>
        UNCERTAIN_EGU_EXCEEDED = 84,

        /// <summary>
        /// Represents the UNCERTAIN.SUB_NORMAL value.
        /// </summary>
        UNCERTAIN_SUB_NORMAL = 88,

        /// <summary>
        /// Represents the GOOD.ANY value.
        /// </summary>
        GOOD = 192,

        /// <summary>
        /// Represents the GOOD.LOCAL_OVERRIDE value.
        /// </summary>
        GOOD_LOCAL_OVERRIDE = 216,

        /// <summary>
        /// Represents the QUALITY_NOT_SET value.
        /// </summary>
        QUALITY_NOT_SET = 65535
    }
}
