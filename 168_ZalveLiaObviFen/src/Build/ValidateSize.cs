/*
 * ValidateSize is an MSBuild task that checks each configuration's memory use and embedded-file
 * sizes against limits parsed from DevicesLimit. For every regex match it reads the optional
 * limits, then sums the code, data and retain estimates from each resource's _LinkInfo.mtc file.
 * It also adds the sizes of the embedded source and symbol files when EmbeddedFileFlags enables
 * them for that configuration and resource. Each exceeded limit logs an error and sets the result
 * to false, but checking goes on, so every violation is reported in one run.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using Microsoft.Build.Utilities;
using Microsoft.Build.Framework;
using System.Runtime.InteropServices;

namespace ZalveLia.ObviFen.Build {
  /// <summary>
  /// Validation the available size of memory
  /// </summary>
  public class ValidateSize : Task {

    [DllImport("kernel32", EntryPoint = "GetPrivateProfileString")]
    public static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

    private const string KEY_MEMORY_USAGE_DATA = "Memory Usage Estimate(Data)";
    private const string KEY_MEMORY_USAGE_RETAIN = "Memory Usage Estimate(Retain)";
    /// <summary>
    /// File search pattern for a resource directory, where each asterisk matches any run of
    /// characters.
    /// </summary>
    private const string EmbeddedSymbolsTarget = "*_SymbolsTarget.xtc";

    /// <summary>
    /// Device's limits.
    /// </summary>
    public String DevicesLimit {
      get;
      set;
    }

    /// <summary>
    /// EmbeddedFlags string.
    /// </summary>
    public String EmbeddedFileFlags {
      get;
      set;
    }

    /// <summary>
    /// Takes the first EmbeddedFileFlags match whose configuration and resource names equal the
    /// arguments and returns its SymbolTargetFlag. It returns false if no match exists or the flag
    /// text is not a boolean. EmbeddedFileFlags must not be null here, since Regex.Matches throws
    /// on null input.
    /// </summary>
    private bool NeedValidateEmbbedSymbolTableSize(string configName, string resourceName) {
      MatchCollection match = LisensingGlobal.regexEmbeddedFlags.Matches(EmbeddedFileFlags);
      bool flag = false;
      foreach (Match match2 in match) {
        if (match2.Groups["ConfigName"].Value == configName && match2.Groups["ResourceName"].Value == resourceName) {
          // TryParse accepts "true" in any case; any other text leaves flag false.
          bool.TryParse(match2.Groups["SymbolTargetFlag"].Value, out flag);
          break;
        }
      }
      return flag;
    }

    /// <summary>
    /// Same lookup as the symbol-table check, but it reads the SourceFileFlag group instead.
    /// </summary>
    private bool NeedValidateEmbeddedSourceFileSize(string configName, string resourceName) {
      MatchCollection match = LisensingGlobal.regexEmbeddedFlags.Matches(EmbeddedFileFlags);
      bool flag = false;
      foreach (Match match2 in match) {
        if (match2.Groups["ConfigName"].Value == configName && match2.Groups["ResourceName"].Value == resourceName) {
          bool.TryParse(match2.Groups["SourceFileFlag"].Value, out flag);
          break;
        }
      }
      return flag;
    }

    /// <summary>
    /// Execute the task.
    /// </summary>
    /// <returns>True if success.</returns>
    public override bool Execute() {
      // Missing limits only produce a warning and a true result, so the build is not failed.
      if (String.IsNullOrEmpty(DevicesLimit)) {
        Log.LogWarning("Can't execute ValidateSize, device's limits not specified!");
        return true;
      }
      MatchCollection matchCollection = LisensingGlobal.regex.Matches(DevicesLimit);
      bool ret = true;
      foreach (Match match in matchCollection) {
        String cfgName = match.Groups["ConfigName"].Value;
        // A value of -1 means the limit is absent, and the matching check below is skipped. If a
        // group matched but fails to parse, TryParse leaves 0, so any positive usage then exceeds
        // that limit.
        long maxMemorySize = -1;
        long maxDataSize = -1;
        long maxRetainSize = -1;
        long maxCodeSize = -1;
        long maxEmbeddedFileSize = -1;
        if (match.Groups["EmbeddedFileSize"].Success) {
          Int64.TryParse(match.Groups["EmbeddedFileSize"].Value, NumberStyles.Integer, null, out maxEmbeddedFileSize);
        }
        if (match.Groups["MemorySize"].Success) {
          Int64.TryParse(match.Groups["MemorySize"].Value, NumberStyles.Integer, null, out maxMemorySize);
        }
        if (match.Groups["DataSize"].Success) {
          Int64.TryParse(match.Groups["DataSize"].Value, NumberStyles.Integer, null, out maxDataSize);
        }
        if (match.Groups["RetainSize"].Success) {
          Int64.TryParse(match.Groups["RetainSize"].Value, NumberStyles.Integer, null, out maxRetainSize);
        }
        if (match.Groups["CodeSize"].Success) {
          Int64.TryParse(match.Groups["CodeSize"].Value, NumberStyles.Integer, null, out maxCodeSize);
        }
        
        String path = match.Groups["Path"].Value;
        // Totals cover all resources of the configuration. For example, resources using 1000 and
        // 2500 bytes of code give memoryUsedCode 3500.
        uint memoryUsedCode = 0;
        uint memoryUsedData = 0;
        uint memoryUsedRetain = 0;
        long _embeddedFilesSize = 0;
        foreach (Capture capture in match.Groups["Resource"].Captures) {
          String directoryName = Path.Combine(path, capture.Value);
          String linkinfo = Path.Combine(directoryName, capture.Value + "_LinkInfo.mtc");
          uint memoryUsedCodeTemp = LisensingGlobal.GetMemoryUsage(linkinfo, "Memory Usage Estimate(Code)");
          uint memoryUsedDataTemp = LisensingGlobal.GetMemoryUsage(linkinfo, KEY_MEMORY_USAGE_DATA);
          uint memoryUsedRetainTemp = LisensingGlobal.GetMemoryUsage(linkinfo, KEY_MEMORY_USAGE_RETAIN);
          memoryUsedCode += memoryUsedCodeTemp;
          memoryUsedData += memoryUsedDataTemp;
          memoryUsedRetain += memoryUsedRetainTemp;
          DirectoryInfo directoryInfo = new DirectoryInfo(directoryName);
          // Embedded files are only counted when the resource directory exists, while usage
          // estimates are read regardless.
          if (directoryInfo.Exists) {
            if (NeedValidateEmbeddedSourceFileSize(cfgName, capture.Value)) {
              var sourceFilesInfo = directoryInfo.GetFiles("IDS???03");
              // Only the first file matching the pattern counts toward the embedded size.
              FileInfo sourceFileInfo = sourceFilesInfo.FirstOrDefault();
              if (sourceFileInfo != null) {
                _embeddedFilesSize += sourceFileInfo.Length;
              }
            }
            if (NeedValidateEmbbedSymbolTableSize(cfgName, capture.Value)) {
              var symbolsTargetFilesInfo = directoryInfo.GetFiles(EmbeddedSymbolsTarget);
              FileInfo symbolsTargetFileInfo = symbolsTargetFilesInfo.FirstOrDefault();
              if (symbolsTargetFileInfo != null) {
                _embeddedFilesSize += symbolsTargetFileInfo.Length;
              }
            }
          }
        }

        // The overall memory limit covers code plus data but not retain. For example, code 3000
        // plus data 2000 gives 5000, which exceeds a limit of 4096.
        if (maxMemorySize >= 0 && memoryUsedCode + memoryUsedData > maxMemorySize) {
          Log.LogError(String.Format(Globalization.Build.ErrorMemoryUsedTooBig, cfgName, memoryUsedCode + memoryUsedData, maxMemorySize));
          ret = false;
        }
        if (maxDataSize >= 0 && memoryUsedData > maxDataSize) {
          Log.LogError(String.Format(Globalization.Build.ErrorMemoryUsedForDataTooBig, cfgName, memoryUsedData, maxDataSize));
          ret = false;
        }
        // Retain is checked only when its limit is below the data limit. With a data limit of
        // 8192, a retain limit of 8192 skips the check, while 1024 enforces it. When the data
        // limit is absent (-1), no retain limit can pass this test.
        if (maxRetainSize >= 0 && maxRetainSize < maxDataSize && memoryUsedRetain > maxRetainSize) {
          Log.LogError(String.Format(Globalization.Build.ErrorMemoryUsedForRetainTooBig, cfgName, memoryUsedRetain, maxRetainSize));
          ret = false;
        }
        if (maxCodeSize >= 0 && memoryUsedCode > maxCodeSize) {
          Log.LogError(String.Format(Globalization.Build.ErrorMemoryUsedForCodeTooBig, cfgName, memoryUsedCode, maxCodeSize));
          ret = false;
        }
        if (maxEmbeddedFileSize >= 0 && _embeddedFilesSize > maxEmbeddedFileSize) {
          Log.LogError(String.Format(Globalization.Build.ErrorEmbeddedFilesTooBig, cfgName, _embeddedFilesSize, maxEmbeddedFileSize));
          ret = false;
        }
      }
      // True only when no limit was exceeded in any configuration.
      return ret;
    }
  }
}
