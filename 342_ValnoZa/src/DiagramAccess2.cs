using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Text;
using System.Threading;

using Microsoft.Win32;

using ZenmeTro;
using DALMELIO.DrvAPI;
using STATSTG = System.Runtime.InteropServices.ComTypes.STATSTG;

namespace ValnoZa
{
    /// <summary>
    /// Represents the wire diagram library files
    /// </summary>
    public class DiagramAccess2
    {
        #region "Properties"

        /// <summary>
        /// DLL Namespace to get the interfaces
        /// </summary>
        public const string Namespace = "ValnoZa";

        #endregion

        /// <summary>
        /// Indicates whether the specified file contains a storage object. The OLE structured
        /// storage calls go to its stand-in (stubs/Ole32StandIn).
        /// </summary>
        /// <param name="pwcsName">A pointer to the null-terminated path and name of the compound file, of type LPCWSTR.
        /// </param>
        /// <returns>S_OK if the file contains a storage object, S_FALSE if it does not.
        /// It may return other storage system errors.</returns>
        public static int StgIsStorageFile(string pwcsName)
            => Ole32StandIn.Ole32.StgIsStorageFile(pwcsName);

        /// <summary>
        /// Opens an existing root storage object in the file system.
        /// </summary>
        /// <param name="pwcsName">A pointer to the null-terminated path and name of the compound file, of type LPCWSTR.
        /// </param>
        /// <param name="pstgPriority">Usually NULL; if non-NULL, indicates a previously
        /// opened instance of storage.</param>
        /// <param name="grfMode">Indicates the desired access mode for the root and descendant storage
        /// objects opened via this function.</param>
        /// <param name="snbExclude">Storage elements to exclude; NULL to exclude none.</param>
        /// <param name="reserved">Reserved for future use; must be zero.</param>
        /// <param name="ppstgOpen">The address of storage object pointer variable to receive the
        /// IStorage interface pointer if successful. On failure, *ppstgOpen is set to NULL.</param>
        /// <returns>If the function succeeds it will return S_OK; otherwise it returns one of the STG_E error codes.
        /// </returns>
        public static int StgOpenStorage(
            string pwcsName,
            MyIStorage pstgPriority,
            STGM grfMode,
            IntPtr snbExclude,
            uint reserved,
            out MyIStorage ppstgOpen)
            => Ole32StandIn.Ole32.StgOpenStorage(pwcsName, (int)grfMode, out ppstgOpen);

        #region "Member Variables"

        private DeviceAccess DeviceAccessObj;
        private int m_Brand;
        private int m_Language;
        private int m_Family;
        private int m_Config;
        private int m_MajorRev;
        private int m_MinorRev;
        private int m_Custom;
        private int m_Port;

        private string m_DiagramPath;
        private string m_ExactDiagramPath;
        private string m_DiagramName = string.Empty;
        private int m_DrawDocVersion = 18;
        private int m_DeviceDiagramSetVersion;

        /// <summary>
        /// Version of the device diagram set loaded by CreateDiagrams
        /// </summary>
        public int DeviceDiagramSetVersion
        {
            [DebuggerStepThrough]
            get { return m_DeviceDiagramSetVersion; }
        }

        /// <summary>
        /// Version of the draw document format
        /// </summary>
        public int DrawDocVersion
        {
            [DebuggerStepThrough]
            get { return m_DrawDocVersion; }
        }

        #endregion

        /// <summary>
        /// A stream that wraps an IStream interface pointer.
        /// </summary>
        public class ComStream : Stream
        {
            /// <summary>
            /// Set to null by Close; every member except Flush checks for null and throws
            /// ObjectDisposedException.
            /// </summary>
            private MyIStream originalStream;

            /// <summary>
            /// Constructs a Stream version for an IStream interface pointer.
            /// </summary>
            /// <param name="stream">A reference to the IStream instance to
            /// wrap as a Stream.</param>
            public ComStream(MyIStream stream)
                : base()
            {
                if (stream != null)
                    this.originalStream = stream;
                else
                    throw new ArgumentNullException("stream");
            }

