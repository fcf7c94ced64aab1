/*
 * Records one conversion report entry: category, message, file position, and a display name for
 * the resource that produced it. Line and column are stored as strings. The display name comes
 * from a reverse lookup. The resource string is returned as is when it starts with the instruction
 * mapping file's name. Otherwise ConversionReportResource, ParserMessageResource and
 * CCWProjectTemplateResource are searched in that order, and the first entry whose value equals
 * the string, ignoring case, gives "<ResourceClass>.<Key>". With no match, the name is
 * "xmlImport." plus the string.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter
{
  public class ReportUsageOfResource
  {
    #region Constructor
    public ReportUsageOfResource(string category, string resource, string message, string file, int line, int column)
    {
      Category = category;
      ResourceNameFromSenderName = GetResourceNameFromString(resource);
      Message = message;
      File = file;
      Line = line.ToString();
      Column = column.ToString();
    }
    #endregion

    #region Properties
    public string Category { get; private set; }
    public string ResourceNameFromSenderName { get; private set; }
    public string Message { get; private set; }
    public string File { get; private set; }
    public string Line { get; private set; }
    public string Column { get; private set; }
    #endregion

    #region Methods
    /// <summary>
    /// get Resource name of the category in string format form the sender name
    /// </summary>
    /// <param name="strResource">sender name</param>
    /// <returns>resource name</returns>
    private static string GetResourceNameFromString(string strResource)
    {
      // Path.GetFileName strips the directory from the configured InstructionMappingFilePath, so
      // only the file name is tested as a prefix, case-sensitively under the current culture.
      if (strResource.StartsWith(Path.GetFileName(Singleton<ParameterProvider>.Instance.Parameter.InstructionMappingFilePath)))
      {
        return strResource;
      }
      string strResourceNameToBeDisplayed;
      DictionaryEntry dictionaryEntry;

      dictionaryEntry = GetDictionnaryEntryFromResourceSet(ConversionReportResource.ResourceManager, strResource);
      if (dictionaryEntry.Key != null)
      {
        strResourceNameToBeDisplayed = "ConversionReportResource." + dictionaryEntry.Key;
      }
      else
      {
        dictionaryEntry = GetDictionnaryEntryFromResourceSet(ParserMessageResource.ResourceManager, strResource);
        if (dictionaryEntry.Key != null)
        {
          strResourceNameToBeDisplayed = "ParserMessageResource." + dictionaryEntry.Key;
        }
        else
        {
          dictionaryEntry = GetDictionnaryEntryFromResourceSet(CCWProjectTemplateResource.ResourceManager, strResource);
          if (dictionaryEntry.Key != null)
          {
            strResourceNameToBeDisplayed = "CCWProjectTemplateResource." + dictionaryEntry.Key;
          }
          else
          {
            strResourceNameToBeDisplayed = "xmlImport." + strResource;
          }
        }
      }
      return strResourceNameToBeDisplayed;
    }

    /// <summary>
    /// found a DictionaryEntry with a given strResource inside a resourceSet
    /// </summary>
    /// <param name="resourceManager"></param>
    /// <param name="strResource"></param>
    /// <returns></returns>
    private static DictionaryEntry GetDictionnaryEntryFromResourceSet(ResourceManager resourceManager, string strResource)
    {
      // Resource sets come from CurrentUICulture; they are created if needed and fall back to
      // parent cultures. DictionaryEntry is a struct, so no match gives a default entry with a
      // null Key, which the caller tests. Values are compared through ToString.
      return resourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true)
                         .OfType<DictionaryEntry>()
                         .FirstOrDefault(r => r.Value.ToString().Equals(strResource, StringComparison.InvariantCultureIgnoreCase));
    }

    #endregion
  }
}
