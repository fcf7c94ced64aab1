// Stand-in for System.Windows.Interactivity (the Blend SDK behaviours assembly): event triggers
// that run actions, set through the Interaction.Triggers attached collection.
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Input;

namespace System.Windows.Interactivity
{
    /// <summary>
    /// Something done when a trigger fires.
    /// </summary>
    public abstract class TriggerAction : DependencyObject
    {
        protected DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject associatedObject) => AssociatedObject = associatedObject;

        internal void Detach() => AssociatedObject = null;

        internal void CallInvoke(object parameter) => Invoke(parameter);

        protected abstract void Invoke(object parameter);
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>
    /// Runs Command with CommandParameter, when the command can run.
    /// </summary>
    public sealed class InvokeCommandAction : TriggerAction<DependencyObject>
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register(nameof(Command), typeof(ICommand), typeof(InvokeCommandAction));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register(nameof(CommandParameter), typeof(object), typeof(InvokeCommandAction));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void Invoke(object parameter)
        {
            ICommand command = Command;
            if (command != null && command.CanExecute(CommandParameter)) command.Execute(CommandParameter);
        }
    }

    /// <summary>
    /// A trigger holds actions and runs them in order when it fires.
    /// </summary>
    [Markup.ContentProperty("Actions")]
    public abstract class TriggerBase : DependencyObject
    {
        protected TriggerBase()
        {
            Actions = new ObservableCollection<TriggerAction>();
        }

        public ObservableCollection<TriggerAction> Actions { get; }

        protected DependencyObject AssociatedObject { get; private set; }

        internal void Attach(DependencyObject associatedObject)
        {
            AssociatedObject = associatedObject;
            foreach (var action in Actions) action.Attach(associatedObject);
            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();
            foreach (var action in Actions) action.Detach();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions) action.CallInvoke(parameter);
        }
    }

    /// <summary>
    /// Fires when the associated object raises the event named EventName.
    /// </summary>
    public class EventTrigger : TriggerBase
    {
        private EventInfo m_event;
        private Delegate m_handler;

        public string EventName { get; set; }

        protected override void OnAttached()
        {
            if (AssociatedObject == null || string.IsNullOrEmpty(EventName)) return;
            m_event = AssociatedObject.GetType().GetEvent(EventName);
            if (m_event == null) throw new ArgumentException("The object has no event " + EventName + ".");
            var method = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);
            m_handler = Delegate.CreateDelegate(m_event.EventHandlerType, this, method);
            m_event.AddEventHandler(AssociatedObject, m_handler);
        }

        protected override void OnDetaching()
        {
            if (m_event != null && AssociatedObject != null) m_event.RemoveEventHandler(AssociatedObject, m_handler);
            m_event = null;
        }

        private void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }
    }

    /// <summary>
    /// The triggers of one object: adding one attaches it, removing one detaches it.
    /// </summary>
    public sealed class TriggerCollection : ObservableCollection<TriggerBase>
    {
        private readonly DependencyObject m_owner;

        internal TriggerCollection(DependencyObject owner)
        {
            m_owner = owner;
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null) foreach (TriggerBase trigger in e.OldItems) trigger.Detach();
            if (e.NewItems != null) foreach (TriggerBase trigger in e.NewItems) trigger.Attach(m_owner);
            base.OnCollectionChanged(e);
        }

        protected override void ClearItems()
        {
            foreach (TriggerBase trigger in this) trigger.Detach();
            base.ClearItems();
        }
    }
}
