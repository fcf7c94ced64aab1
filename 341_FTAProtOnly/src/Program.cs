/*
 * Command-line tool that uses the CodeMeter API to check for, delete, or import a license for one
 * fixed pair of firm and product codes. Main picks the action from the arguments: a single /check
 * or /uninstall switch, or /import followed by a file path that must first pass
 * ValidateImportableFile. Each action opens its own local access handle with CmAccess2. A failure
 * is reported through Log, and the CodeMeter last error code becomes the exit code, where 0 means
 * success and -1 means bad arguments.
 */
using System;
using System.IO;

namespace FTAProtOnly
{
    class Program
    {
        /// <summary>
        /// One API object serves every action, and CmGetLastErrorCode is read from it right after
        /// each failing call.
        /// </summary>
        static CodeMeter.Api cm = new CodeMeter.Api();
        static CodeMeter.HCMSysEntry hcmse = null;
        const uint NoProtFirmCode = 5000325;
        const uint NoProtProdCode = 4000000000;

        const CodeMeter.CmAccessOption LocalAccess = (CodeMeter.CmAccessOption)0;
        const CodeMeter.CmAccess.Option CheckAccessCtrl = (CodeMeter.CmAccess.Option)0x00010100;
        const CodeMeter.CmAccess.Option ImportAccessCtrl = (CodeMeter.CmAccess.Option)0x00080000;
        const CodeMeter.CmActLicenseControlOption DeleteLicenseControl = (CodeMeter.CmActLicenseControlOption)29;
        const CodeMeter.CmActLicenseControlOption ImportLicenseControl = (CodeMeter.CmActLicenseControlOption)21;

        static int Main(string[] args)
        {
            // Stays -1 when the single argument matches neither switch, and in that case nothing
            // is logged.
            int ret = -1;

            if (args.Length == 1) {
                // The third argument turns on case-insensitive matching, so /CHECK is accepted
                // too.
                if(String.Compare("/check",args[0],true) == 0)
                    ret = CheckCMLicenseExist(NoProtFirmCode, NoProtProdCode);
                if(String.Compare("/uninstall",args[0],true) == 0)
                    ret = RemoveLicense(NoProtFirmCode, NoProtProdCode);
            } else if (args.Length == 2) {
                if (String.Compare("/import", args[0], true) == 0 && ValidateImportableFile(args[1]))
                    ret = ImportUpdateFile(args[1]);
                else
                    ret = ReturnBadArg();
            } else {
                ret = ReturnBadArg();
            }

            cm.CmRelease(hcmse);

            return ret;
        }

        static int ReturnBadArg()
        {
            Log("Bad command-line args.");
            return -1;
        }

        static bool ValidateImportableFile(string path)
        {
            // Rejects paths shorter than 7 characters, files that don't exist, and extensions
            // other than .WibuCmRaU or .wbb, compared case-insensitively. For example, "x.wbb" has
            // 5 characters and fails the length test before the disk is checked.
            if (       path.Length < 7
                    || !File.Exists(path)
                    || (   String.Compare(Path.GetExtension(path),".WibuCmRaU",true) != 0
                        && String.Compare(Path.GetExtension(path),".wbb",true) != 0) ) {
                        Log(path + " is not an importable file.");                
                        return false;
            }

            return true;
        }

        static int CheckCMLicenseExist(uint firmCode = 5000325, uint productCode = 4000000000)
        {
            CodeMeter.ErrorCodes err = 0;
            CodeMeter.CmAccess2 accessData = new CodeMeter.CmAccess2();
            accessData.Ctrl = CheckAccessCtrl;
            accessData.FirmCode = firmCode;
            accessData.ProductCode = productCode;

            // A non-null handle means access for this firm and product code succeeded, so err
            // stays 0 and 0 is returned; otherwise the last error code is returned.
            CodeMeter.HCMSysEntry hcmse = cm.CmAccess2(LocalAccess,accessData);

            if(hcmse == null) {
                err = cm.CmGetLastErrorCode();
                Log("Failed to CM license check: " + err);
            }

            return Convert.ToInt32(err);
        }

        static int RemoveLicense(uint firmCode = 5000325, uint prodCode = 4000000000)
        {
            CodeMeter.CmAccess2 accessData = new CodeMeter.CmAccess2();
            accessData.FirmCode = firmCode;
            accessData.ProductCode = prodCode;
            CodeMeter.HCMSysEntry hcmse = cm.CmAccess2(LocalAccess,accessData);

            // The flag argument is Convert.ToUInt32(true), which is 1.
            if(!cm.CmActLicenseControl(hcmse,DeleteLicenseControl,Convert.ToUInt32(true))) {
                CodeMeter.ErrorCodes err = cm.CmGetLastErrorCode();
                Log("Failed to remove license: " + err);
                return Convert.ToInt32(err);
            }

            return 0;
        }

        static int ImportUpdateFile(string path)
        {
            CodeMeter.ErrorCodes err = 0;
            // The whole file is read into memory and passed to the import control as one byte
            // array.
            byte[] cmWibuData = System.IO.File.ReadAllBytes(path);
            CodeMeter.HCMSysEntry hcmse = null;
            CodeMeter.CmAccess2 accessData = new CodeMeter.CmAccess2();
            accessData.Ctrl = ImportAccessCtrl;
            // Unlike check and remove, this access uses firm code 0 instead of the tool's fixed
            // codes.
            accessData.FirmCode = 0;
            hcmse = cm.CmAccess2(LocalAccess,accessData);

            if(hcmse != null) {
                if(!cm.CmActLicenseControl(hcmse,ImportLicenseControl,cmWibuData)) {
                    err = cm.CmGetLastErrorCode();
                    // These two error codes count as success, so 0 is returned and nothing is
                    // logged.
                    if ((int)err == 0x106 || (int)err == 0x10A)
                        return 0;
                    Log("Failed to Import file [" + path + "]: " + err);
                }
            } else {
                err = cm.CmGetLastErrorCode();
                Log("Failed to create CmAccess : " + err);
            }

            return Convert.ToInt32(err);
        }

        static void Log(string logText)
        {
            // Every message gets the tool-name prefix and is written to standard output.
            string msg = "FTAProtOnly: " + logText;
            System.Console.WriteLine(msg);
        }
    }
}
