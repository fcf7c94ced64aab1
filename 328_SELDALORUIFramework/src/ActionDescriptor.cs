/*
 * Represents a named command that belongs to a presenter and connects it to WinForms controls and
 * tool strip items. Constructing a descriptor adds it to the presenter's SupportedActions. BindTo
 * attaches one shared click handler to a component and records a cached per-component delegate
 * that sets Enabled. Changing IsAvailable replays the new state through every recorded delegate,
 * so all bound components enable or disable together. Execution runs under a per-instance lock,
 * first through the optional Action delegate and then through the presenter's ExecuteAction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALOR.UI.Framework
{
	/// <summary>
	/// Describes an action.
	/// </summary>
	public class ActionDescriptor
	{
	#region Member Variables

		/// <summary>
		/// Sentinel returned by ExecuteIfAvailable when the action is unavailable, so callers can
		/// tell that case apart from an action that returned null.
		/// </summary>
		public static readonly object NotAvailable = new object();
		private List<Action<bool>> SetEnabledDelegates = new List<Action<bool>>();
		private EventHandler ExecuteDelegate;

		private object internalSyncRoot = new object();

		private bool isAvailable;

	#endregion

	#region Constructors

		public ActionDescriptor(PresenterBase presenter, string name, bool isAvailable)
		{
			this.Presenter = presenter;
			this.Name = name;
			this.isAvailable = isAvailable;

			// One handler instance is shared by all bound components, so it can be detached and
			// reattached by reference. It checks availability first, so a click on an unavailable
			// action does nothing instead of throwing from Execute.
			ExecuteDelegate = delegate(object sender, EventArgs e)
			{
				if (IsAvailable)
				{
					Execute();
				}
			};

			this.Presenter.SupportedActions.Add(this);
		}

		public ActionDescriptor(PresenterBase presenter, string name)
			: this(presenter, name, true)
		{
		}

	#endregion

	#region Public Properties

		public PresenterBase Presenter { get; private set; }

		public string Name { get; private set; }

		public Func<object> Action { get; set; }

		public bool IsAvailable
		{
			get
			{
				return isAvailable;
			}
			
			set
			{
				if (value != isAvailable)
				{
					isAvailable = value;

					SetEnabledDelegates.ForEach(del => del(isAvailable));
				}
			}
		}

	#endregion
		
	#region Public Methods

		public object Execute()
		{
			lock (internalSyncRoot)
			{
				if (!IsAvailable)
				{
					throw new ApplicationException(string.Format("Action '{0}' is not currently available", Name));
				}
				return ExecuteActionInternal();
			}
		}

		public object ExecuteIfAvailable()
		{
			lock (internalSyncRoot)
			{
				return (IsAvailable ? ExecuteActionInternal() : NotAvailable);
			}
		}

		private object ExecuteActionInternal()
		{
			object results;
			// When Action is set, its result is returned and the presenter's ExecuteAction still
			// runs afterwards, with its result dropped. Without Action, the presenter's result is
			// returned.
			if (Action != null)
			{
				results = Action();
				Presenter.ExecuteAction(this);
			}
			else
			{
				results = Presenter.ExecuteAction(this);
			}

			return results;
		}

		public void BindTo(Control control)
		{
			if (control == null)
			{
				return;
			}

			if (control.InvokeRequired)
			{
				control.BeginInvoke(new Action(
					delegate
						{
							// Removing before adding keeps a single subscription when BindTo is
							// called again for the same control. Removing a handler that is not
							// attached does nothing.
							control.Click -= ExecuteDelegate;
							control.Click += ExecuteDelegate;
						}));
			}
			else
			{
				control.Click -= ExecuteDelegate;
				control.Click += ExecuteDelegate;
			}

			Action<bool> del = control.FetchSetEnabledDelegate();
			if (!SetEnabledDelegates.Contains(del))
			{
				SetEnabledDelegates.Add(del);
			}

			// Applies the current state at once, so a newly bound component matches IsAvailable
			// without waiting for the next change.
			del(IsAvailable);
		}

		public void BindTo(ToolStripItem item)
		{
			if (item == null || item.Owner == null)
			{
				return;
			}

			if (item.Owner.InvokeRequired)
			{
				item.Owner.BeginInvoke(new Action(
					delegate
						{
							item.Click -= ExecuteDelegate;
							item.Click += ExecuteDelegate;
						}));
			}
			else
			{
				item.Click -= ExecuteDelegate;
				item.Click += ExecuteDelegate;
			}

			Action<bool> del = item.FetchSetEnabledDelegate();
			if (!SetEnabledDelegates.Contains(del))
			{
				SetEnabledDelegates.Add(del);
			}

			del(IsAvailable);
		}

		public override string ToString()
		{
			return "Action: " + Name;
		}

	#endregion
	}

	internal static class ActionDescriptorExtensions
	{
		/// <summary>
		/// Static cache keyed by component; an entry is removed when its component is disposed.
		/// </summary>
		private static Dictionary<Component, Action<bool>> SetEnabledDelegates = new Dictionary<Component, Action<bool>>();

		internal static Action<bool> FetchSetEnabledDelegate(this Component component)
		{
			Action<bool> del = null;
			// Caching one delegate per component keeps the same instance across BindTo calls, so
			// the Contains check in ActionDescriptor can find duplicates. The Disposed handler
			// drops the entry. A component that is neither a Control nor a ToolStripItem with an
			// owner gets null.
			if (SetEnabledDelegates.ContainsKey(component))
			{
				del = SetEnabledDelegates[component];
			}
			else
			{
				if (component is Control)
				{
					Control control = component as Control;
					del = delegate(bool isEnabled)
										{
											if (control.InvokeRequired)
											{
												control.BeginInvoke(new Action(() => control.Enabled = isEnabled));
											}
											else
											{
												control.Enabled = isEnabled;
											}
										};
					SetEnabledDelegates.Add(component, del);
					component.Disposed += delegate { SetEnabledDelegates.Remove(component); };
				}
				else if (component is ToolStripItem)
				{
					ToolStripItem item = component as ToolStripItem;
					if (item.Owner != null)
					{
						del = delegate(bool isEnabled)
											{
												if (item.Owner.InvokeRequired)
												{
													item.Owner.BeginInvoke(new Action(() => item.Enabled = isEnabled));
												}
												else
												{
													item.Enabled = isEnabled;
												}
											};
						SetEnabledDelegates.Add(component, del);
						component.Disposed += delegate { SetEnabledDelegates.Remove(component); };
					}
				}
			}

			return del;
		}
	}
}
