namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System.ComponentModel.Design;
    using Microsoft.VisualStudio.OLE.Interop;

    /// <summary>
    /// One command asked of a node: the handlers set its state (and text), which the hierarchy
    /// hands back to the shell as OLECMDF flags. An invoke handler clears <see cref="IsHandle"/>
    /// to let the shell run its own handling afterwards.
    /// </summary>
    public class NodeMenuCommand
    {
        public NodeMenuCommand(CommandID commandId)
        {
            CommandId = commandId;
            Supported = true;
            Enabled = true;
            Visible = true;
            IsHandle = true;
        }

        public CommandID CommandId { get; private set; }

        public bool Supported { get; set; }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public bool Checked { get; set; }

        /// <summary>The text shown for the command; null keeps the shell's text.</summary>
        public string Text { get; set; }

        /// <summary>False when the shell is still to handle the command after the node's handler.</summary>
        public bool IsHandle { get; set; }

        /// <summary>The state as OLECMDF flags (supported, enabled, latched, invisible).</summary>
        public int OleStatus
        {
            get
            {
                int status = 0;
                if (Supported) status |= (int)OLECMDF.OLECMDF_SUPPORTED;
                if (Enabled) status |= (int)OLECMDF.OLECMDF_ENABLED;
                if (Checked) status |= (int)OLECMDF.OLECMDF_LATCHED;
                if (!Visible) status |= (int)OLECMDF.OLECMDF_INVISIBLE;
                return status;
            }
            set
            {
                Supported = (value & (int)OLECMDF.OLECMDF_SUPPORTED) != 0;
                Enabled = (value & (int)OLECMDF.OLECMDF_ENABLED) != 0;
                Checked = (value & (int)OLECMDF.OLECMDF_LATCHED) != 0;
                Visible = (value & (int)OLECMDF.OLECMDF_INVISIBLE) == 0;
            }
        }
    }
}
