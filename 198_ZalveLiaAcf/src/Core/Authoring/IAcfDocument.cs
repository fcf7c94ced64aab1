using System.Windows.Forms;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfDocument : IAcfNotifyChange
    {
        bool IsDirty { get; }
        /// <summary>
        /// Declared directly rather than through IDisposable, so a using statement does not accept
        /// this interface.
        /// </summary>
        void Dispose();
    }
}
