using System;
using System.Collections.Generic;
using System.Windows.Media;
using ZalveLia.Acf;
using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Sources
{
	///<summary>
	/// Provides a base for implementing view source for composite view.
	///</summary>
	public abstract class BaseCompositeViewSource : BaseTemplateSource, IWbCompositeViewSource
	{
		///<summary>
		/// Returns all composite views to be displayed in <paramref name = "parent"/>.
		///</summary>
		public abstract IEnumerable<IWbCompositeView> OnParentBuild(IWbCompositeView parent, IWbCompositeViewContainer factory);


		///<summary>
		/// Return the composite view name.
		///</summary>
		public abstract string GetName(IWbCompositeView compositeView);

		///<summary>
		/// Performs post-construction of a composite view before it gets created.
		///</summary>
		public virtual void Initialize(IWbCompositeView compositeView)
		{
		}

		///<summary>
		/// Performs post-construction of a parent composite view and all of its child composite views before they get created.
		///</summary>
		public virtual void InitializeParent(IWbCompositeView parentView)
		{
		}

		///<summary>
		/// Performs the needed cleaning when a composite view is about to be destroyed.
		///</summary>
		public virtual void Dispose(IWbCompositeView compositeView)
		{
		}

		///<summary>
		/// Performs the needed cleaning when a parent composite view and all of its child composite views are about to be destroyed.
		///</summary>
		public virtual void DisposeParent(IWbCompositeView parentView)
		{
		}

		///<summary>
		/// Return the composite view data context.
		///</summary>
		public virtual object GetDataContext(IWbCompositeView compositeView)
		{
			// The data context defaults to the view's element, so bindings see the model object
			// unless a subclass overrides this.
			return compositeView.Element;
		}

		///<summary>
		/// Return the composite view display text.
		///</summary>
		public virtual string GetDisplayText(IWbCompositeView compositeView)
		{
			// Display text falls back to the name, so subclasses only override this when the shown
			// text must differ from the name.
			return GetName(compositeView);
		}

		///<summary>
		/// Return the composite view category.
		///</summary>
		public virtual string GetCategory(IWbCompositeView compositeView)
		{
			return string.Empty;
		}

		///<summary>
		/// Return the composite view icon.
		///</summary>
		public virtual ImageSource GetImageSource(IWbCompositeView compositeView)
		{
			// Only an IAcfElement yields an icon; any other element, including null, returns null
			// so the view shows no image.
			if (compositeView.Element is IAcfElement)
				return GetBitmapSource(compositeView.Element as IAcfElement);
			return null;
		}

		///<summary>
		/// Called when a composite view is going to be closed.
		///</summary>
		public virtual void OnClosingCompositeViewContainer(IWbCompositeView compositeView)
		{
		}

		///<summary>
		/// Return the composite view help keyword.
		///</summary>
		///<returns>Return <c>null</c> if there is no keyword associated to the view, this is the default implementation.</returns>
		public virtual string GetHelpKeyword(IWbCompositeView compositeView)
		{
			return null;
		}

		///<summary>
		/// Return the composite view priority.
		///</summary>
		///<returns>Return <see cref="F:Int32.MaxValue" /> to set the the composite view with the highest priority. This is the default implementation.</returns>
		public virtual int GetPriority(IWbCompositeView compositeView)
		{
			// Int32.MaxValue is the default, so any subclass returning a smaller value is ranked
			// differently from views left at the default.
			return int.MaxValue;
		}

		///<summary>
		/// Return the composite view order.
		///</summary>
		///<returns>Return <see cref="F:Int32.MaxValue" /> to set the the composite view with the highest order. This is the default implementation.</returns>
		public virtual int GetOrder(IWbCompositeView compositeView)
		{
			// Int32.MaxValue is the default order, so views that do not override this all tie at
			// the same value.
			return int.MaxValue;
		}
	}
}
