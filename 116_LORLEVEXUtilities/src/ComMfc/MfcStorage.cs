/*
 * Gives managed access to COM structured storage: compound files on disk and the nested storages
 * and streams inside them. Static factories create or open a file and wrap the returned interface.
 * Instance methods create or open child storages and streams, each returned in its own wrapper
 * that the caller must dispose. In a transacted storage, changes reach the file only after Commit.
 * Disposal, explicit or through the finalizer, releases the interface once.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Runtime.InteropServices;
using LORLEVEX.Utilities.Logging;

namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    ///    A managed representation of a COM IStorage object.
    /// </summary>
    /// <remarks>
    ///    This class is not thread safe.
    /// </remarks>
    public sealed class MfcStorage : IDisposable
    {
        /// <summary>
        /// Zero (S_OK) means a compound file and S_FALSE means some other file; any other result,
        /// not just a missing file, becomes FileNotFoundException.
        /// </summary>
        public static bool IsStorageFile(string file)
        {
            HResult hr = NativeMethods.StgIsStorageFile(file);
            if ((int) hr == 0)
            {
                return true;
            }
            if (hr == HResult.S_FALSE)
            {
                return false;
            }
            throw new FileNotFoundException("Could not find file", file);
        }

        /// <summary>
        /// The default flags create the file read-write, exclusive and transacted, and CREATE
        /// replaces any existing file of that name.
        /// </summary>
        public static MfcStorage CreateStorageFile(string file)
        {
            return CreateStorageFile(file,
                MfcStorageFlags.READWRITE | MfcStorageFlags.SHARE_EXCLUSIVE | MfcStorageFlags.CREATE |
                MfcStorageFlags.TRANSACTED);
        }

        public static MfcStorage CreateStorageFile(string file, MfcStorageFlags mode)
        {
            // A missing parent folder is created first; a bare file name has an empty directory
            // part and skips this step.
            if (!string.IsNullOrEmpty(Path.GetDirectoryName(file)) && !Directory.Exists(Path.GetDirectoryName(file)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
            }

            IMfcStorage storage;
            // ThrowOnFail throws for any negative HResult, and a null storage is still rejected
            // after success.
            NativeMethods.StgCreateDocfile(file, mode, 0, out storage).ThrowOnFail();
            if (storage == null)
            {
                if (Logger.Instance.IsWarnEnabled)
                {
                    Logger.Instance.Warn("StgCreateDocFile succeeded, but storage is null.");
                }
                throw new ApplicationException("StgCreateDocFile succeeded, but storage is null.");
            }

            return new MfcStorage(storage);
        }

        public static MfcStorage OpenStorageFile(string file)
        {
            // The default open denies other writers and is transacted, so edits stay pending until
            // Commit.
            return OpenStorageFile(file, MfcStorageFlags.SHARE_DENY_WRITE | MfcStorageFlags.TRANSACTED);
        }

        public static MfcStorage OpenStorageFile(string file, MfcStorageFlags mode)
        {
            IMfcStorage storage;
            NativeMethods.StgOpenStorage(file, null, mode, IntPtr.Zero, 0, out storage).ThrowOnFail();
            if (storage == null)
            {
                if (Logger.Instance.IsWarnEnabled)
                {
                    Logger.Instance.Warn("Error making storage, but storage was made anyway.");
                }
                throw new ApplicationException("StgOpenStorage succeeded, but storage is null");
            }

            return new MfcStorage(storage);
        }

        internal MfcStorage(IMfcStorage storage)
        {
            m_storage = storage;
        }

        /// <summary>
        ///    Dispose releases this strorage's references and set all properties to null.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~MfcStorage()
        {
            Dispose(false);
        }

        /// <summary>
        /// Clearing the field after release makes repeated disposal harmless; the finalizer runs
        /// the same path with disposing false, which is not otherwise consulted.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (m_storage != null)
            {
                Marshal.ReleaseComObject(m_storage);
                m_storage = null;
            }
        }

        public MfcStream CreateStream(string name, MfcStorageFlags mode)
        {
            IMfcStream stream;
            // Failure throws; the returned MfcStream owns the new interface and the caller must
            // dispose it.
            m_storage.CreateStream(name, mode, 0, 0, out stream).ThrowOnFail();
            if (stream == null)
            {
                throw new ApplicationException("Unable to create stream in IStorage - unknown reason");
            }

            return new MfcStream(stream);
        }

        public MfcStream OpenStream(string name, MfcStorageFlags mode)
        {
            IMfcStream stream;
            m_storage.OpenStream(name, IntPtr.Zero, mode, 0, out stream).ThrowOnFail();
            if (stream == null)
            {
                throw new ApplicationException("Unable to open stream in IStorage - unknown reason");
            }

            return new MfcStream(stream);
        }

        /// <summary>
        /// Unlike OpenStream, a failing HResult or a missing stream returns false with a null
        /// stream instead of throwing.
        /// </summary>
        public bool TryOpenStream(string name, MfcStorageFlags mode, out MfcStream stream)
        {
            stream = null;
            IMfcStream result;
            var other = m_storage.OpenStream(name, IntPtr.Zero, mode, 0, out result);
            if (result.IsNull() || other.Failed())
            {
                return false;
            }
            stream = new MfcStream(result);
            return true;
        }

        public MfcStorage CreateStorage(string name, MfcStorageFlags mode)
        {
            IMfcStorage storage;
            m_storage.CreateStorage(name, mode, 0, 0, out storage).ThrowOnFail();
            if (storage == null)
            {
                throw new ApplicationException("Unable to create storage in IStorage - unknown reason");
            }

            return new MfcStorage(storage);
        }

        public MfcStorage OpenStorage(string name, MfcStorageFlags mode)
        {
            IMfcStorage storage;
            // GetException yields null on success; a failure is wrapped together with the element
            // name, so the message shows which child storage could not be opened.
            var exception = m_storage.OpenStorage(name, null, mode, IntPtr.Zero, 0, out storage).GetException();
            if (exception.IsNotNull())
            {
                exception = new Exception("Could not open IStorage for " + name, exception);
                throw exception;
            }
            if (storage == null)
            {
                throw new ApplicationException("Unable to open storage in IStorage - unknown reason");
            }

            return new MfcStorage(storage);
        }

        /// <summary>
        /// The HResult is ignored: success depends only on whether a storage came back, and store
        /// is null whenever false is returned.
        /// </summary>
        public bool TryOpenStorage(string name, MfcStorageFlags mode, out MfcStorage store)
        {
            IMfcStorage storage;
            m_storage.OpenStorage(name, null, mode, IntPtr.Zero, 0, out storage);
            if (storage.IsNull())
            {
                store = null;
                return false;
            }
            store = new MfcStorage(storage);
            return true;
        }

        public void DestroyElement(string name)
        {
            m_storage.DestroyElement(name);
        }

        public void RenameElement(string oldName, string newName)
        {
            m_storage.RenameElement(oldName, newName);
        }

        /// <summary>
        /// Default flags write pending changes even if another commit has happened since this
        /// storage was opened.
        /// </summary>
        public void Commit()
        {
            Commit(CommitFlags.Default);
        }

        public void Commit(CommitFlags flags)
        {
            m_storage.Commit(flags);
        }

        /// <summary>
        /// Disposal sets this to null; instance methods must not be called afterward.
        /// </summary>
        private IMfcStorage m_storage;
    }
}
