/*
 * Attribute that resolves a module image file name to a full path when the file exists, and
 * otherwise to a fixed default image name.
 */
namespace SELDALOR.IOFramework
{
    using System;
    using System.IO;

    [AttributeUsage(AttributeTargets.Class)]
    public class ModuleImageAttribute : Attribute
    {
        public String ImageFileName { get; private set; }
        public ModuleImageAttribute(String fileName)
        {
            System.IO.FileInfo fileInfo = null;
            // An invalid path makes FileInfo throw; the catch leaves fileInfo null, so the default
            // name is used.
            try
            {
                fileInfo = new System.IO.FileInfo(fileName);
            }
            catch
            {
            }
            if (fileInfo != null && fileInfo.Exists)
            {
                ImageFileName = fileInfo.FullName;
            }
            else
            {
                ImageFileName = @"DefExpModule.jpg";
            }
        }
    }
}
