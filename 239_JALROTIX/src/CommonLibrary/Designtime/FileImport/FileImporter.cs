/*
 * Declares the outcome codes of an import, with zero for success and a negative value for each
 * failure, the kinds of import, and a callback that receives a font name.
 */
using System.Security.AccessControl;
using System.Security.Principal;

namespace JALROTIX.CommonLibrary.Designtime.FileImport
{
   public enum ImportResult : int
   {
       ImportOK = 0,
       PermisionDeny = -1,
       SrcFileNotFound = -2,
       DstDirectoryNotFound = -3,
       CopyFailed = -4,
       ArgsError = -5,
       ExtentionError = -6,
       DstFileExist = -7,
       DefaultFileCouldNotOverWirte = -8
   }

   public enum ImportType : int
   {
       ImportFont = 0x1,
       ImportImage = 0x2
   }

   public delegate void NewFontImportHandler(string fontName);
}
