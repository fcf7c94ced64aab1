using System.Drawing;
using ZalveLia.Acf.Core.Authoring;

namespace  ZalveLia.Workbench.Controls.BlockLibrary
{
    /// <summary>
    /// This interface is used to get to UI data of the function block
    /// </summary>
    public interface IWbBlockStencil:
        IAcfStencilPart,
        IAcfCommandInfo,
        IAcfHelpLinkedPart
    {
        /// <summary>
        /// The ttoolbox tab group's name property for a stencil based block
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// The ttoolbox Expression's name property for a stencil based block
        /// </summary>
        string ExpressionName { get; }

        /// <summary>
        /// A 32-pixel icon in System.Drawing form, for Windows Forms.
        /// </summary>
        Icon Icon32 { get; }
    }
}
