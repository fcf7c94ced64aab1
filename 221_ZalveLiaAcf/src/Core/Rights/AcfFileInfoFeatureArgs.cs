/*
 * Wraps a FileInfo as a serializable feature argument. A null FileInfo is rejected at
 * construction, and the value is exposed read-only through the FileInfo property.
 */
using System;
using System.IO;
using ZalveLia.Acf;

namespace ZalveLia.Acf.Core.Rights
{
    [Serializable]
    public class AcfFileInfoFeatureArgs : AcfFeatureArgs, IAcfFileInfoFeatureArgs
    {
        #region Private Fields

        private FileInfo _fileInfo;

        #endregion

        #region Constructors

        public AcfFileInfoFeatureArgs(FileInfo fileInfo)
        {
            if (fileInfo == null)
            {
                throw new System.ArgumentNullException("fileInfo");
            }

            _fileInfo = fileInfo;
        }

        #endregion

        #region IAcfFileInfoFeatureArgs Members

        public FileInfo FileInfo
        {
            get { return _fileInfo; }
        }

        #endregion
        #region Object Members
        /// <summary>
        /// Concatenation uses FileInfo.ToString, which gives the path it was created with, so a
        /// FileInfo built from "a.txt" prints [AcfFileInfoFeatureArgs:a.txt].
        /// </summary>
        override public string ToString()
        {
            return "[AcfFileInfoFeatureArgs:" + _fileInfo + "]";
        }
        #endregion
    }
}
