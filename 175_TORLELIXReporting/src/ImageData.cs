/*
 * Image item whose fixed Image DataType makes CreateContent send it to InsertImage, with
 * ImageFullName naming the image.
 */
using TORLELIX.ModelInterface.Reporting;

namespace TORLELIX.Reporting
{
    public class ImageData : IReportingData
    {
        public ReportingDataType DataType
        {
            get { return dataType_; }
        }

        public string ImageFullName { get; set; }

        private ReportingDataType dataType_ = ReportingDataType.Image;
    }
}
