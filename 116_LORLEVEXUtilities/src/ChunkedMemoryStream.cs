using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Collections;

namespace LORLEVEX.Utilities {

    /* 
     * The implementation of this memory stream is quite fast
     * for Read, Write, and Seek
     * 
     * How it works:
     * 
     * It Stores an internal linked list of chunks.
     * These Chunks are byte arrays, with a size of ChunkSize defined as a private
     *      constant variable
     * The chunks are all stored in another list, in a block
     * Each block contains more than one one chunk, defined in BlockSize as
     *      private constant variable
     * 
     */

    public class ChunkedMemoryStream : Stream {

        //
        // These two variables are used to determine the size of the buffers
        //
        private static readonly int s_BlockBitShift = 12;
        /// <summary>
        /// With a shift of 12 a block holds 4096 chunks.
        /// </summary>
        private static readonly int s_MaxChunksPerBlock = 1 << s_BlockBitShift;
        private static readonly int s_ChunkBitShift = 13; //  (2^8 = 256 byte chunks) (2^13 = 8 kB chunks)
        /// <summary>
        /// With a shift of 13 a chunk is 8192 bytes, so a full block covers 8192 times 4096 bytes,
        /// that is 32 MB.
        /// </summary>
        private static readonly int s_ChunkSize = 1 << s_ChunkBitShift;
        /// <summary>
        /// The mask keeps the low 13 bits of a position, giving the byte offset inside its chunk.
        /// </summary>
        private static readonly int s_ChunkMask = s_ChunkSize - 1;
        private bool m_isClosed;
        /// <summary>
        /// The allocator is static, so all instances share one buffer pool and every chunk must go
        /// back to it when the stream is closed or shrunk.
        /// </summary>
        private static readonly BufferAllocator s_Allocator = new BufferAllocator(s_ChunkSize);

        /// <summary>
        /// The Data that is stored in this stream
        /// </summary>
        private LinkedList<List<byte[]>> m_data = new LinkedList<List<byte[]>>();

        //This offset can be on the edge of the maximum index of a chunk (ChunkSize - 1) as a final index.
        //This means that it would be one position farther back, on the edge of the next chunk.
        private int m_byteIndex;

        /// <summary>
        /// If we are in the Read/Write function, this is the size that the final chunk we write will be. This is to 
        /// prevent the SetLength and GetLength from containing extra chunks and bytes if the final chunk is flagged as
        /// complete but not actually full.
        /// </summary>
        private int m_lastChunkSize;

        /// <summary>
        /// The position is stored as this block node plus m_chunkIndex and m_byteIndex rather than
        /// as one long.
        /// </summary>
        private LinkedListNode<List<byte[]>> m_currentBlock;

        /// <summary>
        /// Index of the current chunk inside m_currentBlock, from 0 to the block's chunk count
        /// minus 1.
        /// </summary>
        private int m_chunkIndex;

        /// <summary>
        /// Creates a new Chunked Memory Stream
        /// </summary>
        public ChunkedMemoryStream() {

            //Add the first chunk and thus the first block
            m_data.AddLast(new List<byte[]>());
            // There is always at least one chunk, so m_data.Last and the current chunk are never
            // null while the stream is open.
            m_data.Last.Value.Add(s_Allocator.GetBuffer());
            m_currentBlock = m_data.Last;

        }

        /// <summary>
        /// Closes this stream
        /// </summary>
        public override void Close() {
            m_isClosed = true;
            // Each buffer is handed back to the shared allocator before its block is removed,
            // emptying the stream.
            while (m_data.Count > 0) {
                foreach (byte[] dat in m_data.Last.Value) {
                    s_Allocator.ReturnBuffer(dat);
                }
                m_data.RemoveLast();
            }
            base.Close();
        }

        /// <summary>
        /// Returns true if the stream hasn't been closed
        /// </summary>
        public override bool CanRead {
            [DebuggerStepThrough]
            get { return !m_isClosed; }
        }

        /// <summary>
        /// Returns true if the stream hasn't been closed
        /// </summary>
        public override bool CanSeek {
            [DebuggerStepThrough]
            get { return !m_isClosed; }
        }

        /// <summary>
        /// Returns true if the stream hasn't been closed
        /// </summary>
        public override bool CanWrite {
            [DebuggerStepThrough]
            get { return !m_isClosed; }
        }

