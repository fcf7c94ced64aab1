/*
 * Adds a typed Value to the bindable tool strip button. It exposes the button's Checked state and
 * CheckedChanged event through IRadioItem<T> by forwarding both to the ToolStripButton base.
 * Non-generic subclasses fix the value type to double and int.
 */
using System;
using System.ComponentModel;

namespace SELDALOR.UI.Framework
{
	public class BindableToolStripButton<T> : BindableToolStripButton, IRadioItem<T> where T : IEquatable<T>
	{
		private T currValue;

		[Category("Data")]
		[Description("The value associated with this item.")]
		public T Value
		{
			get { return currValue; }
			set { currValue = value; }
		}

		public BindableToolStripButton() { }

		bool IRadioItem<T>.Checked
		{
			get { return base.Checked; }
			set { base.Checked = value; }
		}

		event EventHandler IRadioItem<T>.CheckedChanged
		{
			add { base.CheckedChanged += value; }
			remove { base.CheckedChanged -= value; }
		}
	}

	public class BindableToolStripButtonDouble : BindableToolStripButton<double>
	{
		public BindableToolStripButtonDouble() { }
	}

	public class BindableToolStripButtonInt : BindableToolStripButton<int>
	{
		public BindableToolStripButtonInt() { }
	}
}
