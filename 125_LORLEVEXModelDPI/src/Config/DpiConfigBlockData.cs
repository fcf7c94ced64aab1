using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Abstraction for a core piece of data within this library: the data in configuration isn't completely parsed in this library.
    /// DpiConfigData represents data from a DPI that has not been parsed into blocks. This class is immutable.
    /// </summary>
    public class DpiConfigBlockData
    {
        private readonly List<DpiConfigBlock> m_blocks;

        /// <summary>
        /// Gets the list of config blocks.
        /// </summary>
        /// <value>
        /// The blocks.
        /// </value>
        public ReadOnlyCollection<DpiConfigBlock> Blocks { get; private set; }

        /// <summary>
        /// Renumbers blocks to match their positions, so BlockNumber always equals the index.
        /// Passing in a block with the wrong number leaves that caller's block unchanged, because a
        /// renumbered clone replaces it here.
        /// </summary>
        public DpiConfigBlockData(IEnumerable<DpiConfigBlock> blocks)
        {
            m_blocks = new List<DpiConfigBlock>(blocks);
            Blocks = new ReadOnlyCollection<DpiConfigBlock>(m_blocks);

            // Block numbers are UInt16, so a position above 65535 couldn't be stored.
            if (m_blocks.Count > 65535)
            {
                throw new ArgumentOutOfRangeException("blocks", "there can not be more than 65535 blocks!");
            }
            for (int i = 0; i < m_blocks.Count; i++)
            {
                var block = m_blocks[i];
                if (block.BlockNumber != i)
                {
                    m_blocks[i] = block.GetWithNewBlockNumber((UInt16)i);
                }
            }
        }

        public override int GetHashCode()
        {
            // Block hashes include their position-based numbers, so order matters.
            return m_blocks.GetSequenceHash();
        }

        public override bool Equals(object obj)
        {
            DpiConfigBlockData a = obj as DpiConfigBlockData;
            if (a.IsNull())
            {
                return false;
            }
            // Lists of different lengths are never equal.
            if (m_blocks.Count != a.m_blocks.Count)
            {
                return m_blocks.Count == a.m_blocks.Count;
            }
            for (int i = 0; i < m_blocks.Count; i++)
            {
                if (!m_blocks[i].Equals(a.m_blocks[i]))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
