using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.VSHelp;

namespace Microsoft.VisualStudio.VSHelp80
{
    // Summary:
    //     Represents the interface that is used to access help-related items that have
    //     been added in the Visual Studio 8.0.
    [ComImport]
    [Guid("78413D2D-0492-4A9B-AB25-730633679977")]
    [TypeIdentifier]
    public interface Help2 : Help
    {
        //     Displays help on a specific word in the appropriate version of DevEnv.
        //
        // Parameters:
        //   pszKeyword:
        //     Word to look up in help.
        [DispId(10)]
        void DisplayTopicFromF1Keyword([In][MarshalAs(UnmanagedType.BStr)] string pszKeyword);
    }
}
