/*
 * Reads and writes a library file as a sequence of binary-serialized values whose layout depends
 * on a leading version string. The base class knows only that version; LibraryFileStoreV1 extends
 * Read and Write to add the CCW version, LC version and device names in a fixed order.
 * LibraryFileStoreFactory.OpenStore first reads the file with the base class to learn its version,
 * then opens it again with the matching versioned class, which reads every field from the start.
 * Deserialization goes through LibraryFileStoreBinder, so only strings and string collections come
 * out of the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using NORSAREX.Base;
using NORSAREX.Device.Interfaces;

namespace NORSAREX.Device.DataManager.LibraryFileStore
{
    /// <summary>
    /// This class is the base class for the library store to read and write the basic information, like file version, CCW version and device names.
    /// </summary>
    public class LibraryFileStoreBase : ILibraryFileStore
    {
        #region Cache Data

        /// <summary>
        /// Backing fields; the getters below turn null or whitespace into an empty string and a
        /// null name list into an empty list, so callers and Write never see null.
        /// </summary>
        private string fileVersion_;
        private string ccwVersion_;
        private string lcVersion_;
        private IEnumerable<string> deviceNames_;

        #endregion Cache Data

        #region Constructor
        public LibraryFileStoreBase(string path)
        {
            FilePath = path;
        }

        #endregion Constructor

        #region ILibraryFileStore

        private string FilePath { get; set; }

        public string FileVersion
        {
            get
            {
                if (String.IsNullOrWhiteSpace(fileVersion_))
                {
                    return String.Empty;
                }
                return fileVersion_;
            }
            // Only store classes set the version; V1 sets "1.0" in its constructor, and Read then
            // replaces it with the value found in the file.
            protected set { fileVersion_ = value; }
        }

        public string CCWVersion
        {
            get
            {
                if (String.IsNullOrWhiteSpace(ccwVersion_))
                {
                    return String.Empty;
                }
                return ccwVersion_;
            }
            set { ccwVersion_ = value; }
        }

        public string LcSWVersion
        {
            get
            {
                if (String.IsNullOrWhiteSpace(lcVersion_))
                {
                    return String.Empty;
                }
                return lcVersion_;
            }

            set { lcVersion_ = value; }
        }

        public IEnumerable<string> DeviceNames
        {
            get
            {
                if (deviceNames_ == null)
                {
                    // A new empty list on each call, so anything added to it is not kept; an unset
                    // list is written to the file as an empty list.
                    return new List<string>();
                }
                return deviceNames_;
            }
            set
            {
                deviceNames_ = value;
            }
        }

        public void Read()
        {
            // FileMode.Open requires the file to exist and throws if it is missing.
            using (var stream = new FileStream(FilePath, FileMode.Open, FileAccess.Read))
            {
                // The binder limits which types Deserialize may create; Write needs none because
                // it only produces data.
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new LibraryFileStoreBinder() };

                Read(stream, formatter);
            }
        }

        public void Write()
        {
            // FileMode.Create replaces any existing file, so the whole store is rewritten each
            // time.
            using (var stream = new FileStream(FilePath, FileMode.Create))
            {
                var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();

                Write(stream, formatter);
            }
        }

        /// <summary>
        /// Overrides call the base first so the version stays the first value in the stream; each
        /// class must read values in exactly the order it writes them.
        /// </summary>
        protected virtual void Read(Stream stream, IFormatter formatter)
        {
            ReadFileVersion(stream, formatter);
        }

        protected virtual void Write(Stream stream, IFormatter formatter)
        {
            WriteFileVersion(stream, formatter);
        }

        private void ReadFileVersion(Stream stream, IFormatter formatter)
        {
            // A value that is not a string becomes null through the as cast, which FileVersion
            // then reports as an empty string.
            FileVersion = formatter.Deserialize(stream) as string;
        }

        private void WriteFileVersion(Stream stream, IFormatter formatter)
        {
            formatter.Serialize(stream, FileVersion);
        }

        #endregion ILibraryFileStore
    }

    /// <summary>
    /// Restricts the types read from a library store to strings and string collections.
    /// </summary>
    internal sealed class LibraryFileStoreBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Only types from an assembly whose name starts with mscorlib are considered, and of
            // those only string, string[] and List<string>; any other type throws
            // SerializationException and aborts the read.
            if (assemblyName != null && assemblyName.StartsWith("mscorlib", StringComparison.Ordinal))
            {
                if (typeName == typeof(string).FullName) return typeof(string);
                if (typeName == typeof(string[]).FullName) return typeof(string[]);
                if (typeName == typeof(List<string>).FullName) return typeof(List<string>);
            }
            throw new SerializationException(String.Format("Type {0} is not allowed in a library store.", typeName));
        }
    }

    /// <summary>
    /// The factory to create and read a library store.
    /// </summary>
    public static class LibraryFileStoreFactory
    {
        /// <summary>
        /// Major revision paired with LibraryFileStoreV1, which writes "1.0" as its version.
        /// </summary>
        private const UInt16 FileVersion1 = 1;

        public static ILibraryFileStore OpenStore(string path)
        {
            var store = new LibraryFileStoreBase(path);
            // This first pass reads only the version string; the rest of the file is left unread
            // and the stream is closed.
            store.Read();

            var rev = new MajorMinorRevision(store.FileVersion);

            // The major revision alone picks the reader, so minor revisions share one layout; an
            // unknown major revision makes OpenStore return null rather than throw.
            var libStore = CreateStore(rev.MajorRev, path);
            if (libStore == null) return null;

            // Opens the file again from the start, so the version is read a second time before the
            // V1 fields.
            libStore.Read();

            return libStore;
        }

        public static ILibraryFileStore CreateStore(UInt16 majorRev, string path)
        {
            switch (majorRev)
            {
                case FileVersion1:
                    return new LibraryFileStoreV1(path);
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// Version 1 of the library store. It has device names, CCW versiona and LC versions in addition to the file revision.
    /// </summary>
    public class LibraryFileStoreV1 : LibraryFileStoreBase
    {
        #region Constructor
        public LibraryFileStoreV1(string path) : base(path)
        {
            FileVersion = "1.0";
        }

        #endregion Constructor

        #region Overrides

        /// <summary>
        /// Order must mirror Write below: version, CCW version, LC version, device names.
        /// </summary>
        protected override void Read(Stream stream, IFormatter formatter)
        {
            base.Read(stream, formatter);
            ReadCcwVersion(stream, formatter);
            ReadLcVersion(stream, formatter);
            ReadDeviceNames(stream, formatter);
        }


        protected override void Write(Stream stream, IFormatter formatter)
        {
            base.Write(stream, formatter);
            WriteCcwVersion(stream, formatter);
            WriteLcVersion(stream, formatter);
            WriteDeviceNames(stream, formatter);
        }

        #endregion Overrides

        private void ReadCcwVersion(Stream stream, IFormatter formatter)
        {
            CCWVersion = formatter.Deserialize(stream) as string;
        }

        private void ReadLcVersion(Stream stream, IFormatter formatter)
        {
            LcSWVersion = formatter.Deserialize(stream) as string;
        }

        private void ReadDeviceNames(Stream stream, IFormatter formatter)
        {
            // Through the binder this can be string[] or List<string>; anything else that passes
            // the binder, such as a plain string, becomes null and DeviceNames reports an empty
            // list.
            DeviceNames = formatter.Deserialize(stream) as IEnumerable<string>;
        }

        private void WriteCcwVersion(Stream stream, IFormatter formatter)
        {
            formatter.Serialize(stream, CCWVersion);
        }

        private void WriteLcVersion(Stream stream, IFormatter formatter)
        {
            formatter.Serialize(stream, LcSWVersion);
        }

        private void WriteDeviceNames(Stream stream, IFormatter formatter)
        {
            formatter.Serialize(stream, DeviceNames);
        }
    }
}
