/*
 * Copies one file and reports success as a bool instead of throwing. When asked, it first resets
 * the attributes of the destination and source to Archive only. It then creates the destination
 * folder, overwrites any existing copy, and adds the destination path to an optional list. A
 * missing source returns false silently. The listed I/O and argument exceptions are logged and
 * also return false; other exception types propagate.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalveLia.Acf;
using static ZalveLia.Acf.AcfOutputUtility;

namespace ZalveLia.ObviFen.Utilities
{
    public static class Isa5FileManagement
    {
        public static bool CopyFile(string sourceFilePath, string destinationFilePath, bool overwriteFileAttribute,IList<string> fileList) 
        { 
            try 
            {
                if (overwriteFileAttribute)
                {
                    // Setting Archive alone clears flags such as ReadOnly, which would otherwise
                    // make the overwriting File.Copy throw UnauthorizedAccessException.
                    if (File.Exists(destinationFilePath))
                    {
                        File.SetAttributes(destinationFilePath, FileAttributes.Archive);
                    }
                }
                
                if (File.Exists(sourceFilePath)) 
                {
                    if(overwriteFileAttribute)
                    {
                        // This changes the source file on disk too, replacing all of its flags
                        // with Archive.
                        File.SetAttributes(sourceFilePath, FileAttributes.Archive);
                    }

                    string dir = Path.GetDirectoryName(destinationFilePath);
                    // A bare file name has an empty directory part and is copied into the current
                    // directory without creating a folder.
                    if ((!string.IsNullOrEmpty(dir)) && (!Directory.Exists(dir)))
                    {
                        Directory.CreateDirectory(dir);
                    }

                    File.Copy(sourceFilePath, destinationFilePath,true);

                    // Contains compares exact strings, so the same file written with different
                    // casing or path forms is added again.
                    if ((fileList != null) && (!fileList.Contains(destinationFilePath)))
                    {
                        fileList.Add(destinationFilePath);
                    }

                    return true; 
                } 
            } 
            catch (ArgumentNullException e) { Log(e); }
            catch (ArgumentException e) { Log(e); }
            catch (DirectoryNotFoundException e) { Log(e); }
            catch (PathTooLongException e) { Log(e); }
            catch (IOException e) { Log(e); }
            catch (NotSupportedException e) { Log(e); }
            catch (UnauthorizedAccessException e) { Log(e); }
            return false; 
        }

        /// <summary>
        /// Only the message is recorded, without the stack trace, in both the log and the output
        /// window.
        /// </summary>
        static void Log(Exception e)
        {
            Isa5Logger.Logger.Error(e.Message);
            OutputService.PrintToOutputWindow(e.Message, true);
        }
    }
}
