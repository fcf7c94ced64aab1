using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// A single unit of configuration from a DPI. There may be many of these per configuration set.
    /// </summary>
    public class DpiConfigBlock
    {
        /// <summary>
        /// The number of bytes of data required to make a valid data block.
        /// </summary>
        public const int RequiredDataLength = 64;

        /// <summary>
        /// Gets the block number.
        /// </summary>
        public UInt16 BlockNumber { get; private set; }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public ReadOnlyCollection<byte> Data { get; private set; }
        /// <summary>
        /// Backs Data; clones made with a new block number share this list.
        /// </summary>
        private List<byte> m_data;

        /// <summary>
        /// Returns a clone of the block with a different block number.
        /// </summary>
        /// <param name="blockNumber"></param>
        /// <returns></returns>
        public DpiConfigBlock GetWithNewBlockNumber(UInt16 blockNumber)
        {
            return new DpiConfigBlock(this, blockNumber);
        }

        /// <summary>
        /// Shares the data list rather than copying it; this is enough because the list is never
        /// changed after construction.
        /// </summary>
        private DpiConfigBlock(DpiConfigBlock block, UInt16 blockNumber)
        {
            BlockNumber = blockNumber;
            m_data = block.m_data;
            Data = new ReadOnlyCollection<byte>(m_data);
        }

        public DpiConfigBlock(UInt16 blockNumber, IEnumerable<byte> data)
        {
            Guard.ArgumentNotNull(data, "data");
            BlockNumber = blockNumber;
            m_data = new List<byte>(data);
            Data = new ReadOnlyCollection<byte>(m_data);

            // Checked after assignment, so a wrong length throws before the object can be used.
            if (m_data.Count != RequiredDataLength)
                throw new ArgumentOutOfRangeException("data", "data must be a 64-byte array");
        }


        public override bool Equals(object obj)
        {
            DpiConfigBlock a = obj as DpiConfigBlock;
            if (a == null)
            {
                return false;
            }
            if (BlockNumber != a.BlockNumber)
            {
                return false;
            }
            // Both lengths are fixed at 64 by the constructor, so indexing by the constant can't
            // run past either list.
            for (int i = 0; i < RequiredDataLength; i++)
            {
                if (m_data[i] != a.m_data[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            // Uses the same block number and bytes as Equals, so equal blocks hash alike.
            return IntHashAlgorithm.GetHashCode(BlockNumber, Data.GetSequenceHash());
        }
    }
}
