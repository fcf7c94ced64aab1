using System;

namespace SELDALOR.MSP.ModuleProfileLoader.Base
{
    /// <summary>
    /// One channel of a module: where its words and bits sit in the image, and its type.
    /// </summary>
    public interface IChannel
    {
        string Name { get; }
        UInt16 NumOfWords { get; }
        UInt16 WordOffset { get; }
        UInt16 NumOfBits { get; }
        UInt16 BitOffset { get; }
        DataType DataType { get; }
        IOType IOType { get; }
        bool ReadOnly { get; }
        UInt16 Value { get; }
        UInt16 OffsetPosition { get; }
        bool Monitored { get; }
    }
}