        /// <summary>
        /// Does nothing in this stream
        /// </summary>
        public override void Flush() {
        }

        /// <summary>
        /// Gets the length of this stream in bytes
        /// </summary>
        public override long Length {
            get {
                // Full blocks and full chunks are counted at their full size, and only the last
                // chunk uses m_lastChunkSize. For example 1 block holding 2 chunks with 100 bytes
                // in the last gives 8192 + 100 = 8292.
                return ((long)(m_data.Count - 1) << (s_ChunkBitShift + s_BlockBitShift)) +
                    ((long)(m_data.Last.Value.Count - 1) << s_ChunkBitShift) + m_lastChunkSize;
            }
        }

        /// <summary>
        /// The current position of this stream
        /// </summary>
        public override long Position {
            get {
                // The block index is not stored, so getting the position walks the linked list
                // from the start.
                int blockIndex = 0;
                LinkedListNode<List<byte[]>> blockEnum = m_data.First;
                while (blockEnum != m_currentBlock) {
                    blockEnum = blockEnum.Next;
                    blockIndex++;
                }
                return ((long)blockIndex << s_ChunkBitShift + s_BlockBitShift) +
                    ((long)m_chunkIndex << s_ChunkBitShift) +
                    m_byteIndex;
            }
            set {
                // Setting a position past the end grows the stream first, so the target chunk
                // exists before it is located.
                if (value > Length) {
                    SetLength(value);
                }
                if (value < 0) {
                    throw new ArgumentOutOfRangeException("value", "value must be greather than or equal to 0");
                }

                //
                // This will decompose the position into the offset
                //

                //
                // Note that there are effectively THREE side by side arrays here.
                //      The total index of the arrays is (index of this block in the blocks) * ChunkSize * BlockSize + 
                //                                      (index in this chunk) * ChunkSize +
                //                                      byteindex
                //


                long longblockpos =  (value >> (s_ChunkBitShift + s_BlockBitShift));
                // Walks to the block holding the target; the block number is the position shifted
                // right by 25 bits.
                LinkedListNode<List<byte[]>> nextblk = m_data.First;
                for (int i = 0; i < longblockpos; i ++) {
                    nextblk = nextblk.Next;
                }

                m_currentBlock = nextblk;
                // Takes the chunk bits and clears the block bits above them. For example position
                // 8292 gives block 0, chunk 1, byte 100.
                m_chunkIndex = (int)((value >> s_ChunkBitShift) & ~ (longblockpos << s_BlockBitShift));
                m_byteIndex = (int)(value & (s_ChunkMask));
            }
        }

        /// <summary>
        /// Reads a block of data from the stream
        /// </summary>
        /// <param name="buffer">The buffer to read into</param>
        /// <param name="offset">The offset that the data is written to.</param>
        /// <param name="count">The amount of data to write</param>
        public override int Read(byte[] buffer, int offset, int count) {
            if (m_isClosed) { throw new InvalidOperationException("Cannot operate on a closed stream"); }
            if (count < 0) { throw new ArgumentOutOfRangeException("count"); }
            int leftToRead = count;

            while (leftToRead > 0) {
                // This is limited by what is left in the current chunk, and for the last chunk by
                // m_lastChunkSize, so a read never passes the logical end.
                int copysize = Math.Min(GetMaxChunkCopy(), leftToRead);
                // Buffer.BlockCopy checks the destination bounds and throws when offset plus count
                // is larger than the buffer.
                Buffer.BlockCopy(m_currentBlock.Value[m_chunkIndex], m_byteIndex, buffer, offset, copysize);
                leftToRead -= copysize;
                offset += copysize;
                m_byteIndex += copysize;

                // Note that this will only inc chunk as this statement is evaluated.
                if (copysize == 0 || m_byteIndex == s_ChunkSize &&
                    !IncChunk()) { break; }

            }
            // This is the number of bytes actually read, which can be less than count at the end
            // of the stream.
            return count - leftToRead;
        }

        /// <summary>
        /// Seeks this chunked memory stream to a given place
        /// </summary>
        public override long Seek(long offset, SeekOrigin origin) {
            if (m_isClosed) { throw new InvalidOperationException("Cannot operate on a closed stream"); }
            switch (origin) {
                case SeekOrigin.Begin:
                    // A negative target is rejected by the Position setter, and a target past the
                    // end extends the stream.
                    Position = offset;
                    break;
                case SeekOrigin.Current:
                    Position = Position + offset;
                    break;
                case SeekOrigin.End:
                    Position = Length + offset;
                    break;
                default: throw new ArgumentOutOfRangeException("origin");

            }
            return Position;
        }

