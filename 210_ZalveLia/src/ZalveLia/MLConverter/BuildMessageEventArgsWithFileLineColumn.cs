/*
 * A build message event that also carries a BuildWarningEventArgs with the same text plus file,
 * line and column range, so a consumer can read the source position from EventArgs. The help
 * keyword goes only into that inner warning; the base message gets null.
 */
using Microsoft.Build.Framework;

namespace ZalveLia.MLConverter
{
  public class BuildMessageEventArgsWithFileLineColumn : BuildMessageEventArgs
  {
    public BuildMessageEventArgsWithFileLineColumn(
     string subcategory,
     string code,
     string file,
     int lineNumber,
     int columnNumber,
     int endLineNumber,
     int endColumnNumber,
     string message,
     string helpKeyword,
     string senderName,
     MessageImportance importance)
      : base(message, null, senderName, importance)
    {

      this.EventArgs = new BuildWarningEventArgs(
        subcategory,
          code,
          file,
          lineNumber,
          columnNumber,
          endLineNumber,
          endColumnNumber,
          message,
          helpKeyword,
          senderName);
    }

    public BuildWarningEventArgs EventArgs { get; private set; }
  }
}
