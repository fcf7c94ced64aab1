/*
 * Navigation link that, when followed, executes a command on a solution tree node through that
 * node's UI hierarchy. Node, MenuGuid and MenuCommandId must be set before GoToLink is called, and
 * each setter notifies only on a real change.
 */
namespace ZalveLia.Workbench.DeviceView.Navigation
{
    using System;
    using ZalveLia.Acf.Core.Authoring;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// A link to a menu command.
    /// </summary>
    public class MenuCommandLink : NavigationLink
    {
        /// <summary>
        /// Tree node whose hierarchy and item id are the target of the command.
        /// </summary>
        private IAcfTreeNode _node;
        /// <summary>
        /// Command group, passed by ref to ExecCommand.
        /// </summary>
        private Guid _menuGuid;
        /// <summary>
        /// Command id within the MenuGuid group.
        /// </summary>
        private uint _menuCommandId;

        /// <summary>
        /// Gets or sets the source node.
        /// </summary>
        public IAcfTreeNode Node
        {
            get
            {
                return this._node;
            }

            set
            {
                if (this._node != value)
                {
                    this._node = value;
                    this.NotifyPropertyChanged(() => this.Node);
                }
            }
        }

        /// <summary>
        /// Gets or sets the menu guid.
        /// </summary>
        public Guid MenuGuid
        {
            get
            {
                return this._menuGuid;
            }

            set
            {
                if (this._menuGuid != value)
                {
                    this._menuGuid = value;
                    this.NotifyPropertyChanged(() => this.MenuGuid);
                }
            }
        }

        /// <summary>
        /// Gets or sets the menu command identifier.
        /// </summary>
        public uint MenuCommandId
        {
            get
            {
                return this._menuCommandId;
            }

            set
            {
                if (this._menuCommandId != value)
                {
                    this._menuCommandId = value;
                    this.NotifyPropertyChanged(() => this.MenuCommandId);
                }
            }
        }

        /// <inheritdoc />
        public override void GoToLink()
        {
            // With the as cast, a hierarchy that is not an IVsUIHierarchy gives null, and the call
            // below throws NullReferenceException; a null Node fails here already.
            var hierarchy = this.Node.Hierarchy as IVsUIHierarchy;
            // Copied into a local because ExecCommand takes the command group by ref.
            Guid cmdGroup = this.MenuGuid;
            // Runs the command for the node's item with execution option 0 and no input or output
            // arguments.
            hierarchy.ExecCommand(this.Node.ItemId, ref cmdGroup, this.MenuCommandId, 0, IntPtr.Zero, IntPtr.Zero);
        }
    }
}
