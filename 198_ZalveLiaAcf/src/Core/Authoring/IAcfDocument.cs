/*
 * Declared partial, so other declarations may add members; this one adds Dispose.
 */
using System.Windows.Forms;

namespace ZalveLia.Acf.Core.Authoring
{
    public partial interface IAcfDocument : IAcfNotifyChange
    {
        void Dispose();
    }
}
