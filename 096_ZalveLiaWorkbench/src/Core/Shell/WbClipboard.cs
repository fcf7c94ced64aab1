/*
 * Gives code a clipboard object that prefers a clipboard service found through the given element's
 * context and otherwise uses the direct AcfClipboard. The constructor resolves the target once and
 * stores it. The clipboard and part-factory members then forward to it unchanged, so behaviour
 * such as GetData returning null after an OutOfMemoryException comes from whichever target was
 * chosen.
 */
using System;
using System.Linq;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Media.Imaging;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Shell;

namespace ZalveLia.Workbench.Core.Shell
{
    public class WbClipboard : IAcfClipboard
    {
        /// <summary>The part itself is the object to lock on (IAcfPart).</summary>
        public object SyncRoot { get { return this; } }

        /// <summary>
        /// Not null after construction: set from the service lookup or, failing that, to a new
        /// AcfClipboard. It is readonly, so the choice is fixed for the object's lifetime.
        /// </summary>
        private readonly IAcfClipboard _acfCliboard;

        public WbClipboard(IAcfElement context)
        {
            // A null context skips the lookup and goes straight to the fallback.
            if (context != null)
            {
                // Only the first service-provider element among the context's thread elements is
                // asked; later ones are not tried even if the first has no clipboard service.
                var provider = context.GetThreadElements<IAcfServiceProviderElement>().FirstOrDefault();
                if (provider != null)
                {
                    // The as cast yields null both when the service is absent and when the
                    // returned object is not an IAcfClipboard, and both lead to the fallback
                    // below.
                    _acfCliboard = ((IServiceProvider)provider).GetService(typeof(IAcfClipboard)) as IAcfClipboard;
                }
            }

            if (_acfCliboard == null)
            {
                // e.g. used in AAM where Acf context is unavailable.
                _acfCliboard = new AcfClipboard();
            }
        }

        #region IAcfClipboard Members

        public void Clear()
        {
            _acfCliboard.Clear();
        }

        public bool ContainsAudio()
        {
            return _acfCliboard.ContainsAudio();
        }

        public bool ContainsData(string format)
        {
            return _acfCliboard.ContainsData(format);
        }

        public bool ContainsFileDropList()
        {
            return _acfCliboard.ContainsFileDropList();
        }

        public bool ContainsImage()
        {
            return _acfCliboard.ContainsImage();
        }

        public bool ContainsText(System.Windows.TextDataFormat format)
        {
            return _acfCliboard.ContainsText(format);
        }

        public bool ContainsText()
        {
            return _acfCliboard.ContainsText();
        }

        public void Flush()
        {
            throw new NotImplementedException("Supported only in .NET v4.5");
        }

        public System.IO.Stream GetAudioStream()
        {
            return _acfCliboard.GetAudioStream();
        }

        public object GetData(string format)
        {
            // No try/catch of its own; exception handling depends on the target, e.g. AcfClipboard
            // maps OutOfMemoryException to null.
            return _acfCliboard.GetData(format);
        }

        public System.Windows.IDataObject GetDataObject()
        {
            return _acfCliboard.GetDataObject();
        }

        public System.Collections.Specialized.StringCollection GetFileDropList()
        {
            return _acfCliboard.GetFileDropList();
        }

        public System.Windows.Media.Imaging.BitmapSource GetImage()
        {
            return _acfCliboard.GetImage();
        }

        public string GetText(System.Windows.TextDataFormat format)
        {
            return _acfCliboard.GetText(format);
        }

        public string GetText()
        {
            return _acfCliboard.GetText();
        }

        public bool IsCurrent(System.Windows.IDataObject data)
        {
            return _acfCliboard.IsCurrent(data);
        }

        public void SetAudio(System.IO.Stream audioStream)
        {
            _acfCliboard.SetAudio(audioStream);
        }

        public void SetAudio(byte[] audioBytes)
        {
            _acfCliboard.SetAudio(audioBytes);
        }

        public void SetData(string format, object data)
        {
            _acfCliboard.SetData(format, data);
        }

        public void SetDataObject(object data, bool copy)
        {
            _acfCliboard.SetDataObject(data, copy);
        }

        public void SetDataObject(object data)
        {
            _acfCliboard.SetDataObject(data);
        }

        public void SetFileDropList(System.Collections.Specialized.StringCollection fileDropList)
        {
            _acfCliboard.SetFileDropList(fileDropList);
        }

        public void SetImage(System.Windows.Media.Imaging.BitmapSource image)
        {
            _acfCliboard.SetImage(image);
        }

        public void SetText(string text, System.Windows.TextDataFormat format)
        {
            _acfCliboard.SetText(text, format);
        }

        public void SetText(string text)
        {
            _acfCliboard.SetText(text);
        }

        #endregion


        #region IAcfPartFactory Members

        /// <summary>
        /// Part creation is delegated too, so with the AcfClipboard fallback only
        /// System.Windows.IDataObject requests get a part and others get null.
        /// </summary>
        public ZalveLia.Acf.IAcfPart CreatePart(Type objectType)
        {
            return _acfCliboard.CreatePart(objectType);
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            return _acfCliboard.IsAllowCreatePart(objectType);
        }

        #endregion
    }
}
