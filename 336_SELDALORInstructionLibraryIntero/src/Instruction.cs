/*
 * Holds the display data of one instruction and turns a command run into a PerformAdd event.
 * IsEnabled, IsShowImage, DisplayName and ToolTipText raise PropertyChanged only when their value
 * changes, Image raises it on every set, and the auto-properties raise nothing. PerformAddCommand
 * is built once and raises PerformAdd only while the instruction is enabled, logging any handler
 * exception instead of passing it on. Dispose and the finalizer share one guarded path, so
 * DisposeInternal runs at most once.
 */
namespace SELDALOR.InstructionLibrary.Interop
{
	using SELDALOR.Logger;
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq.Expressions;
	using System.Reflection;
	using System.Windows.Input;
	using System.Windows.Media;
	using ZalveLia.Workbench.Wpf;

	/// <summary>
	/// A scriptable instruction.
	/// </summary>
	public class Instruction : IInstruction
	{
		/// <summary>
		/// Shared by every instance and created on first read of the Logger property.
		/// </summary>
		private static CCWLogger logger;
		private ICommand performAddCommand;

		private bool isEnabled;
		private bool isShowImage;
		private string displayName;
		private string toolTipText;
		private ImageSource image;

		private bool disposed;

		/// <summary>
		/// Gets logger for this class.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private static CCWLogger Logger
		{
			get
			{
				if (logger == null)
				{
					logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
				}

				return logger;
			}
		}

		/// <inheritdoc />
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Takes a lambda such as () =&gt; this.IsEnabled and raises the event with the member's
		/// name, "IsEnabled". A lambda whose body is not a member access raises nothing, and with
		/// no subscribers the method returns at once.
		/// </summary>
		private void NotifyPropertyChanged<T>(Expression<Func<T>> expr)
		{
			if (this.PropertyChanged == null)
			{
				return;
			}

			var memberExpression = expr.Body as MemberExpression;
			if (memberExpression != null)
			{
				this.PropertyChanged.Invoke(this, new PropertyChangedEventArgs(memberExpression.Member.Name));
			}
		}

		/// <inheritdoc />
		public override string ToString()
		{
			// Returns Name, so this is null while Name is unset.
			return this.Name;
		}

		/// <inheritdoc />
		public event EventHandler PerformAdd;

		/// <inheritdoc />
		public ICommand PerformAddCommand
		{
			get
			{
				if (this.performAddCommand == null)
				{
					// Created on the first read and cached, so every caller gets the same command.
					// A run raises PerformAdd only if IsEnabled is true and a handler is attached.
					// A handler's exception is logged with the instruction name and stack trace,
					// then swallowed.
					this.performAddCommand = new SimpleCommand(p => true, p =>
					{
						if (this.IsEnabled && this.PerformAdd != null)
						{
							try
							{
								this.PerformAdd(this, EventArgs.Empty);
							}
							catch (Exception ex)
							{
								Logger.ErrorFormat("Add instruction {0} failed: {1}", this.Name, ex.StackTrace);
							}
						}
					});
				}

				return this.performAddCommand;
			}
		}

		/// <inheritdoc />
		public bool IsEnabled
		{
			get
			{
				return this.isEnabled;
			}

			set
			{
				// Setting the current value again, such as false over false, returns here without
				// raising PropertyChanged.
				if (this.isEnabled == value)
				{
					return;
				}

				this.isEnabled = value;

				this.NotifyPropertyChanged(() => this.IsEnabled);
			}
		}

		/// <inheritdoc />
		public bool IsShowImage
		{
			get
			{
				return this.isShowImage;
			}

			set
			{
				if (this.isShowImage == value)
				{
					return;
				}

				this.isShowImage = value;

				this.NotifyPropertyChanged(() => this.IsShowImage);
			}
		}

		/// <inheritdoc />
		public string Name
		{
			get;
			set;
		}

		/// <inheritdoc />
		public string DisplayName
		{
			get
			{
				return this.displayName;
			}

			set
			{
				// Ordinal comparison, and two nulls count as equal, so assigning null over null
				// raises no event.
				if (string.Equals(this.displayName, value, StringComparison.Ordinal))
				{
					return;
				}

				this.displayName = value;

				this.NotifyPropertyChanged(() => this.DisplayName);
			}
		}

		/// <inheritdoc />
		public string CategoryName
		{
			get;
			set;
		}

		/// <inheritdoc />
		public string CategoryDisplayName
		{
			get;
			set;
		}

		/// <inheritdoc />
		public string ToolTipText
		{
			get
			{
				return this.toolTipText;
			}

			set
			{
				if (string.Equals(this.toolTipText, value, StringComparison.Ordinal))
				{
					return;
				}

				this.toolTipText = value;

				this.NotifyPropertyChanged(() => this.ToolTipText);
			}
		}

		/// <inheritdoc />
		public string[] SearchKeywords
		{
			get;
			set;
		}

		/// <inheritdoc />
		public ImageSource Image
		{
			get
			{
				return this.image;
			}

			set
			{
				// No equality check here, so reassigning the same image still raises
				// PropertyChanged.
				this.image = value;

				this.NotifyPropertyChanged(() => this.Image);
			}
		}

		/// <inheritdoc />
		public object DragData
		{
			get;
			set;
		}

		/// <inheritdoc />
		public string F1Keyword
		{
			get;
			set;
		}

		/// <inheritdoc />
		public bool IsDefaultFavorite { get; set; }

		/// <inheritdoc />
		public bool IsPined { get; set; }

		/// <inheritdoc />
		~Instruction()
		{
			// Passes false to mark that this call comes from the finalizer and not from Dispose.
			this.Dispose(false);
		}

		/// <inheritdoc />
		public void Dispose()
		{
			this.Dispose(true);
			// Dispose has already run, so the finalizer is not needed for this object.
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose method.
		/// </summary>
		/// <param name="disposing">Flag for disposing.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Makes repeat calls no-ops. The flag is set only after DisposeInternal returns, so if
			// it throws, a later call runs it again.
			if (this.disposed)
			{
				return;
			}

			this.DisposeInternal(disposing);
			this.disposed = true;
		}

		/// <summary>
		/// Dispose internal method.
		/// </summary>
		/// <param name="disposing">Flag for disposing.</param>
		protected virtual void DisposeInternal(bool disposing)
		{
			// Do nothing. Just to avoid FxCop.
		}
	}
}
