/*
 * Implements the application clipboard interface by passing clipboard calls straight to the static
 * WPF System.Windows.Clipboard class, so callers that hold the interface reach the system
 * clipboard without the static API. GetData catches OutOfMemoryException and reports no data
 * instead. As a part factory it answers only requests for System.Windows.IDataObject. For those it
 * hands back an empty DataObjectWrapper that the caller points at a data object through
 * Initialize. WbClipboard falls back to an instance of this class when no clipboard service is
 * found.
 */
using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media.Imaging;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Workbench.Core.Shell
{
    internal class AcfClipboard : IAcfClipboard
    {
        /// <summary>The part itself is the object to lock on (IAcfPart).</summary>
        public object SyncRoot { get { return this; } }

        #region IAcfClipboard Members

        public void Clear()
        {
            Clipboard.Clear();
        }

        public bool ContainsAudio()
        {
            return Clipboard.ContainsAudio();
        }

        public bool ContainsData(string format)
        {
            return Clipboard.ContainsData(format);
        }

        public bool ContainsFileDropList()
        {
            return Clipboard.ContainsFileDropList();
        }

        public bool ContainsImage()
        {
            return Clipboard.ContainsImage();
        }

        public bool ContainsText(System.Windows.TextDataFormat format)
        {
            return Clipboard.ContainsText(format);
        }

        public bool ContainsText()
        {
            return Clipboard.ContainsText();
        }

        public void Flush()
        {
            throw new NotImplementedException("Supported only in .NET v4.5");
        }

        public System.IO.Stream GetAudioStream()
        {
            return Clipboard.GetAudioStream();
        }

        public object GetData(string format)
        {
            // Any other exception from the clipboard read still propagates; only
            // OutOfMemoryException becomes a null result, which callers cannot tell apart from a
            // format that is not present.
            try
            {
                return Clipboard.GetData(format);
            }
            catch (OutOfMemoryException)
            {
                // Happened when special device attached.
                return null;
            }
        }

        public System.Windows.IDataObject GetDataObject()
        {
            return Clipboard.GetDataObject();
        }

        public System.Collections.Specialized.StringCollection GetFileDropList()
        {
            return Clipboard.GetFileDropList();
        }

        public System.Windows.Media.Imaging.BitmapSource GetImage()
        {
            return Clipboard.GetImage();
        }

        public string GetText(System.Windows.TextDataFormat format)
        {
            return Clipboard.GetText(format);
        }

        public string GetText()
        {
            return Clipboard.GetText();
        }

        public bool IsCurrent(System.Windows.IDataObject data)
        {
            return Clipboard.IsCurrent(data);
        }

        public void SetAudio(System.IO.Stream audioStream)
        {
            Clipboard.SetAudio(audioStream);
        }

        public void SetAudio(byte[] audioBytes)
        {
            Clipboard.SetAudio(audioBytes);
        }

        public void SetData(string format, object data)
        {
            Clipboard.SetData(format, data);
        }

        public void SetDataObject(object data, bool copy)
        {
            Clipboard.SetDataObject(data, copy);
        }

        public void SetDataObject(object data)
        {
            Clipboard.SetDataObject(data);
        }

        public void SetFileDropList(System.Collections.Specialized.StringCollection fileDropList)
        {
            Clipboard.SetFileDropList(fileDropList);
        }

        public void SetImage(System.Windows.Media.Imaging.BitmapSource image)
        {
            Clipboard.SetImage(image);
        }

        public void SetText(string text, System.Windows.TextDataFormat format)
        {
            Clipboard.SetText(text, format);
        }

        public void SetText(string text)
        {
            Clipboard.SetText(text);
        }

        #endregion

        #region IAcfPartFactory Members

        public ZalveLia.Acf.IAcfPart CreatePart(Type objectType)
        {
            // Stays null for any other type, so CreatePart and IsAllowCreatePart agree: a type
            // refused by IsAllowCreatePart yields null here.
            IAcfPart part = null;
            if (objectType == typeof(System.Windows.IDataObject))
            {
                // Built with the parameterless constructor, so neither inner object is set:
                // GetData returns null, and the other forwarding members need Initialize to be
                // called first.
                part = new DataObjectWrapper();
            }
            return part;
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            // Compared by exact type, so a class implementing the interface, or the Windows Forms
            // IDataObject, is not accepted.
            bool result = (objectType == typeof(System.Windows.IDataObject));
            return result;
        }

        #endregion
    }
}