            /// <summary>
            /// Close releases the COM reference, so disposing releases the IStream exactly once; a
            /// second Close does nothing.
            /// </summary>
            protected override void Dispose(bool disposing)
            {
                base.Dispose(disposing);
                if (disposing)
                    this.Close();
            }

            /// <summary>
            /// Provides a reference to the wrapped IStream instance.
            /// </summary>
            public MyIStream UnderlyingStream
            {
                get
                {
                    return this.originalStream;
                }
            }

            /// <summary>
            /// Reads a sequence of bytes from the current stream and advances
            /// the position within the stream by the number of bytes read.
            /// </summary>
            /// <param name="buffer">An array of bytes. When this method returns,
            /// the buffer contains the specified byte array with the values between
            /// offset and (offset + count - 1) replaced by the bytes read from the
            /// current source.</param>
            /// <param name="offset">The zero-based byte offset in buffer
            /// at which to begin storing the data read from the current stream.
            /// In this implementation, this value must always be zero. Setting it
            /// to a different value will cause a NotSupportedException to be thrown
            /// from within this method.</param>
            /// <param name="count">The maximum number of bytes to be read from
            /// the current stream.</param>
            /// <returns>The total number of bytes read into buffer. This can be
            /// less than the number of bytes requested if that number of bytes are
            /// not currently available, or zero if the end of the stream is reached.
            /// </returns>
            /// <exception cref="System.NotSupportedException">Setting the input buffer
            /// offset to a non-zero value.</exception>
            /// <exception cref="System.ObjectDisposedException">The wrapped IStream
            /// instance has been released.</exception>
            public override int Read(byte[] buffer, int offset, int count)
            {
                if (this.originalStream == null)
                    throw new ObjectDisposedException("originalStream");
                if (offset != 0)
                    throw new NotSupportedException();

                uint lpcbRead;
                // Reads into the start of buffer only, which is why offset must be 0.
                this.originalStream.Read(buffer, (uint)count, out lpcbRead);
                return (int)lpcbRead;
            }

            /// <summary>
            /// Writes a sequence of bytes to the current stream and advances the current position
            /// within this stream by the number of bytes written.
            /// </summary>
            /// <param name="buffer">An array of bytes. This method copies count bytes from buffer to the current stream.</param>
            /// <param name="offset">The zero-based byte offset in buffer at which to begin copying bytes to the current stream.
            /// In this implementation, this value must always be zero. Setting it to a different value will cause a
            /// NotSupportedException to be thrown from within this method.</param>
            /// <param name="count">The number of bytes to be written to the current stream.</param>
            /// <exception cref="System.NotSupportedException">Setting the input buffer offset to a non-zero value.</exception>
            /// <exception cref="System.ObjectDisposedException">The wrapped IStream instance has been released.</exception>
            public override void Write(byte[] buffer, int offset, int count)
            {
                if (this.originalStream == null)
                    throw new ObjectDisposedException("originalStream");
                if (offset != 0)
                    throw new NotSupportedException();

                uint cb = (uint)count;
                uint pcbWritten;
                this.originalStream.Write(buffer, cb, out pcbWritten);
            }

            /// <summary>
            /// Sets the zero-based byte offset in the current stream to the supplied new position.
            /// </summary>
            /// <param name="offset">The new position within the current stream.</param>
            /// <param name="origin">A value of type System.IO.SeekOrigin indicating the reference point used
            /// to obtain the new position.</param>
            /// <returns>The position within the wrapped IStream instance.</returns>
            /// <exception cref="System.ObjectDisposedException">The wrapped IStream
            /// instance has been released.</exception>
            public override long Seek(long offset, SeekOrigin origin)
            {
                if (this.originalStream == null)
                    throw new ObjectDisposedException("originalStream");

                long lOffset = 0;
                lOffset = offset;

                ulong newPos;
                // SeekOrigin values Begin, Current and End are 0, 1 and 2, the same as
                // STREAM_SEEK_SET, CUR and END, so the cast keeps the meaning.
                this.originalStream.Seek(lOffset, (uint)origin, out newPos);
                return (long)newPos;
            }

