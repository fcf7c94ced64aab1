using System;

namespace ZalveLia.Acf.DataImport.FilePersistence
{
    /// <summary>
    /// A file carried as annexed data of an element: its name, extension and bytes (068's data
    /// box hands a POU's embedded editor file on to the file port in this form).
    /// </summary>
    [Serializable]
    public class FileContent
    {
        public string FileName { get; set; }

        public string FileExtension { get; set; }

        public byte[] Content { get; set; }
    }
}
