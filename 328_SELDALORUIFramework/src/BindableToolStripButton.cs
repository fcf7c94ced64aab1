/*
 * Extends ToolStripButton with the IBindableComponent members, so WinForms data bindings can
 * target a tool strip item, which is not a Control and lacks these members. The binding context
 * and the bindings collection are created on first access. BindingSpec is kept as a plain string
 * for other code to read.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace SELDALOR.UI.Framework
{
	[ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
	[ToolboxBitmap(typeof(ToolStripButton))]
	public class BindableToolStripButton : ToolStripButton, IBindableComponent, IDelayedBindableComponent
	{
	#region Member Variables

		private BindingContext bindingContext;
		private ControlBindingsCollection dataBindings;
		private string bindingSpec;

	#endregion

	#region Constructors

		public BindableToolStripButton() { }

		public BindableToolStripButton(string text) : base(text) { }

		public BindableToolStripButton(string text, Image image) : base(text, image) { }

		public BindableToolStripButton(string text, Image image, EventHandler clickHandler) : base(text, image, clickHandler) { }

		public BindableToolStripButton(string text, Image image, EventHandler clickHandler, string name) : base(text, image, clickHandler, name) { }

		public BindableToolStripButton(Image image) : base(image) { }

	#endregion

	#region Public Properties

		[Browsable(false)]
		public BindingContext BindingContext
		{
			get
			{
				// Until a context is assigned, the item gets its own new BindingContext. Its
				// bindings therefore keep their own currency managers instead of sharing position
				// with the form's.
				if (bindingContext == null)
				{
					bindingContext = new BindingContext();
				}
				return bindingContext;
			}
			
			set
			{
				bindingContext = value;
			}
		}

		[Category("Data")]
		[Description("The data bindings for the item.")]
		[ParenthesizePropertyName(true)]
		public ControlBindingsCollection DataBindings
		{
			get
			{
				if (dataBindings == null)
				{
					// The collection is bound to this item, so each Binding added to it targets
					// this item's properties.
					dataBindings = new ControlBindingsCollection(this);
				}
				return dataBindings;
			}
		}

		[Category("Behavior")]
		[Description("Specifies desired bindings between this object and a model object.")]
		public string BindingSpec
		{
			get
			{
				return bindingSpec;
			}
			set
			{
				bindingSpec = value;
			}
		}

	#endregion
	}
}
