/*
 * Describes a document file: its path, read-only and existence flags, creation, opening a stream
 * with an optional FileShare, and saving in place or elsewhere.
 */
using System.IO;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfDocumentInfo
    {
        string FullPath { get; }
        
        bool IsReadOnly { get; }

        bool Exists { get; }

        void Create();

        Stream Open(FileAccess access);
        
        Stream Open(FileAccess access, FileShare share);
    
        void SaveStream();

        void SaveStreamAs(string fullPath);
    }
}
