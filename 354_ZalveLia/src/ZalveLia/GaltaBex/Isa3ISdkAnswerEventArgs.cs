using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ZalveLia.GaltaBex
{
    /// <summary>
    /// A EventArgs containing a packet.
    /// </summary>
    public class Isa3ISdkAnswerEventArgs : EventArgs
    {
        /// <summary>
        /// A packet.
        /// </summary>
        private readonly Byte[] _packet;

        /// <summary>
        /// <see cref="Packet"/>.
        /// </summary>
        private readonly ReadOnlyCollection<Byte> _exposedPacket;

        /// <summary>
        /// An error that partially or totally prevented the packet to be read.
        /// </summary>
        private InvalidOperationException _error;



        /// <summary>
        /// Initializes a new instance iof the <see cref="Isa3ISdkAnswerEventArgs"/> class.
        /// </summary>
        /// <param name="packet">A packet. A null packet is treated as an empty one.</param>
        public Isa3ISdkAnswerEventArgs(Byte[] packet)
        {
            // A null packet becomes an empty array, so Packet is never null and subscribers can
            // read it without a null check.
            var effective = packet;
            if (null == effective) {
                effective = new Byte[0];
            }

            _packet = effective;
            // The exposed list is a copy, so changes made later to the caller's array are not seen
            // through Packet.
            _exposedPacket = effective.ToList().AsReadOnly();
        }



        /// <summary>
        /// A packet.
        /// </summary>
        public IList<Byte> Packet
        {
            get
            {
                return _exposedPacket;
            }
        }

        /// <summary>
        /// An error that partially or totally prevented the packet to be read.
        /// </summary>
        public InvalidOperationException Error
        {
            get
            {
                return _error;
            }

            internal set
            {
                // Error can only be set to an exception, never cleared back to null once set.
                if (null == value) {
                    throw new ArgumentNullException("value");
                }
                _error = value;
            }
        }
    }
}
