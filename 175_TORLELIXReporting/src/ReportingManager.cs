/*
 * Runs one report request: it asks the user for options, builds the report content from them, then
 * passes that content to a generator chosen by output type. Only Word output has a generator; any
 * other output type throws.
 */
using System;
using System.Windows.Forms;
using TORLELIX.CommonDialog;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
  public class ReportingManager : IReportingManager
  {
    public ReportingManager()
    {
    }

    public void GenerateReport()
    {
      ReportingOption reportingOption = null;

      // The dialog fills reportingOption through the out argument; anything other than OK ends the
      // run with no report.
      if (ReportingOptionDialog.ShowDialog(out reportingOption) != DialogResult.OK)
      {
        return;
      }

      if (reportingOption == null)
      {
        return;
      }

      // Content is built before the output type is checked, so an unsupported type still runs the
      // full content generation before the exception.
      reportingContent.Generate(reportingOption);

      IReportingGenerator reportingGenerator = null;
      switch (reportingOption.OutputType)
      {
        case OutputType.MSWord:
          {
            reportingGenerator = new WordGenerator(reportingOption);
            break;
          }
        // Every output type except MSWord ends here, so after the switch the generator is always
        // set.
        default:
          {
            throw new NotImplementedException("Not supporting document type.");
          }
      }

      if (reportingGenerator != null)
      {
        reportingGenerator.Generate(reportingContent.Content);
      }
    }

    /// <summary>
    /// One content builder per manager, reused by every GenerateReport call on that instance.
    /// </summary>
    private readonly ReportingContent reportingContent = new ReportingContent();
  }
}
