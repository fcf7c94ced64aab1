using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
    /// <summary>
    /// A channel of an I/O device, seen both as a direct variable and as a variable.
    /// </summary>
    public interface IIsa5IOSymbol : IIsa5DirectVariable, IIsa5Variable
    {
        /// <summary>
        /// True when the channel is wired to a symbolic variable.
        /// </summary>
        bool IsWired { get; }

        IAcfVariable SymbolicVariable { get; set; }

        /// <summary>
        /// The integer gains and offset apply to integer channels, and the float ones to real
        /// channels.
        /// </summary>
        int Gaina { get; set; }
        
        int Gainb { get; set; }
        
        int Offset { get; set; }

        /// <summary>
        /// The conversion function applied to the channel value.
        /// </summary>
        IIsa5Function ConvFunction { get; set; }

        IIsa5IODevice IODevice { get; }

        float Gainaf { get; set; }
        
        float Gainbf { get; set; }
        
        float Offsetf { get; set; }

        /// <summary>
        /// The position of the channel on the physical device.
        /// </summary>
        // The channel order (068's resource I/O device numbers its channels through it).
        int Order { get; set; }

        int PhysicalOrder { get; set; }

        bool IsComplexMember { get; set; }
    }
}
