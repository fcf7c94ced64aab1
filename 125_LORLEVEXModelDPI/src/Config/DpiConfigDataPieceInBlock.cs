using System.Collections.Generic;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Config
{
    /// <summary>
    /// Represents a single data piece within a configuration block.
    /// </summary>
    public class DpiConfigDataPieceInBlock : DpiConfigDataPiece
    {
        /// <summary>
        /// Gets the configuration block containing this piece.
        /// </summary>
        public DpiConfigBlock Block { get; private set; }

        /// <summary>
        /// Gets the byte index of the data in this piece within the provided block.
        /// </summary>
        public int ByteIndex { get; private set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DpiConfigDataPieceInBlock"/> class.
        /// </summary>
        /// <param name="location">The location this piece represents to be written.</param>
        /// <param name="data">A complete list of the data sent to the location.</param>
        /// <param name="block">The configuration block containing this piece.</param>
        /// <param name="byteIndex">The byte index of the data in this piece within the provided block.</param>
        public DpiConfigDataPieceInBlock(DpiConfigId location, IList<byte> data, DpiConfigBlock block, int byteIndex) : base(location, data)
        {
            // ByteIndex is stored as given and is not checked against the block's length.
            Block = block;
            ByteIndex = byteIndex;
        }
    }
}