            /// <summary>
            /// Gets the length in bytes of the stream.
            /// </summary>
            /// <exception cref="System.ObjectDisposedException">The wrapped IStream
            /// instance has been released.</exception>
            /// <remarks>This property retrieves the length of the wrapped IStream
            /// instance via a call to its IStream::Stat method, asking for the
            /// name of the object not to be included in the returned structure.</remarks>
            public override long Length
            {
                get
                {
                    if (this.originalStream == null)
                        throw new ObjectDisposedException("originalStream");

                    STATSTG pStatstg = new STATSTG();
                    // Flag 1 leaves out the name, so no string is allocated that would need
                    // freeing.
                    this.originalStream.Stat(out pStatstg, 1);    // STATFLAG_NONAME

                    return pStatstg.cbSize;
                }
            }

            /// <summary>
            /// Gets or sets the position within the current stream.
            /// </summary>
            /// <value>The new position within the current stream.</value>
            /// <exception cref="System.ObjectDisposedException">The wrapped IStream
            /// instance has been released.</exception>
            public override long Position
            {
                get { return this.Seek(0, SeekOrigin.Current); }
                set { this.Seek(value, SeekOrigin.Begin); }
            }

            /// <summary>
            /// Sets the length of the current stream.
            /// </summary>
            /// <param name="value">The desired length of the current stream in bytes.
            /// If the specified value is larger than the current length of the stream,
            /// the stream is expanded; if it is smaller, the stream is truncated.</param>
            /// <exception cref="System.ObjectDisposedException">The wrapped IStream
            /// instance has been released.</exception>
            public override void SetLength(long value)
            {
                if (this.originalStream == null)
                    throw new ObjectDisposedException("originalStream");

                this.originalStream.SetSize((ulong)value);
            }

            /// <summary>
            /// Releases this wrapper instance's reference to the wrapped IStream
            /// instance.
            /// </summary>
            /// <remarks>Once this method has been called, the member properties
            /// of this wrapper cannot be accessed.</remarks>
            public override void Close()
            {
                if (this.originalStream != null)
                {
                    Marshal.ReleaseComObject(this.originalStream);
                    this.originalStream = null;
                    GC.SuppressFinalize(this);
                }
            }

            public override void Flush()
            {
                this.originalStream.Commit(0);
            }

            /// <summary>
            /// Indicates whether the wrapper supports reading; always returns true.
            /// </summary>
            public override bool CanRead
            {
                get { return true; }
            }
            /// <summary>
            /// Indicates whether the wrapper supports writing; always returns true.
            /// </summary>
            public override bool CanWrite
            {
                get { return true; }
            }
            /// <summary>
            /// Indicates whether the wrapper supports seeking; always returns true.
            /// </summary>
            public override bool CanSeek
            {
                get { return true; }
            }
        }

        #region "Property Access"

        /// <summary>
        /// Serial port index that this object was created with.
        /// </summary>
        public int Port
        {
            [DebuggerStepThrough]
            get { return m_Port; }
        }

        /// <summary>
        /// Returns a path to a valid DDS file meeting the identifying criteria in this class or null if none was
        /// found.
        /// </summary>
        public string DiagramFile
        {
            [DebuggerStepThrough]
            get
            {
                if (!DiagramExists)
                    return null;
                return m_ExactDiagramPath;
            }
        }

        #endregion

        #region "Construction"

