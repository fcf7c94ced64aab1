/*
 * Reads a program text file, rewrites it through a chain of text passes, and hands the result to a
 * MicroLogix1000Parser. SourceEncoding must be set before SlcFilePath to take effect, because the
 * path setter reads the whole file immediately and falls back to Encoding.Default. Each read of
 * IsParseSuccess reruns the whole chain and a fresh parse, then refreshes LocalVar and StartProd.
 * UpdateSlcFile runs the passes in order: drop data attributes other than SCOPE, remove and flag
 * ignored function files, move SCOPE values into LocalVar, flag indirect addresses, reformat MSG
 * and CPT parameters, then replace #IND in matching lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalveLia.MLConverter
{
  public class MlConverterManager
  {
    public MicroLogix1000Parser.StartProduction StartProd;
    public const string UnsupportFunctionFlag = "UnsFunc_";
    public const string IndirectAddressFlag = "IndAddr_";
    /// <summary>
    /// Maps a file type to its SCOPE value, for example "N7" to "2". GetLocalScope fills it, and
    /// IsParseSuccess stores it here.
    /// </summary>
    public Dictionary<string, string> LocalVar;
    public const string MsgParaLable = @"MsgPara@";
    public const string CptParaLable = @"CptPara@";
    public const string ParaEndLable = " @ParaEnd";

    private MicroLogix1000Parser.MicroLogix1000Parser parser;

    private const string WhiteList = "SCOPE";
    private const string IgnoredFunctionFiles = "HSC/PTO/PTOX/PWM/STI/EII/RTC/BHI/MMI/CS/IOS/PWMX/LCD/ES/DAT/TPI/DLS";

    private Encoding sourceEncoding;
    public Encoding SourceEncoding
    {
      set { sourceEncoding = value; }
    }

    public string SlcFilePath
    {
      set
      {
        sourceEncoding = sourceEncoding ?? Encoding.Default;
        // An empty path clears the text, which makes IsParseSuccess return false without parsing.
        if (value == String.Empty)
        {
          varText = String.Empty;
          return;
        }
        using (StreamReader sr = new StreamReader(value, sourceEncoding))
        {
          varText = sr.ReadToEnd();
        }
      }
    }

    private string varText = string.Empty;

    public bool IsParseSuccess
    {
      get { return IsParseSuccse(); }
    }

    private bool IsParseSuccse()
    {
      if (varText == string.Empty) return false;
      Dictionary<string, string> localVar;
      // LocalVar and StartProd are assigned only after Parse returns, so a parse that throws
      // leaves their previous values in place.
      var result = UpdateSlcFile(out localVar);
      GetParser(result);
      var success = parser.Parse();

      LocalVar = localVar;
      StartProd = parser.StartProduction;

      return success;
    }
    #region core

    private void GetParser(string result)
    {
      parser = new MicroLogix1000Parser.MicroLogix1000Parser {Text = result};
    }

    public string UpdateSlcFile(out Dictionary<string, string> localVar)
    {
      return FixIndIssue(MsgAndCptParameterUpdate(IndirectAddressing(
        GetLocalScope(IgnoreFile(FilterFromWhiteList(varText, WhiteList), IgnoredFunctionFiles), out localVar))));
    }
    #endregion

    #region internal core

    /// <summary>
    /// convert data file which are not in the white lists to unsurpported file
    /// </summary>
    /// <param name="text">slc input</param>
    /// <param name="whiteList">trusted file</param>
    /// <returns>text with white list</returns>
    private static string FilterFromWhiteList(string text,string whiteList)
    {
      // A data header is "DATA name:0" followed by tab-prefixed "WORD number" attributes. Each
      // attribute that does not match SCOPE is cut from the header, and the header is then
      // replaced everywhere in the text. Example: "DATA N7:0 <tab>SCOPE 1<tab>FOO 3" becomes "DATA
      // N7:0 <tab>SCOPE 1".
      var dataRegx = new Regex(@"DATA (([a-zA-Z]*[0-9]*)|I|O):0( )?(\t([A-Z]| )+ [0-9]+)+");
      var dataInfoRegx = new Regex(@"(\t([A-Z]| )+ [0-9]*)");
      var whiteRegx = new Regex(@"(\t(" + whiteList + ")+ [0-9]+)");

      MatchCollection dataContainers = Regex.Matches(text, dataRegx.ToString());

      foreach (var dataContainer in dataContainers)
      {
        string newDataContainer = dataContainer.ToString();
        string tmpContainer = newDataContainer;
        MatchCollection dataInfolist = Regex.Matches(newDataContainer, dataInfoRegx.ToString());
        foreach (var data in dataInfolist)
        {
          string tmpData = data.ToString();
          if (whiteRegx.IsMatch(tmpData)) continue;

          tmpContainer = tmpContainer.Replace(tmpData, string.Empty);
        }
        text = text.Replace(newDataContainer, tmpContainer);
      }
      return text;
    }

    /// <summary>
    /// convert ignored file to unsupported file
    /// </summary>
    /// <param name="text">slc input</param>
    /// <param name="ignoredFiles">not interesting file</param>
    /// <returns>text with ignored file</returns>
    private static string IgnoreFile(string text, string ignoredFiles)
    {
      // Seventeen names come from splitting IgnoredFunctionFiles. Regex.Split keeps the captured
      // "DATA X<digit>:0" headers as their own elements, so a matching header is followed in the
      // array by its body.
      string[] ignoredFilesList = ignoredFiles.Split('/');
      string[] dataInfoList = Regex.Split(text, @"(DATA [A-Z]+[0-9]:0)|FORCE", RegexOptions.IgnoreCase);

      foreach (string ignoredFile in ignoredFilesList)
      {
        string tmpDataInfo = string.Empty;
        foreach (string seg in dataInfoList)
        {
          // A header of the current ignored file is held here. The next element, its body, is
          // joined to it, and that whole block is removed from the text.
          if (tmpDataInfo == string.Empty)
          {
            tmpDataInfo = Regex.IsMatch(seg, "DATA " + ignoredFile + "[0-9]:0") ? seg : string.Empty;
          }
          else
          {
            string eachSegMent = tmpDataInfo + seg;
            text = text.Replace(eachSegMent, string.Empty);
            tmpDataInfo = string.Empty;
          }
        }

        #region handle the unrecorded variable
        // Finds space-delimited references to the ignored file: an optional #, a file number, then
        // an optional :element with a member or bit suffix.
        Regex indVar = new Regex(@"(?<= )(#)?"+ ignoredFile + @"[0-9]*(:[0-9]+(([a-zA-Z0-9]|/|(\.)|(\[)|(\]))+)?)? ");
        MatchCollection indVarCollection = Regex.Matches(text, indVar.ToString());
        foreach (var eachVar in indVarCollection)
        {
          if (text.Contains(UnsupportFunctionFlag + eachVar)) continue;

          string fileName = eachVar.ToString().TrimStart(' ').TrimEnd(' ').TrimStart('#');
          if(fileName == ignoredFile) continue;

          // Example for STI: "#STI0:1.PRE" becomes "UnsFunc_STI0:1.PRE". The next Replace also
          // prefixes that result, giving "UnsFunc_UnsFunc_STI0:1.PRE", and the third Replace
          // collapses it back to one prefix.
          text = text.Replace("#" + fileName, UnsupportFunctionFlag + fileName);
          text = text.Replace(fileName, UnsupportFunctionFlag + fileName);
          text = text.Replace("UnsFunc_UnsFunc_", UnsupportFunctionFlag);
        }
        #endregion
      }

      return text;
    }

    /// <summary>
    /// convert indirect address to unsupported file
    /// </summary>
    /// <param name="text">slc input</param>
    /// <returns>string addressed flag</returns>
    private static string IndirectAddressing(string text)
    {
      // Tokens are split on single spaces only. A token with brackets is indirect unless every
      // bracketed part is digits: "ST10:0.DATA[0]" stays, while "#N7:[N10:1]" becomes
      // "IndAddr_N7:[N10:1]".
      string[] unitList = text.Split(' ');
      foreach (string unit in unitList)
      {
        if (unit.Length <= 0 | !unit.Contains("[") | !unit.Contains("]")) continue;
        
        string varUnit = unit.TrimStart('#');
        bool isIndInt = true;

        var addressCatcherRegx = new Regex(@"\[(.+?)\]");
        foreach (Match address in addressCatcherRegx.Matches(varUnit))
        {
          isIndInt = Regex.IsMatch(address.Value, @"^\[([0-9]+)\]$") & isIndInt;
        }

        if (isIndInt) continue;

        text = text.Replace(unit, IndirectAddressFlag + varUnit);
        // Replace acts on every occurrence. A token met twice gets a doubled prefix, and a bare
        // token also prefixes its #-form, leaving "#IndAddr_". These two lines reduce both cases
        // to a single IndAddr_.
        text = text.Replace("IndAddr_IndAddr_", IndirectAddressFlag);
        text = text.Replace("#IndAddr_", IndirectAddressFlag);
      }
      return text;

    }

    /// <summary>
    /// extract local scope from slc file
    /// </summary>
    /// <param name="text">slc input</param>
    /// <param name="localVar">the dictionary of local file</param>
    /// <returns>slc output</returns>
    private static string GetLocalScope(string text, out Dictionary<string, string> localVar)
    {
      // Matches a "DATA name:0" header followed by a tab and "SCOPE n". Example: "DATA N7:0
      // <tab>SCOPE 2" adds "N7" to "2", taking the first "letters digits:" match minus its colon
      // and the text after "SCOPE ". The header is left as "DATA N7:0 ".
      var dataRegx = new Regex(@"DATA [a-zA-Z]*[0-9]*:0( )*\tSCOPE [0-9]*");
      var fileTypeRegx = new Regex(@"([a-zA-Z])*([0-9])*:");
      var scopeRegx = new Regex(@"SCOPE ([0-9])*");

      localVar = new Dictionary<string, string>();

      MatchCollection dataContainers = Regex.Matches(text, dataRegx.ToString());
      foreach (var eachContainer in dataContainers)
      {
        string strEachContainer = eachContainer.ToString();
        if (strEachContainer.Length <= 0) continue;

        string tmpFileType = fileTypeRegx.Match(strEachContainer).Groups[0].ToString();
        string fileType = tmpFileType.Remove(tmpFileType.Length - 1);

        string tmpScopeStr = scopeRegx.Match(strEachContainer).Groups[0].ToString();
        string scope = tmpScopeStr.Substring(6);
        // Dictionary.Add throws ArgumentException if the same file type has a second SCOPE header.
        localVar.Add(fileType, scope);

        string newEachContainer = strEachContainer.Replace("\t" + tmpScopeStr, string.Empty);
        // The form with a trailing tab is replaced first, so the tab after the removed SCOPE goes
        // too. The plain replacement then covers headers with no tab after them.
        text = text.Replace(strEachContainer + "\t", newEachContainer);
        text = text.Replace(strEachContainer, newEachContainer);
      }
      return text;
    }

    /// <summary>
    /// master slave issue resolving
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private static string FixIndIssue(string text)
    {
      // The text is split into lines on CRLF. A line shaped like "% F<n>:<m> ... % ... #IND ..."
      // has every #IND replaced by 0, and other lines pass unchanged.
      string[] sList = text.Split(new[] {"\r\n"}, StringSplitOptions.None);

      StringBuilder newText = new StringBuilder();
      Regex newDsIns = new Regex(@"% F[0-9]+:[0-9]+(.*)% ((.*)#IND(.*))+");

      foreach (var s in sList)
      {
        string tmp = s;
        if (newDsIns.IsMatch(s))
        {
          tmp = tmp.Replace("#IND", "0");
        }
        newText = newText.AppendFormat("{0}{1}", tmp, "\r\n");
      }
      // Drops the CRLF added after the last line, so the output keeps the input's line breaks
      // exactly; an empty input gives an empty result.
      newText.Remove(newText.Length - "\r\n".Length, "\r\n".Length);
      return newText.ToString();
    }

    /// <summary>
    /// update pattern for CPT and MSG
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private static string MsgAndCptParameterUpdate(string text)
    {
      string[] sList = text.Split(new[] {"\r\n"}, StringSplitOptions.None);

      StringBuilder newText = new StringBuilder();
      Regex msgReg = new Regex(@"SOR (.* )?MSG( .*  )(.* )?EOR");
      Regex cptReg = new Regex(@"SOR (.* )?CPT \S+(  .*?  )(.* )?EOR");
      Regex msgPara = new Regex(@"MsgPara@ (.*?) @ParaEnd ");
      Regex cptPara = new Regex(@"CptPara@ (.*?) @ParaEnd ");
      Regex cptFucSegment = new Regex(@"(CPT \S+)(  .*?  )");

      string sRungNeedToHandle = string.Empty;
      bool isStart = false;
      foreach (var s in sList)
      {
        
        // A line that starts with "SOR " but does not end with " EOR" opens a rung spanning
        // several lines. Following lines are joined to it with no line break until one ends with "
        // EOR", so such a rung comes out as one line. TrimStart and TrimEnd with an empty array
        // trim white space.
        if (s.TrimStart(new char[] { }).StartsWith(@"SOR ", StringComparison.Ordinal) && !s.TrimEnd(new char[] { }).EndsWith(@" EOR", StringComparison.Ordinal))
        {
          sRungNeedToHandle = s;
          isStart = true;
          continue;
        }
        if (isStart)
        {
          sRungNeedToHandle += s;
          isStart = !s.TrimEnd(new char[] { }).EndsWith(@" EOR", StringComparison.Ordinal);
          if (isStart) continue;
        }
        else
        {
          sRungNeedToHandle = s;
        }

        // Example: "SOR MSG N7:0 N7:1  EOR" gets "MsgPara@ " after MSG, and the double space
        // becomes " @ParaEnd ". The span's spaces then turn into commas, giving "SOR MSG
        // MsgPara@,N7:0,N7:1,@ParaEnd EOR".
        if (msgReg.IsMatch(sRungNeedToHandle) | cptReg.IsMatch(sRungNeedToHandle))
        {
          sRungNeedToHandle = sRungNeedToHandle.Replace("MSG ", "MSG MsgPara@ ");
          MatchCollection cptFuc = Regex.Matches(sRungNeedToHandle, cptFucSegment.ToString());
          // For CPT, the double space after the destination becomes " CptPara@ " before the
          // generic double-space replacement runs; otherwise that replacement would turn it into "
          // @ParaEnd ".
          foreach (var foundCpt in cptFuc)
          {
            var cptFucTranslation = cptFucSegment.Match(foundCpt.ToString()).Groups[1].ToString();
            sRungNeedToHandle = sRungNeedToHandle.Replace(cptFucTranslation + "  ", cptFucTranslation + " CptPara@ ");
          }
          sRungNeedToHandle = sRungNeedToHandle.Replace("  ", " @ParaEnd ");

          sRungNeedToHandle = UpdataParameterFormatForMsgCpt(sRungNeedToHandle, msgPara);
          sRungNeedToHandle = UpdataParameterFormatForMsgCpt(sRungNeedToHandle, cptPara);
        }
        newText = newText.AppendFormat("{0}{1}", sRungNeedToHandle, "\r\n");
      }
      newText.Remove(newText.Length - "\r\n".Length, "\r\n".Length);
      return newText.ToString();
    }

    private static string UpdataParameterFormatForMsgCpt(string text, Regex regExpresstion)
    {
      // A null pattern or empty text yields an empty string, not the input.
      if (regExpresstion == null || string.IsNullOrEmpty(text))
      {
        return string.Empty;
      }
      string newText = text;
      MatchCollection paras = new Regex(regExpresstion.ToString()).Matches(newText);
      foreach (var p in paras)
      {
        // Each match is trimmed, its spaces become commas, and UnsFunc_ and IndAddr_ prefixes are
        // dropped. The replacement applies to every identical span in the text.
        string unTouchedPara = p.ToString().TrimEnd();
        string newMsgPara = unTouchedPara.Replace(" ", ",")
          .Replace(MlConverterManager.UnsupportFunctionFlag, string.Empty)
          .Replace(MlConverterManager.IndirectAddressFlag, string.Empty);
        newText = newText.Replace(unTouchedPara, newMsgPara);
      }
      return newText;
    }

    #endregion
  }
}
