/*
 * Base for user controls that configure function block parameters. A derived control gets its
 * parent FunctionBlockCtrl at construction and its view model through InjectDependencies, which
 * also makes that view model the DataContext. Two helper overloads make an ItemsSource binding
 * read its source again.
 */
using System.Windows.Controls;
using TORLELIX.SLE.ViewModel;

namespace TORLELIX.SLE.View
{
    /// <summary>
    /// Base class of UserControls that config FB params.
    /// </summary>
    public class ParamsConfigUIBase : UserControl
    {
        #region Constructors

        /// <summary>
        /// Leaves ParentCtrl null until a derived class sets it.
        /// </summary>
        public ParamsConfigUIBase() : this(null) { }

        /// <summary>
        /// Convert constructor.
        /// </summary>
        /// <param name="parent">Parent control.</param>
        public ParamsConfigUIBase(FunctionBlockCtrl parent)
        {
            ParentCtrl = parent;
        }

        #endregion

        #region Properties

        #region Protected

        /// <summary>
        /// Gets the FunctionBlockCtrl which contains this UI.
        /// </summary>
        public FunctionBlockCtrl ParentCtrl
        {
            get;
            // Only this class and its subclasses can replace the parent.
            protected set;
        }

        #endregion

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Injects dependency ViewModels.
        /// </summary>
        /// <param name="vm">Targetlane ViewModel.</param>
        public virtual void InjectDependencies(FBParamsConfigVMBase vm)
        {
            // Keeps the view model for subclasses and sets it as DataContext, so bindings inside
            // the control resolve against it. A null vm clears the local DataContext.
            vm_ = vm;
            DataContext = vm_;
        }

        #endregion

        #region Protected

        protected void UpdateBindingTarget(ComboBox comboBoxCtrl)
        {
            // UpdateTarget reads ItemsSource again from the bound source, so a list that changed
            // without notification reaches the control. If ItemsSource has no binding, nothing
            // happens.
            var itemsSourceBindingExpr = comboBoxCtrl.GetBindingExpression(ItemsControl.ItemsSourceProperty);
            if (itemsSourceBindingExpr != null)
            {
                itemsSourceBindingExpr.UpdateTarget();
            }
        }

        protected void UpdateBindingTarget(NullableSelectorCtrl comboBoxCtrl)
        {
            // Same refresh as above, but it uses NullableSelectorCtrl's own ItemsSourceProperty
            // instead of the one on ItemsControl.
            var itemsSourceBindingExpr = comboBoxCtrl.GetBindingExpression(NullableSelectorCtrl.ItemsSourceProperty);
            if (itemsSourceBindingExpr != null)
            {
                itemsSourceBindingExpr.UpdateTarget();
            }
        }

        #endregion

        #endregion

        #region Attributes

        #region Protected

        /// <summary>
        /// Assigned here only by InjectDependencies, and null until that method is called.
        /// </summary>
        protected FBParamsConfigVMBase vm_;

        #endregion

        #endregion
    }
}