        /// <summary>
        /// Constructs a new Diagram Doc object with all the neccessary identifying information.
        /// </summary>
        /// <param name="deviceAccess">Access to the device interface.</param>
        /// <param name="port">Serial Port Index.</param>
        /// <param name="EnglishDefault">True if the default drawings should be loaded as english</param>
        public DiagramAccess2(DeviceAccess deviceAccess, int port, bool EnglishDefault)
        {
            m_Port = port;
            DeviceAccessObj = deviceAccess;
            string ProductRevText;		// Just so we can use ProductRev method - we don't need them

            // Any failing device query aborts construction, so every identity field is set once
            // the object exists.
            if ((DeviceAccessObj.GetBrandCode(this.m_Port, out m_Brand) != 0)
                || (DeviceAccessObj.GetFamilyCode(m_Port, out m_Family) != 0)
                || (DeviceAccessObj.GetConfigCode(m_Port, out m_Config) != 0)
                || (DeviceAccessObj.GetCustomCode(m_Port, out m_Custom) != 0)
                || (DeviceAccessObj.GetProductRev(m_Port, out m_MajorRev, out m_MinorRev, out ProductRevText) != 0))
                throw new System.Exception(DeviceAccessObj.LastError);

            this.m_Language = -1;
            // The low 10 bits of an LCID are the primary language ID, so all regional variants map
            // alike; for example 0x0409 and 0x0809 both give 0x09.
            int LCID = Thread.CurrentThread.CurrentUICulture.LCID;
            LCID &= 0x3ff;
            // Cultures not listed keep -1, and DiagramExists then falls back to language 0.
            if (LCID == 0x09)           // LANG_ENGLISH
            {
                this.m_Language = 0;
            }
            else if (LCID == 0x0C)      // LANG_FRENCH
            {
                this.m_Language = 1;
            }
            else if (LCID == 0x0A)      // LANG_SPANISH
            {
                this.m_Language = 2;
            }
            else if (LCID == 0x10)      // LANG_ITALIAN
            {
                this.m_Language = 3;
            }
            else if (LCID == 0x07)      // LANG_GERMAN
            {
                this.m_Language = 4;
            }
            else if (LCID == 0x11)      // LANG_JAPANESE
            {
                this.m_Language = 5;
            }
            else if (LCID == 0x16)      // LANG_PORTUGUESE
            {
                this.m_Language = 6;
            }
            else if (LCID == 0x04)      // LANG_CHINESE
            {
                this.m_Language = 7;
            }
            else if (LCID == 0x19)      // LANG_RUSSIAN
            {
                this.m_Language = 8;
            }
            else if (LCID == 0x13)      // LANG_DUTCH
            {
                this.m_Language = 9;
            }

            // The registry value overrides the default folder; with no key or no value, the
            // Program Files location is used.
            RegistryKey rkCommon = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Fenlevio Automation\Common");
            string strCommonPath = null;
            if (rkCommon != null)
                strCommonPath = (string)rkCommon.GetValue("Diagrams Path");
            if (strCommonPath == null)
                strCommonPath = Path.Combine(Environment.GetFolderPath(
                    Environment.SpecialFolder.ProgramFiles), @"Fenlevio Automation\Common\Diagrams");
            m_DiagramPath = strCommonPath;
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Checks for the existence of the file containing the wire diagram information.
        /// </summary>
        public bool DiagramExists
        {
            get
            {
                try
                {
                    // A path found earlier is kept, so the search runs only until one succeeds;
                    // later calls never search again.
                    if (!string.IsNullOrEmpty(m_ExactDiagramPath))
                        return true;
                    // First try the user's language; FindDiagramSet fills m_ExactDiagramPath and
                    // m_DiagramName as a side effect.
                    if (FindDiagramSet(m_Language, false, out m_ExactDiagramPath)
                        && !string.IsNullOrEmpty(m_ExactDiagramPath))
                        return true;
                    // Fall back to language 0 when the user's language has no set; a language of
                    // -1 (unmapped culture) also lands here.
                    if (m_Language != 0
                        && FindDiagramSet(0, false, out m_ExactDiagramPath)
                        && !string.IsNullOrEmpty(m_ExactDiagramPath))
                        return true;

                    return false;
                }
                catch
                {
                    return false;
                }
            }
        }

        private bool FindDiagramSet(int language, bool bExactVerMatch, out string diagramSetPath)
        {
            diagramSetPath = null;
            // Layout is Diagrams\B_brand\L_language\F_familycustom, each as four hex digits; for
            // example brand 1, language 5, family 0x20, custom 0 gives B_0001\L_0005\F_00200000.
            DirectoryInfo Diagram = new DirectoryInfo(string.Format("{0}\\B_{1:X4}\\L_{2:X4}\\F_{3:X4}{4:X4}",
                m_DiagramPath, m_Brand, language, m_Family, m_Custom));
            if (!Diagram.Exists)
                return false;

            // For these families the custom field is not part of the match.
            bool bNoCustTest = false;
            if (m_Family == 0x00
                || m_Family == 0xff
                || m_Family == 0xA0)
            {
                bNoCustTest = true;
            }
            // For these families the revision is not part of the match.
            bool bNoVerTest = false;
            if (m_Family == 0x90
                || m_Family == 0x91)
            {
                bNoVerTest = true;
            }

            // File name layout: characters 0-19 are five 4-digit hex fields (brand, language,
            // family, config, custom), 20-22 the major and 23-25 the minor revision in decimal.
            // For example major 2, minor 5 gives "...002005.dds", 30 characters in all.
            string SearchString = string.Format(
                "{0:X4}{1:X4}{2:X4}{3:X4}{4:X4}{5:d3}{6:d3}.dds",
                m_Brand, language, m_Family, m_Config, m_Custom,
                m_MajorRev, m_MinorRev);

            // Step 1: exact match on every field including revision.
            FileInfo[] fi = Diagram.GetFiles(SearchString, SearchOption.TopDirectoryOnly);
            if (fi.Length != 0)
            {
                diagramSetPath = fi[0].FullName;
                // The storage name inside the file equals the file name without ".dds";
                // CreateDiagrams opens it by that name.
                m_DiagramName = fi[0].Name.Substring(0, fi[0].Name.Length - fi[0].Extension.Length);
                return true;
            }

            // Step 2: wildcard one identity field while keeping the revision. "?" matches exactly
            // one character, so each wildcard keeps the field width. When custom is nonzero and
            // either test flag is set, no branch applies and the exact name is searched again.
            string orignalSearchString = SearchString;
            if (m_Custom == 0 && (bNoCustTest || bNoVerTest))
            {
                // We check the revisions
                SearchString = orignalSearchString.Substring(0, 16) + "????" + orignalSearchString.Substring(20);
            }
            else if (m_Custom == 0 && !bNoCustTest && !bNoVerTest)
            {
                // We check the config
                SearchString = orignalSearchString.Substring(0, 12) + "????????" + orignalSearchString.Substring(20);
            }
            else if (!bNoCustTest && !bNoVerTest)
            {
                // We check the chassis
                SearchString = orignalSearchString.Substring(0, 12) + "????" + orignalSearchString.Substring(16);
            }
            fi = Diagram.GetFiles(SearchString, SearchOption.TopDirectoryOnly);
            if (fi.Length != 0)
            {
                diagramSetPath = fi[0].FullName;
                m_DiagramName = fi[0].Name.Substring(0, fi[0].Name.Length - fi[0].Extension.Length);
                return true;
            }
            // With bExactVerMatch, no older revision is accepted; every caller shown passes false.
            if (bExactVerMatch)
                return false;

            // Step 3: also wildcard the six revision digits, then pick the best revision below.
            if (m_Custom == 0 && (bNoCustTest || bNoVerTest))
            {
                // We check the config and revisions
                SearchString = orignalSearchString.Substring(0, 16) + "??????????" + orignalSearchString.Substring(26);
            }
            else if (m_Custom == 0 && !bNoCustTest && !bNoVerTest)
            {
                // We check the config and revisions
                SearchString = orignalSearchString.Substring(0, 12) + "??????????????" + orignalSearchString.Substring(26);
            }
            else if (!bNoCustTest && !bNoVerTest)
            {
                // We check the chassis and revisions
                SearchString = orignalSearchString.Substring(0, 12) + "????" + orignalSearchString.Substring(16, 4) + "??????" + orignalSearchString.Substring(26);
            }
            else
            {
                // We check the revisions
                SearchString = orignalSearchString.Substring(0, 20) + "??????" + orignalSearchString.Substring(26);
            }

            int ver1 = -1, ver2 = -1;
            int srchVer1 = -1, srchVer2 = -1;
            FileInfo srchfi = null;

            // This overload searches the top directory only, like the calls above.
            fi = Diagram.GetFiles(SearchString);
            foreach (FileInfo file in fi)
            {
                // The revision digits are parsed back out of the name at the same offsets 20 and
                // 23 used to build it.
                if (int.TryParse(file.Name.Substring(20, 3), out ver1))
                {
                    if (int.TryParse(file.Name.Substring(23, 3), out ver2))
                    {
                        // Only revisions at or below the drive's firmware are candidates; the
                        // newest of these wins. For drive 3.010, files 2.999, 3.005 and 3.011 give
                        // 3.005.
                        if (ver1 < m_MajorRev
                            || (ver1 == m_MajorRev && ver2 <= m_MinorRev))
                        {
                            if (ver1 > srchVer1
                                || (ver1 == srchVer1 && ver2 > srchVer2))
                            {
                                srchVer1 = ver1;
                                srchVer2 = ver2;
                                srchfi = file;
                            }
                        }
                    }
                }
            }

            if (srchfi != null)
            {
                diagramSetPath = srchfi.FullName;
                m_DiagramName = srchfi.Name.Substring(0, srchfi.Name.Length - srchfi.Extension.Length);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Read the wire diagram library File
        /// </summary>
        /// <param name="diagramSet">Diagram set that receives the diagrams</param>
        /// <param name="key">Diagram root identifier</param>
        /// <param name="mainThreadId">main Thread Id</param>
        /// <returns>A tree ready for presentation in the UI</returns>
        public DiagramTreeNode CreateDiagrams(DiagramSet diagramSet, DiagramRootID key, ThreadID mainThreadId)
        {
            DiagramTreeNode node = null;
            MyIStorage pIStorage = null;
            MyIStorage pIStorage2 = null;
            MyIStream pIStream = null;
            try
            {
                if (!this.DiagramExists)
                    return null;
                if (string.IsNullOrEmpty(m_DiagramName))
                    return null;
                // StgIsStorageFile returns S_OK (0) only for a compound file; S_FALSE and errors
                // both stop here.
                if (0 != StgIsStorageFile(m_ExactDiagramPath))
                    return null;
                if (diagramSet.CancelDiagramAdd)
                    return null;

                // Open the main document's storage, then
                // the device diagram set storage, and finally
                // the stream containing the device diagram set data.
                if (0 != StgOpenStorage(m_ExactDiagramPath, null,
                    STGM.TRANSACTED | STGM.SHARE_DENY_WRITE,
                    IntPtr.Zero, 0, out pIStorage)
                    || pIStorage == null)
                    return null;

                if (diagramSet.CancelDiagramAdd)
                    return null;

                if (0 != pIStorage.OpenStorage(m_DiagramName, null,
                    STGM.SHARE_EXCLUSIVE, IntPtr.Zero, 0, out pIStorage2)
                    || pIStorage2 == null)
                    return null;

                if (diagramSet.CancelDiagramAdd)
                    return null;

                if (0 != pIStorage2.OpenStream("DeviceDiagramSet", IntPtr.Zero,
                    STGM.SHARE_EXCLUSIVE, 0, out pIStream)
                    || pIStream == null)
                    return null;

                if (diagramSet.CancelDiagramAdd)
                    return null;

                // Get the device diagram set version number.
                BinaryReader reader = new BinaryReader(
                    new ComStream(pIStream), Encoding.Unicode);

                // Only set versions 1 to 4 are understood; anything else yields no tree.
                m_DeviceDiagramSetVersion = reader.ReadInt32();
                if (m_DeviceDiagramSetVersion > 4 || m_DeviceDiagramSetVersion < 1)
                    return null;

                // Version 1 has an extra leading string, which is read and discarded to keep the
                // stream position right.
                if (DeviceDiagramSetVersion == 1)
                {
                    // Obsolete in version 2 - an old help file.
                    MfcSerializeHelpers.ReadCString(reader);
                }

                // m_pFileHeader
                reader.ReadUInt32();
                // m_hMFHeader = null
                reader.ReadInt32();

                node = new DiagramTreeNode(null, null);

                // Construct a temporary sorted list of the diagram documents
                SortedList<int, DiagramDoc> diagramList = new SortedList<int, DiagramDoc>();

                MfcSerializeHelpers.ReadBstr(reader);

                DiagramDoc DiagramDoc;
                int DiagramCnt = reader.ReadInt32();
                for (int i = 0; i < DiagramCnt; i++)
                {
                    DiagramDoc = new DiagramDoc(diagramSet, key.DeviceAccess, this.Port, reader, pIStorage2, this);
                    // Indexed by diagram ID; a duplicate ID replaces the earlier document. The
                    // list is sorted, so the roots appear in ID order.
                    diagramList[DiagramDoc.DiagramID.Diagram] = DiagramDoc;
                    if (diagramSet.CancelDiagramAdd)
                        return null;
                }

                for (int i = 0; i < diagramList.Count; i++)
                {
                    // A ParentDiagram of zero or less marks a root; each root starts its own
                    // subtree.
                    if (diagramList.Values[i] != null
                        && diagramList.Values[i].ParentDiagram <= 0)
                    {
                        DiagramTreeNode diagramTreeNode =
                            new DiagramTreeNode(node, diagramList.Values[i]);
                        node.Add(diagramTreeNode);

                        // Nulling an entry marks it as placed, so a document listed as a child in
                        // several places, or in a cycle, is added only once and recursion ends.
                        diagramList[diagramList.Keys[i]] = null;    // To tell it that we've read this DiagramDoc already.

                        ConstructTree(diagramTreeNode, diagramList);
                    }
                }
            }
            catch
            {
                node = null;
            }
            finally
            {
                // Release in reverse order of opening: stream, sub-storage, then root storage.
                if (pIStream != null)
                    Marshal.ReleaseComObject(pIStream);
                if (pIStorage2 != null)
                    Marshal.ReleaseComObject(pIStorage2);
                if (pIStorage != null)
                    Marshal.ReleaseComObject(pIStorage);
            }

            return node;
        }

        /// <summary>
        /// Depth-first: attach each unplaced child, mark it placed, then recurse into it. Child IDs
        /// not in the list are skipped.
        /// </summary>
        void ConstructTree(IDiagramTreeNode diagramTreeNode, SortedList<int, DiagramDoc> documents)
        {
            DiagramDoc DiagramDoc;
            foreach (int iDiagram in diagramTreeNode.DiagramDoc.ChildDiagrams)
            {
                if (documents.TryGetValue(iDiagram, out DiagramDoc)
                    && DiagramDoc != null)
                {
                    DiagramTreeNode diagramTreeNode2 = new DiagramTreeNode(diagramTreeNode, DiagramDoc);
                    diagramTreeNode.Add(diagramTreeNode2);

                    documents[iDiagram] = null; // to tell it we've read this document already.

                    this.ConstructTree(diagramTreeNode2, documents);
                }
            }
        }

        #endregion
    }
}
