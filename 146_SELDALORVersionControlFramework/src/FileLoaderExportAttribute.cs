using System;
using System.ComponentModel.Composition;

namespace SELDALOR.VersionControlFramework
{
    /// <summary>
    ///     Represents a <see cref="ExportAttribute"/> that is used to export a 
    ///     <see cref="IFileLoader"/> implementation.
    /// </summary>
    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class FileLoaderExportAttribute : ExportAttribute
    {
        /// <summary>
        ///     Constructor.
        /// </summary>
        public FileLoaderExportAttribute()
            : base(typeof(IFileLoader))
        {
            // Nop.
        }

        /// <summary>
        ///     File loader category.
        /// </summary>
        public string Category { get; set; }

        /// <summary>
        ///     File loader name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        ///     File loader version.
        /// </summary>
        public string Version { get; set; }
    }
}
