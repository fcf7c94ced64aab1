/*
 * Holds a 32-bit command word together with a reference value that can be read or written either
 * as an unsigned integer or as a float. Both views go through the single m_reference field, so
 * Reference and ReferenceF are two accessors of one stored value. The constructor chosen only
 * decides which view is written first.
 */
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;


namespace LORLEVEX.Model.DPI.Node
{
    /// <summary>
    /// Command/Reference Pair
    /// </summary>
    public struct CommandReference
    {
        private uint m_command;
        private Int32Float m_reference;

        /// <summary>
        /// Command
        /// </summary>
        public uint Command
        {
            [DebuggerStepThrough]
            get { return m_command; }

            [DebuggerStepThrough]
            set { m_command = value; }
        }

        /// <summary>
        /// Reference
        /// </summary>
        public uint Reference
        {
            [DebuggerStepThrough]
            get { return m_reference.UInt32; }

            [DebuggerStepThrough]
            set { m_reference.UInt32 = value; }
        }

        /// <summary>
        /// Reference as a Float
        /// </summary>
        public float ReferenceF
        {
            [DebuggerStepThrough]
            get { return m_reference.Float; }

            [DebuggerStepThrough]
            set { m_reference.Float = value; }
        }

        /// <summary>
        /// Initialize new CommandReference instance.
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="reference">Reference.</param>
        public CommandReference(uint command, uint reference)
        {
            // Sets the reference through its UInt32 view; the float constructor below differs only
            // in writing the Float view instead.
            m_command = command;
            m_reference = new Int32Float()
            {
                UInt32 = reference
            };
        }

        /// <summary>
        /// Initialize new CommandReference instance.
        /// </summary>
        /// <param name="command">Command</param>
        /// <param name="reference">Reference.</param>
        public CommandReference(uint command, float reference)
        {
            m_command = command;
            m_reference = new Int32Float()
            {
                Float = reference
            };
        }

        public override string ToString()
        {
            // Prints the reference through its unsigned integer view, so a value stored with the
            // float constructor still shows as an integer, followed by the command in hex.
            return Reference.ToString() + " - " + Math2.ToHexString(Command);
        }
    }
}
