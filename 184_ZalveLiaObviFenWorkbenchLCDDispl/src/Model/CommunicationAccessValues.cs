namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Model
{
    using System.ComponentModel;

    /// <summary>
    /// The concrete access mode configured for a project object.
    /// </summary>
    [TypeConverter(typeof(CommunicationAccessEnumConverter))]
    public enum CommunicationAccessValues
    {
        /// <summary>
        /// No Access to the data
        /// </summary>
        NoAccess = 0,

        /// <summary>
        /// Read-Write [External access]
        /// </summary>
        ReadWrite = 1,

        /// <summary>
        /// Read-Only [External access]
        /// </summary>
        ReadOnly = 3
    }
}
