/*
 * Describes one file to be packed: its absolute path on disk, a part URI built from its relative
 * path, and a content type looked up from its extension. The URI and content type are computed on
 * each access instead of being stored.
 */
using System;
using System.IO.Packaging;
using System.Collections.Generic;

namespace ModuleProfilePackageOperator
{
    public class PackagePartFile:IPackagePartFile
    {
        #region fields
        private string relativePath;//相对路径
        private IModuleProfileFileSystem mspIOSystem;
        /// <summary>
        /// Keys are lowercase and include the dot, matching the lowercased Path.GetExtension
        /// result; only these four types are known.
        /// </summary>
        private Dictionary<string, string> FileExtensionContentType = new Dictionary<string, string>() { { ".xml", "text/xml" }, { ".pdf", "application/pdf" }, { ".jpg", "image/jpeg" }, { ".png", "image/png" } };
        #endregion

        #region constructor

        public PackagePartFile(string fullPathName,string relativeName)
        {
                this.AbsolutePath = fullPathName;
                this.relativePath= relativeName;
        }
        #endregion

        /// <summary>
        /// 文带绝对路径的全名
        /// </summary>
        public string AbsolutePath { get;private set; }

        /// <summary>
        /// 压包后的相对路径
        /// </summary>
        public Uri URI
        {
            get
            {
                // PackUriHelper.CreatePartUri turns the relative path into a part URI, which
                // starts with a slash.
                return PackUriHelper.CreatePartUri(new Uri(this.relativePath, UriKind.Relative));
            }
        }

        /// <summary>
        /// 获取文件类型
        /// </summary>
        public string ContentType
        {
            get
            {
                return GetContentType();
            }
        }

        #region method
        protected IModuleProfileFileSystem MspIOSystem
        {
            get { return mspIOSystem ?? (mspIOSystem = new ModuleProfileFileSystem()); }
            set { mspIOSystem = value; }
        }

        private string GetContentType()
        {
            string contentType=string.Empty;

            // For an unknown or missing extension TryGetValue sets contentType to null,
            // overwriting the empty-string start value, so null is returned.
            FileExtensionContentType.TryGetValue(MspIOSystem.GetExtension(this.AbsolutePath).ToLower(), out contentType);

            return contentType ;
        }
        #endregion
    }
}
