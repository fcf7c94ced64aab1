using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Represents a cached buffer allocator that is full fragmentation free.
    /// </summary>
    public class BufferAllocator
    {
        /// <summary>
        /// The length of all possible buffer allocations
        /// </summary>
        private readonly int m_length;

        /// <summary>
        /// The available buffers being stored.
        /// </summary>
        private WeakHashSet<byte[]> m_availableBuffers = new WeakHashSet<byte[]>();

        /// <summary>
        /// Create a new buffer allocator for the length
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public BufferAllocator(int length)
        {
            // The length is not checked here. A negative value fails only when GetBuffer
            // allocates.
            m_length = length;
        }

        /// <summary>
        /// Gets a cached buffer, if one is available.
        /// Otherwise, it creates a new buffer of the appropriate
        /// length.
        /// </summary>
        public byte[] GetBuffer()
        {
            // GetBuffer and ReturnBuffer share this lock, so the pool is never read and changed at
            // the same time.
            lock(this)
            {
                // Grab the first buffer.  If that fails, null is returned.
                byte[] data = m_availableBuffers.FirstOrDefault();

                // Create a new buffer if no data was found
                if (data.IsNull())
                {
                    // A new buffer is zeroed. A reused buffer keeps whatever bytes its previous
                    // user left.
                    return new byte[m_length];
                }

                // Remove the buffer from the pool
                m_availableBuffers.Remove(data);

                return data;
            }
        }

        /// <summary>
        /// Return a buffer to the cache pool
        /// </summary>
        public void ReturnBuffer(byte[] buffer)
        {
            if (buffer.IsNull())
            {
                // A null buffer is ignored instead of rejected.
                return;
            }

            // Ensure bad data is not put into the pool
            if(buffer.Length != m_length)
            {
                // Only exact-length buffers are accepted, so every buffer handed out is m_length
                // bytes long.
                throw new ArgumentException(
                    String.Format(CultureInfo.InvariantCulture, "buffer must be {0} bytes long.", m_length),
                    "buffer");
            }

            lock(this)
            {
                m_availableBuffers.Add(buffer);
            }
        }
    }
}
