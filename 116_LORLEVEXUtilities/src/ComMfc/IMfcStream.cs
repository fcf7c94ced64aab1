namespace LORLEVEX.Utilities.ComMfc
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// This is an attempt to closely conform with MFC's IStream interface (which inherits from the Win32 API IStream interface).
    /// </summary>
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [Guid("0000000C-0000-0000-C000-000000000046")]
    public interface IMfcStream : IMfcSequentialStream
    {
        #region IMfcSequentialStream Members

        /// <summary>
        /// Reads a specified number of bytes from the stream object into memory beginning at the current seek pointer.
        /// </summary>
        /// <param name="pv">A pointer to the buffer which the stream data is read into.</param>
        /// <param name="cb">The number of bytes of data to read from the stream object.</param>
        /// <param name="pcbRead">A pointer to a ULONG variable that receives the actual number of bytes read from the stream object (when in managed code since it is using a byte array to get returned the byte count at max will be the size of
        /// the data. Given managed code pointers a managed arrays can not be passed it can be assumed that if the return count is ever less than the number of read bytes desired then an error occurred and or we are at the end of the pointer.
        /// If ever in doubt as to whether you have reached the end of stream data then you should check it.</param>
        [PreserveSig]
        new HResult Read(
            [Out, MarshalAs(UnmanagedType.LPArray)] byte[] pv, 
            uint cb,
            out uint pcbRead
            );

        /// <summary>
        /// Writes a specified number of bytes into the stream object starting at the current seek pointer.
        /// </summary>
        /// <param name="pv">A pointer to the buffer containing the data to be written.</param>
        /// <param name="cb">The number of bytes of data to attempt to write into the stream.</param>
        /// <param name="pcbWritten">A pointer to a ULONG variable that receives the actual number of bytes written from the stream object.</param>
        [PreserveSig]
        new HResult Write(
            [In, MarshalAs(UnmanagedType.LPArray)] byte[] pv, 
            uint cb,
            out uint pcbWritten
            );

        #endregion

        /// <summary>
        /// Changes the seek pointer to a new location relative to the beginning of the stream, to the end of the stream, or to the current seek pointer location.
        /// </summary>
        /// <param name="move">The displacement to be added to the location indicated by the dwOrigin parameter. If dwOrigin is STREAM_SEEK_SET, this is interpreted as an unsigned value rather than a signed value.</param>
        /// <param name="origin">The origin for the displacement. The origin can be the beginning of the file, the current seek pointer, or the end of the file. For more information about values, see the Remarks section.</param>
        /// <param name="plibNewPosition">A pointer to a ULONGLONG variable that receives the new seek pointer if using C# native byte arrays you can not pass null so the byte count read will at most be the byte array size, however given the 
        /// fact a ref value is marshalled as nonnull this is what allows us to track the change of the seek position; otherwise, you can pass nullptr to indicate that this information is not required.</param>
        [PreserveSig]
        HResult Seek(
            long move,
            [MarshalAs(UnmanagedType.U4)]SeekOrigin origin, 
            out ulong plibNewPosition
            );

        /// <summary>
        /// Changes the size of the stream object.
        /// </summary>
        /// <param name="libNewSize">Specifies the new size of the stream object as a number of bytes.</param>
        [PreserveSig]
        HResult SetSize(ulong libNewSize);

        /// <summary>
        /// Copies a specified number of bytes from the current seek pointer in the stream to the current seek pointer in another stream.
        /// </summary>
        /// <param name="stream">A reference to the destination stream. The destination stream can be a new stream or a previously used stream.</param>
        /// <param name="cb">The number of bytes to copy from the source stream.</param>
        /// <param name="pcbRead">On successful return, contains the actual number of bytes read from the source. (Watch out as this can be set to null
        /// so make sure you have a check.)</param>
        /// <param name="pcbWritten">On successful return, contains the actual number of bytes written to the destination. (Watch out as this can be set to null
        /// so make sure you have a check.)</param>
        [PreserveSig]
        HResult CopyTo(
            IMfcStream stream,
            ulong cb,
            out ulong pcbRead,
            out ulong pcbWritten);

        /// <summary>
        /// Ensures that any changes made to a stream object that are open in transacted mode are reflected in the parent storage.
        /// </summary>
        /// <param name="grfCommitFlags">Controls how the changes for the stream object are committed. For valid values, see the STGC enumeration.</param>
        [PreserveSig]
        HResult Commit(
            CommitFlags grfCommitFlags
            );

        /// <summary>
        /// Discards all changes that have been made to a transacted stream since the last IStream::Commit call.
        /// </summary>
        [PreserveSig]
        HResult Revert();

        /// <summary>
        /// Restricts access to a specified range of bytes in the stream. Supporting this functionality is optional since some file systems do not provide it.
		/// </summary>
        /// <param name="libOffset">The byte offset for the beginning of the range.</param>
        /// <param name="cb">The length of the range, in bytes, to restrict.</param>
        /// <param name="lockType">The requested restrictions on accessing the range.</param>
        [PreserveSig]
        HResult LockRegion(
            ulong libOffset,
            ulong cb,
            uint lockType
            );

        /// <summary>
        /// Removes the access restriction on a range of bytes previously restricted with IStream::LockRegion.
        /// </summary>
        /// <param name="libOffset">The byte offset for the beginning of the range.</param>
        /// <param name="cb">The length, in bytes, of the range to restrict.</param>
        /// <param name="lockType">The access restrictions previously placed on the range.</param>
        [PreserveSig]
        HResult UnlockRegion(
            ulong libOffset,
            ulong cb,
            uint lockType
            );

        /// <summary>
        /// Retrieves the STATSTG structure for this stream.
        /// </summary>
        /// <param name="pstatstg">When this method returns, contains a STATSTG structure that describes this stream object.</param>
        /// <param name="grfStatFlag">Specifies that this method does not return some of the fields in the STATSTG structure, thus saving a memory allocation operation.</param>
        [PreserveSig]
        HResult Stat(
            out System.Runtime.InteropServices.ComTypes.STATSTG pstatstg,
            MfcStatFlags grfStatFlag);

        /// <summary>
        /// Creates a new stream object with its own seek pointer that references the same bytes as the original stream.
        /// </summary>
        /// <param name="ppstm">When this method returns, contains the new stream object created by this method.</param>
        [PreserveSig]
        HResult Clone(out IMfcStream ppstm);
    }
}
