namespace TORLELIX.DeviceConfiguration.CIPDataType
{
    using System.Linq;

    /// <summary>
    /// This class implements an CIP array defined in the CIP specification. 
    /// </summary>
    public class CIPArray : CIPComposeDataType
    {
        /// <summary>
        /// Initializes a new instance of the CIPArray class.
        /// </summary>
        /// <param name="parent">The parent of the data type.</param>
        public CIPArray(object parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Gets the count of the array's items.
        /// </summary>
        public int Count
        {
            get 
            {
                // The count is the number of stored entries, including null items, not the largest
                // index.
                return this.ItemsList.Count();
            }
        }
    }
}
