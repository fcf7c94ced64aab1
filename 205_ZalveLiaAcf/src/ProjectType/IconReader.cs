using System;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.ProjectType
{
  public class User32
  {
    /// <summary>
    /// Provides access to function required to delete handle. This method is used internally
    /// and is not required to be called separately.
    /// </summary>
    /// <param name="hIcon">Pointer to icon handle.</param>
    /// <returns>N/A</returns>
    [DllImport("User32.dll")]
    public static extern int DestroyIcon(IntPtr hIcon);
  }

  /// <summary>
  /// Managed wrapper class for handling Windows icons.
  /// </summary>
  public class IconReader
  {
    /// <summary>
    /// Options to specify the size of icons to return.
    /// </summary>
    public enum IconSize
    {
      /// <summary>
      /// Specify large icon - 32 pixels by 32 pixels.
      /// </summary>
      Large = 0,
      /// <summary>
      /// Specify small icon - 16 pixels by 16 pixels.
      /// </summary>
      Small = 1
    }

    /// <summary>
    /// Options to specify whether folder icon should be in open or closed state.
    /// </summary>
    public enum FolderType
    {
      /// <summary>
      /// Specify open folder icon.
      /// </summary>
      Open = 0,

      /// <summary>
      /// Specify closed folder icon.
      /// </summary>
      Closed = 1
    }

    /// <summary>
    /// Retrieves the icon that represents the file type
    /// of the specified file.
    /// </summary>
    /// <param name="name">Path to file to retrieve icon for. The file need not actually exist.</param>
    /// <param name="size">Size of icon to return.</param>
    /// <param name="linkOverlay">Determines whether to include the link icon in the returned icon</param>
    /// <returns>System.Drawing.Icon object representing file type icon.</returns>
    public static System.Drawing.Icon GetFileIcon(string name, IconSize size,
                                          bool linkOverlay)
    {

      Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();

      // USEFILEATTRIBUTES makes the shell work from the name and the attribute passed, so the file
      // need not exist.
      uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;

      // The flags are distinct single bits, so adding them equals OR-ing them; adding the same
      // flag twice would not.
      if (linkOverlay) flags += Shell32.SHGFI_LINKOVERLAY;

      /// Check the size specified for return.
      if (IconSize.Small == size)
      {
        flags += Shell32.SHGFI_SMALLICON; // include the small icon flag
      }
      else
      {
        flags += Shell32.SHGFI_LARGEICON;  // include the large icon flag
      }

      // The return value is not checked; on failure hIcon stays zero and Icon.FromHandle below
      // throws.
      Shell32.SHGetFileInfo (name, Shell32.FILE_ATTRIBUTE_NORMAL, ref shfi,
                              (uint)Marshal.SizeOf (shfi), flags);

      // Copy (clone) the returned icon to a new object, thus allowing us to clean-up properly
      System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle (shfi.hIcon).Clone();
      // The clone owns its own copy, so the shell's HICON must be destroyed here or it leaks one
      // handle per call.
      User32.DestroyIcon (shfi.hIcon);		// Cleanup
      return icon;
    }

    /// <summary>
    /// Retrieves the icon that represents a folder.
    /// To get the icon of a file, call the GetFileIcon function.
    /// </summary>
    /// <param name="size">Size of icon to return.</param>
    /// <param name="folderType">Specify open or closed FolderType.</param>
    /// <returns>System.Drawing.Icon object representing file type icon.</returns>
    public static System.Drawing.Icon GetFolderIcon(IconSize size, FolderType folderType)
    {
      // Without SHGFI_OPENICON the closed folder icon is returned.
      uint flags = Shell32.SHGFI_ICON | Shell32.SHGFI_USEFILEATTRIBUTES;
      if (FolderType.Open == folderType)
      {
        flags += Shell32.SHGFI_OPENICON;
      }
      if (IconSize.Small == size)
      {
        flags += Shell32.SHGFI_SMALLICON; // include the small icon flag		
      }
      else
      {
        flags += Shell32.SHGFI_LARGEICON;  // include the large icon flag
      }
      // Get the folder icon
      Shell32.SHFILEINFO shfi = new Shell32.SHFILEINFO();
      // Passing FILE_ATTRIBUTE_DIRECTORY with USEFILEATTRIBUTES gives the generic folder icon with
      // no path needed.
      Shell32.SHGetFileInfo (null, Shell32.FILE_ATTRIBUTE_DIRECTORY, ref shfi,
        (uint)Marshal.SizeOf (shfi), flags);
      // The Icon created here is discarded; only the clone on the next line is kept.
      System.Drawing.Icon.FromHandle (shfi.hIcon);	// Load the icon from an HICON handle
      // Now clone the icon, so that it can be successfully stored in an ImageList
      System.Drawing.Icon icon = (System.Drawing.Icon)System.Drawing.Icon.FromHandle (shfi.hIcon).Clone();
      User32.DestroyIcon (shfi.hIcon);		// Cleanup
      return icon;
    }
  }
}
