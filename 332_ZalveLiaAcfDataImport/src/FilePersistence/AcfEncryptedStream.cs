using System.IO;

namespace ZalveLia.Acf.DataImport.FilePersistence {
  /// <summary>
  /// Manage a stream that must be encrypted on close.
  /// </summary>
  public class AcfEncryptedStream : FileStream {
    readonly IAcfEncryption _encryption;

    /// <summary>
    /// Build a AcfEncryptedStream.
    /// </summary>
    /// <param name="encryption">Encryption applied to the file on close.</param>
    /// <param name="path">Existing file path.</param>
    /// <param name="mode">Opening mode.</param>
    /// <param name="access">Access for reading or writing.</param>
    public AcfEncryptedStream(IAcfEncryption encryption, string path, FileMode mode, FileAccess access)
      : base(path, mode, access) {
      // Encryption runs on the file by name after it is closed, so the content is written as plain
      // data first.
      _encryption = encryption;
    }

    /// <summary>
    /// Overriden stream operation.
    /// </summary>
    public override void Close() {
      // The base close must run first so the handle is released and all data is flushed before the
      // file is encrypted. Encrypt runs on every Close call, including a repeated one or one from
      // Dispose, and it runs even when the stream was opened only for reading.
      base.Close();
      _encryption.Encrypt(Name);
    }
  }
}
