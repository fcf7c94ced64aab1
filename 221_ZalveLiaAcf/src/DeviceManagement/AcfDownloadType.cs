namespace ZalveLia.Acf.DeviceManagement
{
    /// <summary>
    ///  Provides a basic implementation of the <see cref="IAcfDownloadType"/> interface, 
    ///  whose member should be overridden in derived class to perform specialized actions appropriate
    ///  to the system for which the derived class is intended.
    /// </summary>
    public class AcfDownloadType : AcfSymbolicElement, IAcfDownloadType
    {
        #region Private Fields

        // a nessesary field
        private int type;

        // These fields aren't presist fields, no auto save.
        private string name;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfDownloadType"/> class.
        /// </summary>
        public AcfDownloadType()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfDownloadType"/> class 
        /// using the specified value of download type and name.
        /// </summary>
        /// <param name="type">
        /// The defined value indicating the device download type.
        /// </param>
        /// <param name="name">
        /// The name of the device download type.
        /// </param>
        public AcfDownloadType(int type, string name)
        {
            // type has no setter, so the value given here stays fixed for the object's lifetime;
            // the parameterless constructor leaves it 0.
            this.type = type;
            // Goes through the Name property so the base class's naming logic runs and ends in
            // SetNameCore.
            Name = name;
        }

        /// <summary>
        /// Gets the defined value which is used to specify by way of which type of communication channel
        /// the device will be downloaded, for example, <b>0</b> for serial communication download type and 
        /// <b>1</b> for network communication download type.
        /// </summary>
        /// <value>
        /// <para>
        /// The defined value.
        /// </para>
        /// <para>
        /// Defaults: <b>0</b> is used to specify meaning of serial communication download type and
        /// <b>1</b> is used to specify meaning of network communication download type.
        /// </para>
        /// </value>
        public int Type
        {
            get
            {
                // For example, 0 for a serial download and 1 for a network download, as the type's
                // own documentation describes.
                return type;
            }
        }

        #region AcfNamedPart

        /// <summary>
        /// Returns a text representation of the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        protected override string GetNameCore()
        {
            // name is kept only in memory and is not persisted, so it is null after the
            // parameterless constructor until Name is set.
            return name;
        }

        /// <summary>
        /// Sets to the specified text representation of the current object.
        /// </summary>
        /// <param name="newName">
        /// The text representation to be set.
        /// </param>
        protected override void SetNameCore(string newName)
        {
            // Stores the name without checks; null and empty strings are accepted.
            name = newName;
        }

        #endregion AcfNamedPart
    }
}
