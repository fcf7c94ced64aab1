/*
 * Carries one text fragment and the character formatting a generator applies to it.
 */
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
  public class TextData : IReportingData
  {
    public ReportingDataType DataType
    {
      get
      {
        return dataType_;
      }
    }

    public CharacterFormat CharFormat { get; set; }

    public string ReportText { get; set; }

    private ReportingDataType dataType_;
  }
}
