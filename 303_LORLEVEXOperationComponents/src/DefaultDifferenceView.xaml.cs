namespace LORLEVEX.OperationComponents
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for DefaultDifferenceView.xaml
    /// </summary>
    public partial class DefaultDifferenceView : ResourceDictionary
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DefaultDifferenceView"/> class.
        /// </summary>
        public DefaultDifferenceView()
        {
        }
    }
}
