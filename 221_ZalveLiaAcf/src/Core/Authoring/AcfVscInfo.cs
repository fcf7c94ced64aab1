using System;
using System.Collections.Generic;
using System.IO;

using ZalveLia.Acf.Core.Authoring.Vsc;

namespace ZalveLia.Acf.Core.Authoring
{
    /// <summary>
    /// VSC info for one ZalveLia VSC file.
    /// </summary>
    [Serializable()]
    public class AcfVscInfo : AcfVscInfoProvider, IAcfVscInfo
    {
        #region Ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfVscInfo"/> class.
        /// </summary>
        /// <param name="fileInfo">Information about the file.</param>
        /// <param name="vscInfo">VSC info.</param>
        public AcfVscInfo(FileInfo fileInfo, IEnumerable<IAcfVscInfo> vscInfo)
            : base(vscInfo)
        {
            // The null check runs after the base constructor, so vscInfo has already been copied
            // by the time a null fileInfo throws.
            if (fileInfo == null)
            {
                throw new ArgumentNullException("fileInfo");
            }

            FileInfo = fileInfo;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfVscInfo"/> class.
        /// </summary>
        /// <param name="fileInfo">Information about the file.</param>
        public AcfVscInfo(FileInfo fileInfo)
            : this(fileInfo, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfVscInfo"/> class.
        /// </summary>
        /// <param name="path">Path to the target file.</param>
        /// <param name="vscInfo">VSC info.</param>
        public AcfVscInfo(string path, IEnumerable<IAcfVscInfo> vscInfo) : this(new FileInfo(path), vscInfo) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="AcfVscInfo"/> class.
        /// </summary>
        /// <param name="path">Path to the target file.</param>
        public AcfVscInfo(string path) : this(path, null) { }

        #endregion

        #region IAcfVscInfo Members

        /// <summary>
        /// FileInfo is assigned once in the constructor and is never null afterwards.
        /// </summary>
        public FileInfo FileInfo { get; private set; }

        #endregion
    }
}
