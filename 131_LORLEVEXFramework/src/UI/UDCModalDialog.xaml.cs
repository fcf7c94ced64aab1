using LORLEVEX.Framework.Interfaces;
using LORLEVEX.Framework.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace LORLEVEX.Framework.UI
{
    /// <summary>
    /// Interaction logic for UDCModalDialog.xaml
    /// </summary>
    public partial class UDCModalDialog : UserControl, IUDCModalDialog, IUDCHelp, INotifyPropertyChanged
    {
        #region Properties

        #region Public Properties

        public ICommand CloseModalCommand { get; private set; }
        public UserControl DialogContent { get; set; }        

        /// <summary>
        /// Cancel shows only when there is something to submit; otherwise Close shows in its place,
        /// so exactly one of them is visible.
        /// </summary>
        public bool IsCancelButtonVisible => !ReferenceEquals(SubmitCommand, null);

        public bool IsCloseButtonVisible => !IsCancelButtonVisible;

        public bool IsDialogBorderOn
        {
            get => m_isBorderOn;
            // ChangeBorder uses DialogBorder, so setting this before InitializeComponent has run
            // would fail.
            set
            {
                m_isBorderOn = value;
                ChangeBorder();
            }
        }

        /// <summary>
        /// These two flags raise no change notification, so set them before the view binds.
        /// </summary>
        public bool IsCloseXButtonVisible { get; set; } = true;
        public bool IsFooterVisible { get; set; } = true;

        public bool IsImmediateCommitDialog { get; set; }
        /// <summary>
        /// The two OK buttons exclude each other, and both are hidden when SubmitCommand is null.
        /// </summary>
        public bool IsImmediateCommitOKButtonVisible => IsImmediateCommitDialog && !ReferenceEquals(SubmitCommand, null);

        public bool IsNormalOKButtonVisible => !IsImmediateCommitDialog && !ReferenceEquals(SubmitCommand, null);

        public ICommand SubmitCommand
        {
            get => m_submitCommand;
            set
            {
                m_submitCommand = value;
                // The four visibility properties are computed from SubmitCommand, so each is
                // notified whenever it changes.
                NotifyPropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => IsCancelButtonVisible));
                NotifyPropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => IsCloseButtonVisible));
                NotifyPropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => IsNormalOKButtonVisible));
                NotifyPropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => IsImmediateCommitOKButtonVisible));
            }
        }

        public UserControl ExpandedDialogContent { get; private set; }

        public string DialogTitle
        {
            get => m_dialogTitle;
            set
            {
                m_dialogTitle = value;
                NotifyPropertyChanged(Utilities.MethodInfo<string>.PropertyName(() => DialogTitle));
            }
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// The backing bool for tracking if the Border should be turned on 
        /// </summary>
        private bool m_isBorderOn = true;

        /// <summary>
        /// The backing Command for tracking if the Submit Command should be visible
        /// </summary>
        private ICommand m_submitCommand;

        /// <summary>
        /// The backing string for the dialog title
        /// </summary>
        private string m_dialogTitle;

        /// <summary>
        /// Private Event that is associated with the <see cref="OnDialogClosed"/>
        /// </summary>
        private WeakEvent<EventArgs> m_windowClosedEvent = new WeakEvent<EventArgs>();

        private Guid m_frameworkModalEventScope;
        #endregion

        /// <summary>
        /// Property that talks to the View to give the Help Topic Key
        /// </summary>
        public string HelpTopic => ((IUDCHelp)DialogContent).HelpTopic;
		
        /// <summary>
        /// Private backing field - points to the original instance of IUDCModalDialog
        /// </summary>
        private IUDCModalDialog m_itemToBeMadeIntoADialog;

        /// <summary>
        /// Event that is used to tell when the Dialog has been closed
        /// </summary>
        public event EventHandler<EventArgs> OnDialogClosed
        {
            add => m_windowClosedEvent.Add(value);
            remove => m_windowClosedEvent.Remove(value);
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for modal dialog
        /// </summary>
        /// <param name="itemToBeMadeIntoADialog">Current Dialog<see cref="IUDCModalDialog"/> instance</param>
        public UDCModalDialog(IUDCModalDialog itemToBeMadeIntoADialog, Guid scopeIdentifier)
        {
            // Values are copied once here; afterwards only SubmitCommand and DialogTitle are kept
            // in sync, through the PropertyChanged handler below.
            m_itemToBeMadeIntoADialog = itemToBeMadeIntoADialog;
            DialogContent = itemToBeMadeIntoADialog.DialogContent;
            SubmitCommand = itemToBeMadeIntoADialog.SubmitCommand;
            IsImmediateCommitDialog = itemToBeMadeIntoADialog.IsImmediateCommitDialog;
            DialogTitle = itemToBeMadeIntoADialog.DialogTitle;
            m_frameworkModalEventScope = scopeIdentifier;

            // Cancel, Close and the X button all use this same command.
            CloseModalCommand = new RelayCommand(SendCloseModalEvent);

            // Must run before DataContext is set and before the named DialogBorder is used.
            InitializeComponent();

            DataContext = this;
            this.Focus();

            if (m_itemToBeMadeIntoADialog is INotifyPropertyChanged notifyPropertyChangedItem)
            {
                notifyPropertyChangedItem.PropertyChanged += ItemToBeMadeIntoADialog_PropertyChanged;
            }
        }

        private void ItemToBeMadeIntoADialog_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Utilities.MethodInfo<IUDCModalDialog>.PropertyName(x => x.SubmitCommand))
            {
                SubmitCommand = m_itemToBeMadeIntoADialog.SubmitCommand;
            }
            else if (e.PropertyName == Utilities.MethodInfo<IUDCModalDialog>.PropertyName(x => x.DialogTitle))
            {
                DialogTitle = m_itemToBeMadeIntoADialog.DialogTitle;
            }
        }

        /// <summary>
        /// Constructor for modal dialog
        /// </summary>
        /// <param name="itemToBeMadeIntoADialog">Current Dialog<see cref="IUDCModalDialog"/> instance</param>
        /// <param name="expandedDialogContent">User Control that will go into the Expanded section</param>
        public UDCModalDialog(IUDCModalDialog itemToBeMadeIntoADialog, UserControl expandedDialogContent, Guid scopeIdentifier) : this(itemToBeMadeIntoADialog, scopeIdentifier)
        {
            // Set after the chained constructor has run; it raises no change notification.
            ExpandedDialogContent = expandedDialogContent;
        }
        #endregion

        #region Logic Methods

        /// <summary>
        /// Method to change the current Border setting of the Dialog
        /// </summary>
        private void ChangeBorder()
        {
            if (m_isBorderOn is false)
            {
                DialogBorder.BorderThickness = new Thickness(0);
            }
            else
            {
                // 12 matches the BorderThickness declared in the XAML.
                DialogBorder.BorderThickness = new Thickness(12);
            }
        }
        #endregion

        #region Event Methods

        /// <summary>
        /// Raises the closed event, sends the close modal event via Eventaggregator and unsubscribes
        /// </summary>
        private void SendCloseModalEvent(object obj)
        {
            // Local listeners are told first, then the framework is asked to close the modal in
            // this dialog's scope, and finally the dialog unsubscribes from the aggregator.
            m_windowClosedEvent.Invoke(this, EventArgs.Empty);

            var fullBlockingEventArgs = new UdcFullBlockingEventArgs(m_frameworkModalEventScope)
            {
                CloseModal = true
            };

            EventAggregatorSingleton.Instance.EventAggregator.Publish(fullBlockingEventArgs);
            EventAggregatorSingleton.Instance.EventAggregator.Unsubscribe(this);
        }
        #endregion

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        private void NotifyPropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
