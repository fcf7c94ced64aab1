using System.Collections.Generic;

namespace SELDALOR.MSP.Validation
{
    /// <summary>
    /// The files of an extracted or installed XAML package that the rules read, as full paths.
    /// </summary>
    public class XamlPackageInfo
    {
        public string ModuleProfileInfoPath { get; set; }

        public IList<string> ResourceFilePath { get; set; }
    }
}
