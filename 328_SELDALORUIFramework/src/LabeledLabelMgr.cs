/*
 * Displays a descriptor's value read-only in a second Label, using the value's ToString as its
 * text. ValueLabel is a typed view of the managed Control.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace SELDALOR.UI.Framework
{
	public class LabeledLabelMgr : LabeledControlMgr
	{
		public LabeledLabelMgr()
		{}

		public LabeledLabelMgr(IContainer container) : base(container)
		{}

		[Browsable(false)]
		protected override System.Windows.Forms.Control Control
		{
			get
			{
				return base.Control;
			}
			
			set
			{
				base.Control = value;
			}
		}

		[Category("Managed Controls")]
		[Description("The value Label being managed.")]
		public Label ValueLabel
		{
			get
			{
				return Control as Label;
			}

			set
			{
				Control = value;
			}
		}

		private IdentifiedValue value;

		[Browsable(false)]
		[DefaultValue(null)]
		public override IdentifiedValue Value
		{
			get
			{
				return value;
			}
			
			set
			{
				this.value = value;

				// A null value is stored but leaves the label's previous text in place.
				if (this.value != null && ValueLabel != null)
				{
					ValueLabel.Text = value.ToString();
				}
			}
		}
	}
}
