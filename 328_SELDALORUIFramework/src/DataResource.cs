using System;
using System.Windows;

namespace SELDALOR.UI.Framework
{
    /// <summary>
    /// Wrappers a data object for use by WPF binding.
    /// </summary>
    public class DataResource : Freezable
	{
		#region DependencyProperties

		/// <summary>
		/// Deriving from Freezable lets an instance declared as a WPF resource take part in
		/// bindings even outside the visual tree.
		/// </summary>
		public static readonly DependencyProperty BindingTargetProperty =
			DependencyProperty.Register(
				"BindingTarget",
				typeof(object),
				typeof(DataResource),
				new UIPropertyMetadata(null)
			);

		#endregion

        /// <summary>
        /// Initializes a new <c>DataResource</c> instance.
        /// </summary>
        public DataResource()
        {
        }
    
        /// <summary>
        /// Gets or sets the data object that receives binding updates.
        /// </summary>
        public object BindingTarget
        {
            get
            {
                return GetValue(BindingTargetProperty);
            }
            set
            {
                SetValue(BindingTargetProperty, value);
            }
        }

		#region Helper Methods

		protected override Freezable CreateInstanceCore()
		{
			// Uses the runtime type, so clones of subclasses keep their type.
			return (Freezable)Activator.CreateInstance(GetType());
		}

	    /// <summary>
	    /// Sealed: subclasses cannot change how cloning copies the dependency property values.
	    /// </summary>
	    protected sealed override void CloneCore(Freezable sourceFreezable)
	    {
	        base.CloneCore(sourceFreezable);
	    }
		#endregion
    }
}
