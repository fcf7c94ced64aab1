/*
 * Registers styles by Guid with either an Image or an Icon, looks them up by Guid or by file name,
 * and builds ImageLists at 16x16 or at a given size; it is also disposable and a service provider.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ZalveLia.Acf.Core.Authoring
{
	[GuidAttribute("e0e58b51-8e5c-4f5e-8884-b63e5e26cc79")]
    public interface IAcfStyleManager : IEnumerable<IAcfStyle>, IServiceProvider, IDisposable
	{
        ImageList               GetImageList16x16       ();
        ImageList               GetImageList            (Size size);

		bool					ContainsStyle			(Guid guid);
		IAcfStyle					GetStyle				(Guid guid);
        IAcfStyle					GetExtensionStyle		(string fileName);

        void                    RegisterStyle			(Guid guid, string name, string description, Image   image16x16);


        void                    RegisterStyle			(Guid guid, string name, string description, System.Drawing.Icon icon);

		/// <summary>
		/// Obsolete with the error flag set to true, so any call to Update fails to compile.
		/// </summary>
		[Obsolete("Useless", true)]
        void                    Update                  (IAcfStyle style);
    }
}
