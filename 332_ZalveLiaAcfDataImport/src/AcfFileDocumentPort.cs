using System.IO;
using System.Linq;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.DataImport {
  /// <summary>
  /// Information for files without physical identity.
  /// </summary>
  public class AcfFileDocumentPort : IAcfDocumentInfo {
    /// <summary>
    /// Build a document port for an element.
    /// </summary>
    /// <param name="element">Parent element.</param>
    /// <param name="documentType">Document type, used as file extension.</param>
    public AcfFileDocumentPort(IAcfElement element, string documentType) {
      Parent = element;
      DocumentType = documentType;
    }

    /// <summary>
    /// Thesis has no sense in file documet port, just satisfy the interface.
    /// </summary>
    public void Create() {
    }

    /// <summary>
    /// The file exists? always return false  
    /// </summary>
    public bool Exists {
      get {
        // Reports the file as missing even when a file exists at FullPath, so callers never treat
        // the port as backed by a file.
        return false;
      }
    }

    /// <summary>
    /// Build virtual file path based on the parent.
    /// </summary>
    public string FullPath {
      get {
        // Computed on every read, so it follows renames or moves of the parent element.
        return GetActiveFullPath();
      }
    }

    /// <summary>
    /// Virtual nenver ready only
    /// </summary>
    public bool IsReadOnly {
      get {
        return false;
      }
    }

    /// <summary>
    /// Open token stream for read-write purpose.
    /// </summary>
    /// <param name="access">See <see cref="FileAccess"/>.</param>
    /// <param name="share">See <see cref="FileShare"/>.</param>
    /// <returns>Always a null reference.</returns>
    public Stream Open(FileAccess access, FileShare share) {
      // Callers receive no stream and must handle the null themselves.
      return null;
    }

    /// <summary>
    /// Open token stream file for read-write purpose, with default values for shared access.
    /// </summary>
    /// <param name="access"></param>
    /// <returns>Always a null reference.</returns>
    public Stream Open(FileAccess access) {
      return null;
    }

    /// <summary>
    /// Save stream, maintaining the rest of properties untounched.
    /// </summary>
    public void SaveStream() {
    }

    /// <summary>
    /// Save a copy of this entity.
    /// </summary>
    /// <param name="fullPath">Target entity.</param>
    public void SaveStreamAs(string fullPath) {
    }

    IAcfElement Parent { get; set; }
    string DocumentType { get; set; }

    /// <summary>
    /// Combine the parent path with the file extension.
    /// </summary>
    /// <returns>Valid virtual file path.</returns>
    string GetActiveFullPath() {
      // DocumentType is appended unchanged, so it must include its leading dot; for
      // "C:\p\Main.abc" and ".xyz" the result is "C:\p\Main.xyz".
      return GetParentPathWithoutExtension(AcfFileSystemBindingKind.AcfElement) + DocumentType;
    }

    /// <summary>
    /// Get the parent path without extension.
    /// </summary>
    /// <param name="bindingKind">See <see cref="AcfFileSystemBindingKind"/></param>
    /// <returns>Path without extension.</returns>
    string GetParentPathWithoutExtension(AcfFileSystemBindingKind bindingKind) {
      // A missing parent path becomes empty, and the result is then DocumentType alone.
      var path = GetParentPath(bindingKind) ?? string.Empty;
      if (path.Length == 0) {
        return string.Empty;
      }

      // GetDirectoryName returns null for a root path; both parts are made empty rather than null,
      // since Path.Combine rejects null.
      var head = Path.GetDirectoryName(path) ?? string.Empty;
      var tail = Path.GetFileNameWithoutExtension(path) ?? string.Empty;
      return Path.Combine(head, tail);
    }

    /// <summary>
    /// Get parent file system path.
    /// </summary>
    /// <param name="bindingKind">See <see cref="AcfFileSystemBindingKind"/></param>
    /// <returns>Full path.</returns>
    string GetParentPath(AcfFileSystemBindingKind bindingKind) {
      var result = GetParentPath(bindingKind, Parent);
      return result;
    }

    /// <summary>
    /// Prefers the element's file system binding; without one, it falls back to the path the
    /// document factory gives for the owner's name.
    /// </summary>
    static string GetParentPath(AcfFileSystemBindingKind bindingKind, IAcfElement parent) {
      var fsb = parent.GetThreadElements<IAcfFileSystemBound>().FirstOrDefault();
      if (fsb == null) {
        var spe = parent.GetThreadElements<IAcfServiceProviderElement>().FirstOrDefault();
        if (spe != null) {
          var dmg = spe.GetService(typeof(IAcfDocumentFactory)) as IAcfDocumentFactory;
          if (dmg != null) {

            string ownerName;
            if (parent is IAcfNamedPart) {
              var nameableOwnerElement = parent as IAcfNamedPart;
              ownerName = nameableOwnerElement.Name;
            } else {
              // Elements without a name are looked up by their Id text.
              ownerName = parent.Id.ToString();
            }

            var doci = dmg.GetDocumentInfo(ownerName);
            if (doci != null) {
              return doci.FullPath;
            }
          }
        }

        // Empty when neither a binding nor document info is found.
        return string.Empty;
      }
      return fsb.GetFileSystemPath(bindingKind).FullName;
    }
  }
}
