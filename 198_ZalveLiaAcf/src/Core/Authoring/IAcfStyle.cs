/*
 * A style with a read-only Guid code and index, an editable name, description and icon, and an
 * image obtained for a requested Size.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZalveLia.Acf.Core.Authoring
{
	public interface IAcfStyle : IAcfPart
	{
        Guid          Code           { get; }
        string        Name           { get; set; }
        string        Description    { get; set; }

        Icon          Icon           { get; set; }
        int           Index          { get; }

        Image         GetImage(Size size);

        /// <summary>
        /// Passing false to Obsolete makes uses of these members compile with a warning rather than
        /// an error.
        /// </summary>
        [Obsolete("Use GetImageFromIcon(new Size(16, 16)) instead", false)]
        Image         Image16x16     { get; set; }
        [Obsolete("Use Index instead", false)]
        int           Index16x16     { get; }
    }
}
