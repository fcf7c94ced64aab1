using EnvDTE;
using System.Resources;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
namespace EnvDTE80
{
  
    /// <summary>The interface exposing new Automation model properties and methods for Visual Studio.</summary>
    [ComImport, DefaultMember("Name"), Guid("2EE1E9FA-0AFE-4348-A89F-ED9CB45C99CF"), TypeIdentifier]
    public interface DTE2 : _DTE
    {
        #region Accessors

        /// <summary>Gets the main window of the environment.</summary>
        /// <returns>A Window object containing information about the main window.</returns>
        Window MainWindow { [DispId(204)] [return: MarshalAs(UnmanagedType.Interface)] get; }
       
        #endregion Accessors
    }
}
