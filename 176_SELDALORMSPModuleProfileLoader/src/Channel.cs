/*
 * Holds one channel definition's fields as values set once in the constructor and exposed through
 * the IChannel interface. The class adds no checks or logic of its own.
 */
using System;

using SELDALOR.MSP.ModuleProfileLoader.Base;

namespace SELDALOR.MSP.ModuleProfileLoader
{
    /// <summary>
    /// A class to contain the data fields of the channel definition in ModuleInfo
    /// </summary>
    class Channel : IChannel
    {
        /// <summary>
        /// Copies each argument unchanged into its property. Nothing is checked, so a null name, or
        /// any UInt16 word, bit or offset value including zero, is kept as given.
        /// </summary>
        public Channel(string name, UInt16 numOfWords, 
            UInt16 wordOffset, UInt16 numOfBits, UInt16 bitOffset, 
            DataType dataType, IOType ioType, bool readOnly, UInt16 value, UInt16 offset, bool monitored)
        {
            Name = name;
            NumOfWords = numOfWords;
            WordOffset = wordOffset;
            NumOfBits = numOfBits;
            BitOffset = bitOffset;
            DataType = dataType;            
            IOType = ioType;
            ReadOnly = readOnly;
            Value = value;
            OffsetPosition = offset;
            Monitored = monitored;
        }

        /// <summary>
        /// Every setter is private and only the constructor assigns them, so a channel's fields do
        /// not change after creation.
        /// </summary>
        public string Name
        {
            get; private set;
        }

        public UInt16 NumOfWords
        {
            get;
            private set;
        }

        public UInt16 WordOffset
        {
            get;
            private set;
        }

        public UInt16 NumOfBits
        {
            get;
            private set;
        }

        public UInt16 BitOffset
        {
            get;
            private set;
        }

        public DataType DataType
        {
            get;
            private set;
        }

        public IOType IOType
        {
            get;
            private set;
        }

        public bool ReadOnly
        {
            get;
            private set;
        }

        public UInt16 Value
        {
            get;
            private set;
        }

        /// <summary>
        /// Filled from the constructor's offset argument, which is kept apart from WordOffset and
        /// BitOffset.
        /// </summary>
        public UInt16 OffsetPosition
        {
            get;
            private set;
        }

        public bool Monitored
        {
            get;
            private set;
        }
    }
}
