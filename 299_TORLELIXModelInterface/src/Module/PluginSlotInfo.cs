using TORLELIX.ModelInterface.Common;
namespace TORLELIX.ModelInterface.Module
{
    /// <summary>
    /// Plugin slot information
    /// </summary>
    public class PluginSlotInfo
    {
        /// <summary>
        /// Gets or sets the index.
        /// </summary>
        /// <value>The index.</value>
        public int Index { get; set; }
                
        /// <summary>
        /// Gets or sets the input start index.
        /// </summary>
        /// <value>The input start index.</value>
        public int InputStartIndex { get; set; }

        /// <summary>
        /// Gets or sets the output start index.
        /// </summary>
        /// <value>The output start index.</value>
        public int OutputStartIndex { get; set; }

        /// <summary>
        /// Gets or sets the type of the slot.
        /// </summary>
        /// <value>The type of the slot.</value>
        public DeviceSlotType SlotType { get; set; }

       /// <summary>
       /// Determines whether the PluginSlotInfo is equal to the current instance.
       /// </summary>
       /// <param name="obj">The PluginSlotInfo to compare.</param>
       /// <returns>true if equal the specified System.Object instance;otherwise, false.</returns>
        public override bool Equals(object obj)
        {

            // SlotType is not part of equality, so two slots that differ only by type compare
            // equal.
            PluginSlotInfo pluginSlotInfo = obj as PluginSlotInfo;
            if (pluginSlotInfo == null)
            {
                return false;
            }
            return this.Index == pluginSlotInfo.Index &&
                this.InputStartIndex == pluginSlotInfo.InputStartIndex &&
                this.OutputStartIndex == pluginSlotInfo.OutputStartIndex;

        }
       /// <summary>
        /// Returns the hash code for the current instance.
        /// </summary>
        /// <returns>A hash code for the current instance.</returns>
        public override int GetHashCode()
        {
            int hashCode = Index;
            // The hash uses the same three fields as Equals. XOR means that swapping equal values
            // between fields gives the same hash.
            return hashCode.GetHashCode() ^ InputStartIndex.GetHashCode() ^ OutputStartIndex.GetHashCode();
        }
    }
}