        /// <summary>
        /// Sets the length of the stream
        /// </summary>
        public override void SetLength(long value) {
            if (m_isClosed) { throw new InvalidOperationException("Cannot operate on a closed stream"); }
            // Makes sure that all the chunks have actually been created, so their size is correct.

            long chunkTotalNeededSize = (value >> s_ChunkBitShift) + 1; // to round up.
            // A length of 8192 gives 2 chunks and 0 bytes in the last one, which keeps the Length
            // formula correct.
            m_lastChunkSize = (int)(value & s_ChunkMask);

            // The position is saved before the chunk layout changes so it can be clamped
            // afterwards.
            long currentPos = Position;

            //This is used to transfer from one block to another while in this function
            LinkedListNode<List<byte[]>> lastBlock = m_data.Last;

            long chunkTotalSize = TotalChunkCount;

            if (chunkTotalSize < chunkTotalNeededSize) {

                // Allocates chunks needed to make that size
                for (long i = chunkTotalSize; i < chunkTotalNeededSize; i++) {

                    // The last block is filled up to 4096 chunks before a new block is started.
                    if (lastBlock.Value.Count < s_MaxChunksPerBlock) {
                        lastBlock.Value.Add(s_Allocator.GetBuffer());
                    } else {
                        m_data.AddLast(new List<byte[]>());
                        lastBlock = m_data.Last;
                        m_data.Last.Value.Add(s_Allocator.GetBuffer());
                    }

                }

            } else {

                // Get rid of the chunks that are not needed, but only if they do not fit

                for (long i = chunkTotalSize; i > chunkTotalNeededSize; i--) {

                    // Removed chunks go back to the shared pool, and a block left empty is
                    // unlinked. At least one chunk always remains because the needed count is at
                    // least 1.
                    s_Allocator.ReturnBuffer(lastBlock.Value[lastBlock.Value.Count - 1]);
                    lastBlock.Value.RemoveAt(lastBlock.Value.Count - 1);
                    if (lastBlock.Value.Count == 0) {
                        lastBlock = lastBlock.Previous;
                        m_data.RemoveLast();
                    }

                }

            }
            // Changes the current position if it does not fit as well.
            if (Length < currentPos) {
                // When the old position lies past the new end, it moves to the end.
                m_currentBlock = m_data.Last;
                m_chunkIndex = m_data.Last.Value.Count - 1;
                m_byteIndex = m_lastChunkSize;
            }

        }
        /// <summary>
        /// Writes a block of data to the stream
        /// </summary>
        /// <param name="buffer">The buffer containing the data</param>
        /// <param name="offset">The offset where the data is found.</param>
        /// <param name="count">The amount of data to write</param>
        public override void Write(byte[] buffer, int offset, int count) {
            if (m_isClosed) { throw new InvalidOperationException("Cannot operate on a closed stream"); }
            if (count < 0) { throw new ArgumentOutOfRangeException("count"); }
            int leftToCopy = count;

            // When the write would run past the end, the stream grows first so every chunk it
            // touches exists.
            long currentposdiff = Position + leftToCopy - Length;
            if (currentposdiff > 0) {
                SetLength(Length + currentposdiff);
            }

            while (leftToCopy > 0) {
                int amountToCopy = Math.Min(GetMaxChunkCopy(), leftToCopy);
                Buffer.BlockCopy(buffer, offset, m_currentBlock.Value[m_chunkIndex], m_byteIndex, amountToCopy);
                leftToCopy -= amountToCopy;
                offset += amountToCopy;
                // At a chunk boundary the position moves to byte 0 of the next chunk instead of
                // sitting at 8192.
                if (amountToCopy + m_byteIndex >= s_ChunkSize) {
                    IncChunk();
                } else {
                    m_byteIndex += amountToCopy;
                }

            }
        }

