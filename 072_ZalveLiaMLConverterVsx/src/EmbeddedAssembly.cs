#region

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

#endregion

/// <summary>
/// Caches assemblies loaded from embedded resources, keyed by their full name, so they can be
/// handed back later by name through Get.
/// </summary>
public class EmbeddedAssembly
{
    private static Dictionary
        <string, Assembly> dic;

    /// <summary>
    /// This method is called when any embedded resources are to be loaded.
    /// </summary>
    /// <param name="embeddedResource">embedded resource file name</param>
    /// <param name="fileName">This it the name of the temp file that will be created as necessary</param>
    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    public static void Load(string embeddedResource, string fileName)
    {
        if (dic == null)
        {
            dic = new Dictionary
                <string, Assembly>();
        }

        byte[] ba = null;
        Assembly asm = null;

        using (Stream stm = Assembly.GetExecutingAssembly().
        GetManifestResourceStream(embeddedResource))
        {
            if (stm == null)
                throw new ArgumentException(embeddedResource +
                    " is not found in Embedded Resources.", "embeddedResource");

            // The whole stream is read in a single call, so the resource must fit in an int-sized
            // array.
            ba = new byte[(int)stm.Length];
            stm.Read(ba, 0, (int)stm.Length);
            // If the bytes are not a managed assembly, Assembly.Load throws and the code falls
            // through to writing the bytes to a temp file. A duplicate full name makes dic.Add
            // throw, and that also ends up in the temp-file path.
            try
            {
                //Load the .Net assembly from bytes
                asm = Assembly.Load(ba);
                dic.Add(asm.FullName, asm);
                // this assumes the embedded assembly is a .net assembly and we're done
                return;
            }
            catch
            {
                // something went wrong - try to see if its a native assembly, the following section will deal with it
            }
        }

        // this section assumes the embedded assembly is a native one - so we need this whole crapy temp file manipulation bit
        var exists = false;
        string tempFile = "";
        // The temp file is rewritten only when its SHA1 hash differs from the resource bytes. An
        // identical file left from an earlier run is reused as is.
        using (var sha1 = new SHA1CryptoServiceProvider())
        {
            // Hash the incoming array
            string originalHash = BitConverter.ToString(
                sha1.ComputeHash(ba)).Replace("-", string.Empty);

            // GetTempPath already ends with a separator, so plain concatenation gives a valid
            // path.
            tempFile = Path.GetTempPath() + fileName;
            if (File.Exists(tempFile))
            {
                // Read the file and hash it
                byte[] ba2 = File.ReadAllBytes(tempFile);
                string fileHash = BitConverter.ToString(sha1.ComputeHash(ba2)).Replace("-", string.Empty);

                // Compare the hashes - no need to overwrite
                if (originalHash == fileHash)
                {
                    exists = true;
                }
                else
                {
                    exists = false;
                }
            }
            else
            {
                exists = false;
            }
        }

        if (!exists)
            File.WriteAllBytes(tempFile, ba);

        asm = Assembly.LoadFile(tempFile);
        // Loading the same resource twice adds the same full name again, and Dictionary.Add throws
        // on the duplicate key.
        dic.Add(asm.FullName, asm);
    }

    /// <summary>
    /// Returns null when nothing has been loaded yet or the name is unknown. It never throws for a
    /// missing key.
    /// </summary>
    public static Assembly Get(string assemblyFullName)
    {
        if (dic == null || dic.Count == 0)
        {
            return null;
        }

        return dic.ContainsKey(assemblyFullName) ? dic[assemblyFullName] : null;
    }
}
