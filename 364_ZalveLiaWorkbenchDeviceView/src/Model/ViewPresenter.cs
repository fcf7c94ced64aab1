namespace ZalveLia.Workbench.DeviceView.Model
{
    using System.Collections.Generic;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Workbench.Aam.Core.Authoring;
    using ZalveLia.Workbench.Wpf;
    using ZalveLia.Workbench.Wpf.Controls;

    /// <summary>
    /// A presenter for the view.
    /// </summary>
    public class ViewPresenter : Presenter
    {
        private readonly IWbCompositeView _view;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewPresenter" /> class.
        /// </summary>
        /// <param name="parent">The parent presenter.</param>
        /// <param name="view">The view.</param>
        public ViewPresenter(Presenter parent, IWbCompositeView view)
            : base(parent)
        {
            this._view = view;
            // The folder name is read once here; later renames show through
            // RaiseDisplayTextChanged, not through FolderName.
            this.FolderName = view.Name;
        }
        
        /// <summary>
        /// Gets the view.
        /// </summary>
        public IWbCompositeView View
        {
            get
            {
                return this._view;
            }
        }

        /// <inheritdoc />
        protected override List<Presenter> CalculateChildren()
        {
            // Child view presenters are added after the base children, keeping the base ordering
            // first.
            var baseChildren = base.CalculateChildren();
            foreach (IWbCompositeView compositeView in this.View.Children)
            {
                baseChildren.Add(new ViewPresenter(this, compositeView));
            }

            return baseChildren;
        }

        /// <summary>
        /// Registers the property changed.
        /// </summary>
        public void RegisterPropertyChanged()
        {
            // Only elements that implement IAcfNamedPart raise name changes; other elements are
            // silently skipped.
            var namedPart = this.View.Element as IAcfNamedPart;
            if (namedPart != null)
            {
                namedPart.PropertyChanged += this.acfNamedPart_PropertyChanged;
            }
        }

        /// <summary>
        /// Unregisters the property changed.
        /// </summary>
        public void UnregisterPropertyChanged()
        {
            var namedPart = this.View.Element as IAcfNamedPart;
            if (namedPart != null)
            {
                namedPart.PropertyChanged -= this.acfNamedPart_PropertyChanged;
            }
        }

        private void acfNamedPart_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a rename refreshes the display text; the cast assumes the view is a
            // CompositeView.
            if (e.PropertyName == "Name")
            {
                var compositeView = (CompositeView)this.View;
                compositeView.RaiseDisplayTextChanged();
            }
        }
        
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            return this.FolderName;            
        }
    }
}