        /// <summary>
        /// Gets wether this chunked memory stream is equal to this one
        /// </summary>
        public override bool Equals(object obj) {
            ChunkedMemoryStream otherStream = obj as ChunkedMemoryStream;
            // The check covers both null and a different type, because the as cast yields null for
            // a non-matching object.
            if (otherStream.IsNull()) { return false; }
            if (otherStream.Length != Length) { return false; }

            IEnumerator<Tuple<byte[],int>> thisEnum = EnumerateChunks().GetEnumerator();
            IEnumerator<Tuple<byte[],int>> otherEnum = otherStream.EnumerateChunks().GetEnumerator();

            while (thisEnum.MoveNext()) {
                if (!otherEnum.MoveNext()) { return false; }
                // Each chunk's used size is compared before its bytes, and only that many bytes
                // are compared.
                if (thisEnum.Current.Item2 != otherEnum.Current.Item2) { return false; }
                if (CollectionExtensions.MemoryCompare(thisEnum.Current.Item1, otherEnum.Current.Item1, thisEnum.Current.Item2) != 0) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Gets the hash code of this chunked memory stream
        /// </summary>
        public override int GetHashCode() {
            bool isFirst = true;
            int hashCode = 0;
            foreach (Tuple<byte[], int> item in EnumerateChunks()) {
                // Only the first chunk is hashed in full; later chunks add just their first byte,
                // so streams that differ past the first chunk can share a hash.
                if (isFirst) {
                    hashCode = IntHashAlgorithm.GetNextSequenceHash(hashCode, item.Item1.GetSubList(0, item.Item2));
                    isFirst = false;
                } else {
                        hashCode = IntHashAlgorithm.GetNextHashCode(hashCode, new byte[] { item.Item1[0] });
                }
            }
            return hashCode;
        }

        /// <summary>
        /// Enumerates the chunks of this stream
        /// </summary>
        private IEnumerable<Tuple<byte[], int>> EnumerateChunks() {
            LinkedListNode<List<byte[]>> current = m_data.First;
            bool isLastChunk = false;
            while (current != null) {
                for (int index_A = 0; index_A < current.Value.Count; index_A++) {
                    // Only the final chunk of the final block reports m_lastChunkSize; every other
                    // chunk reports the full chunk size.
                    isLastChunk = (current.Next == null) && (index_A == current.Value.Count - 1);
                    yield return new Tuple<byte[], int>(current.Value[index_A], 
                        isLastChunk ? m_lastChunkSize : s_ChunkSize);
                }
                    current = current.Next;
            }
        }

        /// <summary>
        /// Writes the contents of this stream to another given stream
        /// </summary>
        public void WriteTo(Stream stream) {
            if (stream == null) { throw new ArgumentNullException("stream"); }
            if (m_isClosed) { throw new InvalidOperationException("Cannot operate on a closed stream"); }

            foreach (Tuple<byte[], int> item in EnumerateChunks()) {
                // This writes the whole content from the start whatever the current position is,
                // and leaves the position unchanged.
                stream.Write(item.Item1, 0, item.Item2);
            }
        }
        /// <summary>
        /// Increments the chunk that the current position is on. This can go to the next block.
        /// </summary>
        /// <returns></returns>
        private bool IncChunk() {
            // The last chunk of the last block cannot advance, so the caller keeps its current
            // byte index.
            if (m_chunkIndex == m_currentBlock.Value.Count - 1) {
                //Cannot Inc, at end of stream
                if (m_currentBlock.Next == null) {
                    return false;
                } else {
                    //Switch to the next block
                    m_currentBlock = m_currentBlock.Next;
                    m_chunkIndex = 0;
                }
            } else {
                m_chunkIndex++;
            }
            m_byteIndex = 0;
            return true;
        }

        /// <summary>
        /// Gets the maximum amount of data we can copy from the current chunk
        /// </summary>
        /// <returns></returns>
        private int GetMaxChunkCopy() {
            // The result is the room left in the current chunk. For example byte 100 in a full
            // chunk gives 8092.
            int result = 0 - m_byteIndex;
            if (m_currentBlock.Next == null && m_chunkIndex == m_currentBlock.Value.Count - 1) {
                //Last chunk
                result += m_lastChunkSize;
            } else {
                result += s_ChunkSize;
            }
            return result;
        }

        /// <summary>
        /// This is the total amount of chunks the current overall stream has
        /// </summary>
        private long TotalChunkCount {
            get {
                // Every block before the last is full, so 2 blocks with 3 chunks in the last give
                // 4096 + 3 = 4099.
                return ((long)(m_data.Count - 1)) * (long)s_MaxChunksPerBlock + (long)m_data.Last.Value.Count;
            }

        }


    }
}
