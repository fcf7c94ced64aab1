using System;

namespace ModuleProfilePackageOperator
{
    /// <summary>
    /// A file on disk and the part it becomes in a package.
    /// </summary>
    public interface IPackagePartFile
    {
        /// <summary>
        /// 文带绝对路径的全名
        /// </summary>
        string AbsolutePath { get; }

        /// <summary>
        /// 压包后的相对路径
        /// </summary>
        Uri URI { get; }

        /// <summary>
        /// 获取文件类型
        /// </summary>
        string ContentType { get; }
    }
}
