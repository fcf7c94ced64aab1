/*
 * A WPF test view for the rating table of a DPI node's primary module. The constructor takes the
 * rating table once and shows whether it is supported. The refresh button reads RatingManagement
 * while the connection is online, then shows its code, its options and three text values. The set
 * button writes the code and options back from the text boxes.
 */
using System.Windows;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.DPI.RatingTable;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities.WPF;

namespace SELDALOR.DeviceManager
{
    /// <summary>
    /// Interaction logic for DpiRatingTableTest.xaml
    /// </summary>
    public partial class DpiRatingTableTest
    {
        private IDpiNode m_dpiNode;

        private IDpiRatingTableClass m_ratingTable;

        public DpiRatingTableTest()
        {
            InitializeComponent();
        }

        public DpiRatingTableTest(IDpiNode dpiNode)
            : this()
        {
            m_dpiNode = dpiNode;
            m_ratingTable = m_dpiNode.PrimaryModule.RatingTable;
            IsSupported.Text = m_ratingTable.IsSupported.ToString();
        }

        private void RefreshData(object sender, RoutedEventArgs e)
        {
            // Wraps the async refresh without awaiting it, so it can serve as a click handler.
            var unused = RefreshData();
        }

        private async System.Threading.Tasks.Task RefreshData()
        {
            // When offline, no read happens and the cached Data values are shown as they are; the
            // three text values are never re-read here.
            if (!m_dpiNode.Connection.IsOffline())
            {
                await DataExtensions.ReadAsync(m_ratingTable.RatingManagement);
            }
            RatingCode.Text = m_ratingTable.RatingManagement.Data.Value.RatingCode.ToString();
            RatingOptions.Text = m_ratingTable.RatingManagement.Data.Value.RatingOptions.ToString();
            ActiveRatingText.Text = m_ratingTable.ActiveRatingText.Data.Value;
            SpecialOptions.Text = m_ratingTable.ActiveDescriptiveText.Data.Value;
            CatalogText.Text = m_ratingTable.ActiveCatalogNumberText.Data.Value;
        }

        private async void SetRatingTableDataValues(object sender, RoutedEventArgs e)
        {
            // uint.Parse and byte.Parse throw on non-numeric or out-of-range text, for example an
            // options value of 256, before any write is made.
            var result = await DataExtensions.WriteAsync(m_ratingTable.RatingManagement, new FullRatingData(uint.Parse(RatingCode.Text), byte.Parse(RatingOptions.Text)));
            if (!result.IsSuccess())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(result, MessageInputButtonData.GetOk()));
            }
        }
    }
}
