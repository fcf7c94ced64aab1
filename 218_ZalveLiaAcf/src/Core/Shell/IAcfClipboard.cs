/*
 * Declares a clipboard service whose members match the signatures of System.Windows.Clipboard. It
 * tests for, reads and writes text, images, audio, file drop lists, data objects and data in named
 * formats. Callers depend on this interface and not on the static class.
 */
using System.Collections.Specialized;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media.Imaging;

namespace ZalveLia.Acf.Core.Shell
{
    /// <summary>
    /// Gives the interface a fixed GUID, so a lookup by GUID finds it the same way every time.
    /// </summary>
    [Guid("A5CBF19F-E2FD-4C0F-BE7C-824D994B6F35")]
    public interface IAcfClipboard : IAcfPartFactory
    {
        void Clear();
        bool ContainsAudio();
        bool ContainsData(string format);
        bool ContainsFileDropList();
        bool ContainsImage();
        bool ContainsText();
        bool ContainsText(TextDataFormat format);
        void Flush();
        Stream GetAudioStream();
        object GetData(string format);
        IDataObject GetDataObject();
        StringCollection GetFileDropList();
        BitmapSource GetImage();
        string GetText();
        string GetText(TextDataFormat format);
        /// <summary>
        /// Checks whether the given data object is the one the clipboard currently holds.
        /// </summary>
        bool IsCurrent(IDataObject data);
        void SetAudio(byte[] audioBytes);
        void SetAudio(Stream audioStream);
        void SetData(string format, object data);
        void SetDataObject(object data);
        /// <summary>
        /// In WPF, a copy value of true keeps the data on the clipboard after the application
        /// exits.
        /// </summary>
        void SetDataObject(object data, bool copy);
        void SetFileDropList(StringCollection fileDropList);
        void SetImage(BitmapSource image);
        void SetText(string text);
        void SetText(string text, TextDataFormat format);
    }
}
