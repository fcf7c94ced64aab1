using System.Collections.Generic;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// Represents an <see cref="IAcfDataType"/> collection.
    /// </summary>
	public class AcfDataTypeCollection : AcfCollection<IAcfDataType>
	{
        /// <summary>
        /// Creates an empty <see cref="AcfDataTypeCollection"/>.
        /// </summary>
        public AcfDataTypeCollection()
		{
		}

        /// <summary>
        /// Creates an <see cref="AcfDataTypeCollection"/> by copying elements from the specified
        /// sequence.
        /// </summary>
        /// <param name="dataTypes">the sequence to copy</param>
        public AcfDataTypeCollection(IEnumerable<IAcfDataType> dataTypes)
            : base(dataTypes)
        {
		}
	}
}
