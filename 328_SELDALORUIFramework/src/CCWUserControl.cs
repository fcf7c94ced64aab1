/*
 * A WinForms base control that links itself to presenter objects and turns their events into calls
 * to virtual hooks that derived controls override. On load, the presenters from GetPresenters are
 * registered through AddPresenter. UpdatePresenterInfo and InitializeControlText then run, and
 * only after that is IsLoaded set, so later Add, Remove and Replace calls refresh the display at
 * once. Value changes go through a per-property sequence check before HandleValueChanged, which
 * drops any change older than one already handled. When the handle is destroyed, every presenter
 * is unhooked and Presenters becomes null, and from then on the event handlers and presenter
 * methods do nothing. Entering the control with the mouse sets the help keyword from
 * GetHelpItemName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SELDALOR.Logger;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// Provides properties, events, automatic validation and other features
    /// of a common user control for Connected Components Workbench.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDispatch)]
    [System.ComponentModel.Designer(typeof(System.Windows.Forms.Design.ControlDesigner)), System.ComponentModel.DesignerCategory("UserControl"), System.ComponentModel.Designer("System.Windows.Forms.Design.UserControlDocumentDesigner, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(System.ComponentModel.Design.IRootDesigner)), System.ComponentModel.DefaultEvent("Load")]
    public partial class CCWUserControl : UserControl
    {
        #region Private Members

        /// <summary>
        /// Shared by all instances and created on first use by the Logger getter.
        /// </summary>
        private static CCWLogger logger;

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private static CCWLogger Logger
        {
            get
            {
                // GetCurrentMethod inside this getter always yields CCWUserControl as the
                // declaring type, so derived controls log under this base type too.
                if (logger == null)
                    logger = CCWLogger.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);
                return logger;
            }
        }

        #endregion

        #region Constructors

        public CCWUserControl()
        {
            // Stays false until OnLoad ends, so presenters added during loading don't each trigger
            // UpdatePresenterInfo; OnLoad makes a single call after all are registered.
            this.IsLoaded = false;
            this.InitializeComponent();

            // When DesignMode is true here, Presenters stays null and every presenter method below
            // returns early.
            if (!this.DesignMode)
            {
                this.Presenters = new List<PresenterBase>();
            }
        }

        #endregion

        #region External Properties

        /// <summary>
        /// Gets the presenter objects.
        /// </summary>
        public ICollection<PresenterBase> Presenters
        {
            // The private setter means the list is only assigned in the constructor and set to
            // null in OnHandleDestroyed.
            get;
            private set;
        }

        #endregion

        #region Internal Properties

        /// <summary>
        /// Gates the immediate UpdatePresenterInfo calls in AddPresenter, RemovePresenter and
        /// ReplacePresenter.
        /// </summary>
        private bool IsLoaded
        {
            get;
            set;
        }

        #endregion

        #region External Methods

        /// <summary>
        /// Raises the System.Windows.Forms.Control.Load event.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!this.DesignMode)
            {
                // Each presenter is added with all three events subscribed; IsLoaded is still
                // false, so no update runs per presenter.
                foreach (PresenterBase presenter in this.GetPresenters())
                {
                    this.AddPresenter(presenter);
                }

                this.UpdatePresenterInfo();
            }

            // Runs in design mode too, unlike the presenter setup above.
            this.InitializeControlText();

            this.IsLoaded = true;
        }

        /// <summary>
        /// Raises the System.Windows.Forms.Control.HandleDestroyed
        ///    event when the control's handle is destroyed.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The empty fallback makes a second teardown, after Presenters is already null, loop
            // over nothing.
            foreach (PresenterBase presenter in Presenters ?? Enumerable.Empty<PresenterBase>())
            {
                presenter.RemoveConsumer(this);
                // Removal with a freshly built delegate works because delegates compare equal by
                // target and method.
                presenter.ValueChanged -= new EventHandler<ValueChangedEventArgs>(Presenter_ValueChanged);
                presenter.DataRefreshing -= new EventHandler(Presenter_DataRefreshing);
                presenter.DataRefreshed -= new EventHandler(Presenter_DataRefreshed);
            }
            if (Presenters != null)
                Presenters.Clear();
            // The handlers below and AddPresenter, RemovePresenter, ReplacePresenter and
            // GetPresenter all check for null, so events arriving after teardown are ignored.
            Presenters = null;

            base.OnHandleDestroyed(e);
        }

        private void Presenter_ValueChanged(object sender, ValueChangedEventArgs e)
        {
            if (this.Presenters == null)
                return;

            // Presenter events may be raised off the UI thread; BeginInvoke queues the work
            // without blocking the raiser, so HandleSequentialValueChanged and
            // lastValueChangeSeqNum are only reached on the UI thread.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action<PresenterBase, ValueChangedEventArgs>(this.HandleSequentialValueChanged), sender as PresenterBase, e);
            }
            else
            {
                this.HandleSequentialValueChanged(sender as PresenterBase, e);
            }
        }

        private void Presenter_DataRefreshing(object sender, EventArgs e)
        {
            if (this.Presenters == null)
                return;

            if (this.InvokeRequired)
            {
                // ResetPresenterInfo runs when a refresh starts and UpdatePresenterInfo when it
                // ends, so derived controls can clear stale display before new data arrives.
                this.BeginInvoke(new Action(this.ResetPresenterInfo));
            }
            else
            {
                this.ResetPresenterInfo();
            }
        }

        private void Presenter_DataRefreshed(object sender, EventArgs e)
        {
            if (this.Presenters == null)
                return;

            if (this.InvokeRequired)
            {
                this.BeginInvoke(new Action(this.UpdatePresenterInfo));
            }
            else
            {
                this.UpdatePresenterInfo();
            }
        }

        private void CCWUserControl_MouseEnter(object sender, EventArgs e)
        {
            // The topic is looked up by GetHelpItemName, which is the control's Name unless
            // overridden; this handler is wired to MouseEnter in InitializeComponent.
            string helpTopic = TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext.HelpTopicProvider.Instance.GetTopic(this.GetHelpItemName());
            TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext.CCWHelpContextProvider.Instance.SetKeyword(helpTopic);
        }

        /// <summary>
        /// Gets the help context name for the control instance.
        /// </summary>
        protected virtual string GetHelpItemName()
        {
            return this.Name;
        }

        /// <summary>
        /// Initializes any display text upon creation of the control.
        /// </summary>
        protected virtual void InitializeControlText()
        {
        }

        /// <summary>
        /// Gets the list of presenters associated with the control.
        /// </summary>
        protected virtual IEnumerable<PresenterBase> GetPresenters()
        {
            // Derived controls override this to supply the presenters that OnLoad registers; the
            // default registers none.
            return new List<PresenterBase>();
        }

        /// <summary>
        /// Adds a presenter to the control.
        /// </summary>
        public void AddPresenter(PresenterBase presenter)
        {
            // Subscribes to ValueChanged as well as DataRefreshing and DataRefreshed.
            this.AddPresenter(presenter, true, true);
        }

        /// <summary>
        /// Adds a presenter to the control.
        /// </summary>
        public void AddPresenter(PresenterBase presenter, bool listenForValueChanged, bool listenForDataRefreshed)
        {
            // A null presenter is ignored, and so is every call after teardown. There is no
            // duplicate check: adding the same presenter twice stores it twice and subscribes its
            // handlers twice.
            if (presenter != null && this.Presenters != null)
            {
                this.Presenters.Add(presenter);
                if (listenForValueChanged)
                    presenter.ValueChanged += new EventHandler<ValueChangedEventArgs>(this.Presenter_ValueChanged);
                // The refreshing and refreshed events are subscribed together so the reset and
                // update hooks stay paired.
                if (listenForDataRefreshed)
                {
                    presenter.DataRefreshing += new EventHandler(this.Presenter_DataRefreshing);
                    presenter.DataRefreshed += new EventHandler(this.Presenter_DataRefreshed);
                }
                // Undone by RemoveConsumer in RemovePresenter, ReplacePresenter and
                // OnHandleDestroyed.
                presenter.AddConsumer(this);
                if (this.IsLoaded)
                    this.UpdatePresenterInfo();
            }
        }

        /// <summary>
        /// Removes a presenter from the control.
        /// </summary>
        public void RemovePresenter(PresenterBase presenter)
        {
            if (presenter != null && this.Presenters != null)
            {
                this.Presenters.Remove(presenter);
                presenter.RemoveConsumer(this);
                presenter.ValueChanged -= new EventHandler<ValueChangedEventArgs>(this.Presenter_ValueChanged);
                presenter.DataRefreshing -= new EventHandler(this.Presenter_DataRefreshing);
                presenter.DataRefreshed -= new EventHandler(this.Presenter_DataRefreshed);
                if (this.IsLoaded)
                    this.UpdatePresenterInfo();
            }
        }

        /// <summary>
        /// Replaces a presenter in the control.
        /// </summary>
        public void ReplacePresenter(PresenterBase oldPresenter, PresenterBase newPresenter)
        {
            if (this.Presenters == null)
                return;

            bool presenterChanged = false;
            
            // Passing the same reference, including null for both, changes nothing and skips the
            // update.
            if (!object.ReferenceEquals(oldPresenter, newPresenter))
            {
                if (oldPresenter != null)
                {
                    this.Presenters.Remove(oldPresenter);
                    oldPresenter.RemoveConsumer(this);
                    oldPresenter.ValueChanged -= new EventHandler<ValueChangedEventArgs>(this.Presenter_ValueChanged);
                    oldPresenter.DataRefreshing -= new EventHandler(this.Presenter_DataRefreshing);
                    oldPresenter.DataRefreshed -= new EventHandler(this.Presenter_DataRefreshed);
                    presenterChanged = true;
                }
                // Unlike the AddPresenter overload, the new presenter is always subscribed to all
                // three events.
                if (newPresenter != null)
                {
                    this.Presenters.Add(newPresenter);
                    newPresenter.ValueChanged += new EventHandler<ValueChangedEventArgs>(this.Presenter_ValueChanged);
                    newPresenter.DataRefreshing += new EventHandler(this.Presenter_DataRefreshing);
                    newPresenter.DataRefreshed += new EventHandler(this.Presenter_DataRefreshed);
                    newPresenter.AddConsumer(this);
                    presenterChanged = true;
                }
            }

            // Both the removal and the addition lead to a single update.
            if (this.IsLoaded && presenterChanged)
                this.UpdatePresenterInfo();
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Resets any display info based on associated presenters.
        /// </summary>
        protected virtual void ResetPresenterInfo()
        {
        }

        /// <summary>
        /// Updates any display info based on associated presenters.
        /// </summary>
        protected virtual void UpdatePresenterInfo()
        {
        }

        /// <summary>
        /// Returns the first instance of a presenter contained in the <see cref="Presenters" />.
        /// </summary>
        /// <typeparam name="T">The type of presenter to return.</typeparam>
        /// <returns>The first presenter of the specified type instance contained in the <see cref="Presenters" /></returns>
        protected T GetPresenter<T>() where T : PresenterBase
        {
            if (this.Presenters == null)
                return null;
            // OfType matches by runtime type, so a subclass of T also qualifies; the first match
            // in collection order is returned.
            return this.Presenters.OfType<T>().FirstOrDefault();
        }

        private void HandleSequentialValueChanged(PresenterBase presenter, ValueChangedEventArgs e)
        {
            // A change is accepted only if its sequence number is strictly greater than the last
            // one recorded for the same property. For example, after 5 is recorded, a later 3 or 5
            // is discarded and 7 is accepted; other properties are counted separately.
            if( lastValueChangeSeqNum.ContainsKey( e.NewValue.PropDesc ) &&  e.SequenceNumber <= lastValueChangeSeqNum[ e.NewValue.PropDesc ] )
            {
                Logger.DebugFormat( "Discarding out-of-sequence value change for [{0}].", e.NewValue.PropDesc );
                return;
            }

            // The number is recorded before HandleValueChanged runs, so it counts even if the
            // override throws.
            this.lastValueChangeSeqNum[ e.NewValue.PropDesc ] = e.SequenceNumber;
            this.HandleValueChanged( presenter, e );
        }

        /// <summary>
        /// Handles changing of the value observed by the presenter.
        /// </summary>
        protected virtual void HandleValueChanged(PresenterBase presenter, ValueChangedEventArgs e)
        {
        }

        #endregion

        /// <summary>
        /// Keyed by the changed property's descriptor and shared by all presenters of this control,
        /// so two presenters reporting the same descriptor share one counter.
        /// </summary>
        private Dictionary< PropDescriptor, ulong > lastValueChangeSeqNum = new Dictionary< PropDescriptor, ulong >();
    }
}
