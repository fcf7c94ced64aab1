namespace LORLEVEX.WpfDriveViews.Components
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for StatusEventsDataGrid.xaml
    /// </summary>
    public partial class StatusEventsDatagrid : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusEventsDatagrid"/> class.
        /// </summary>       
        public StatusEventsDatagrid()
        {
            InitializeComponent();
        }
    }

    /// <summary>
    /// A Freezable in a Resources section inherits the DataContext, which lets elements outside the
    /// visual tree, such as DataGrid columns, bind to the parent context through ParentDataContext.
    /// </summary>
    public class ProxyBindingElement : Freezable
    {
        /// <summary>
        /// The registered name "ParentDataContext" must match the CLR property used in bindings,
        /// even though the field is called DataProperty.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.Register("ParentDataContext", typeof(object), typeof(ProxyBindingElement),
                new UIPropertyMetadata(null));

        public object ParentDataContext
        {
            get { return GetValue(DataProperty); }
            set { SetValue(DataProperty, value); }
        }

        protected override Freezable CreateInstanceCore()
        {
            return new ProxyBindingElement(); //Have to implement abstract method
        }
    }
}
