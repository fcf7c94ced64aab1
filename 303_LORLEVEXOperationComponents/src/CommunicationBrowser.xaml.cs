namespace LORLEVEX.OperationComponents
{
    using System.Windows;
    using System.Windows.Controls;
    using LORLEVEX.Comm;

    /// <summary>
    /// Interaction logic for CommunicationBrowser.xaml
    /// </summary>
    public partial class CommunicationBrowser : UserControl
    {
        /// <summary>
        /// The <see cref="DependencyProperty" /> to get the connection path for the <see cref="CommBrowser"/>. 
        /// </summary>
        public static readonly DependencyProperty s_ConnectionPathProperty = DependencyProperty.Register(
            nameof(CommunicationBrowser.ConnectionPath),
            typeof(string),
            typeof(CommunicationBrowser),
            new FrameworkPropertyMetadata(
                null,
                new PropertyChangedCallback(CommunicationBrowser.OnConnectionPathChanged)));

        /// <summary>
        /// The <see cref="DependencyProperty" /> to get and set a <see cref="CommBrowser"/>. 
        /// </summary>
        public static readonly DependencyProperty s_CommBrowserProperty = DependencyProperty.Register(
            nameof(CommunicationBrowser.CommBrowser), 
            typeof(CommBrowser), 
            typeof(CommunicationBrowser), 
            new FrameworkPropertyMetadata(
                null,
                new PropertyChangedCallback(CommunicationBrowser.OnCommChanged)));

        /// <summary>
        /// The embedded panel is what the <see cref="CommBrowser" /> uses to provide the UI.
        /// </summary>
        IEmbeddedPanel m_embeddedPanel;

        /// <summary>
        /// Initializes a new instance of the <see cref="CommunicationBrowser"/> class.
        /// </summary>
        public CommunicationBrowser()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Gets a value indicating the connection path resulting from the Comm Browser Selection.
        /// </summary>
        public string ConnectionPath
        {
            get
            {
                return (string)this.GetValue(CommunicationBrowser.s_ConnectionPathProperty);
            }

            set
            {
                this.SetValue(CommunicationBrowser.s_ConnectionPathProperty, value);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:ConnectionPathChanged" /> event.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnConnectionPathChanged(
            string oldValue,
            string newValue)
        {
        }

        /// <summary>
        /// Called when [connection path changed].
        /// </summary>
        /// <param name="d">The <see cref="DependencyObject" />.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        /// <exception cref="System.InvalidCastException">d should be a CommunicationBrowser</exception>
        static void OnConnectionPathChanged(
            DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            ((CommunicationBrowser)d).OnConnectionPathChanged((string)e.OldValue, (string)e.NewValue);
        }

        /// <summary>
        /// Gets the CommBrowser to display in the UI.
        /// </summary>
        /// <value>
        /// The CommBrowser.
        /// </value>
        public CommBrowser CommBrowser
        {
            get { return (CommBrowser)this.GetValue(CommunicationBrowser.s_CommBrowserProperty); }
            set { this.SetValue(CommunicationBrowser.s_CommBrowserProperty, value); }
        }

        /// <summary>
        /// Raises the <see cref="E:CommChanged" /> event.
        /// </summary>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCommChanged(CommBrowser newValue)
        {
            if (newValue != null)
            {
                // A new panel is created for each non-null browser. Handlers on any earlier panel
                // are not removed, so that panel can still write ConnectionPath. A null browser
                // leaves the current panel in place.
                this.m_embeddedPanel = newValue.CreateEmbeddedPanel();
                this.m_embeddedPanel.Cancel += this.Cancel;
                this.m_embeddedPanel.Continue += this.Continue;
                // The panel's control replaces whatever the inner ContentControl showed before.
                this.UserControl.Content = this.m_embeddedPanel.PanelControl;
            }
        }

        /// <summary>
        /// Continue is raised when the Comm Browser signals "Continue" on the Embedded Panel.
        /// </summary>
        /// <param name="sender">The sender/button of who sent the event.</param>
        /// <param name="e">The arguments that were sent with the event.</param>
        void Continue(object sender, System.EventArgs e)
        {
            // Copies the path only at the moment Continue is raised. Later changes inside the
            // panel are not reflected.
            this.ConnectionPath = this.m_embeddedPanel.ConnectionPath;
        }

        /// <summary>
        /// Cancel is raised when the Comm Browser signals "Cancel" on the Embedded Panel.
        /// </summary>
        /// <param name="sender">The sender/button of who sent the event.</param>
        /// <param name="e">The arguments that were sent with the event.</param>
        void Cancel(object sender, System.EventArgs e)
        {
            this.ConnectionPath = string.Empty;
        }

        /// <summary>
        /// Called when [comm changed].
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs" /> instance containing the event data.</param>
        /// <exception cref="System.InvalidCastException">d should be a CommunicationBrowser and e.NewValue a CommBrowser</exception>
        private static void OnCommChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((CommunicationBrowser)d).OnCommChanged((CommBrowser)e.NewValue);
        }
    }
}
