using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// DataGrid column that allows modifying template but supports changing to editing.
    /// </summary>
    public class DataGridContentColumn : DataGridBoundColumn
    {
        /// <summary>
        /// Gets or sets the cell template.
        /// </summary>
        public DataTemplate CellTemplate
        {
            [DebuggerStepThrough]
            get { return (DataTemplate)GetValue(CellTemplateProperty); }
            [DebuggerStepThrough]
            set { SetValue(CellTemplateProperty, value); }
        }
        /// <summary>
        /// The cell template dependency property.
        /// </summary>
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(DataGridContentColumn), new FrameworkPropertyMetadata(null, OnCellTemplateChanged));
        /// <summary>
        /// Event handler for <see cref="CellTemplateProperty"/> that invokes the virtual method <see cref="OnCellTemplateChanged(DataTemplate, DataTemplate)"/>.
        /// </summary>
        private static void OnCellTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DataGridContentColumn)d).OnCellTemplateChanged((DataTemplate)e.OldValue, (DataTemplate)e.NewValue);
        /// <summary>
        /// Notifies the cells that the <see cref="CellTemplateProperty"/> dependency property has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCellTemplateChanged(DataTemplate oldValue, DataTemplate newValue) =>
            NotifyPropertyChanged("CellTemplate");
        /// <summary>
        /// Gets or sets the cell template selector.
        /// </summary>
        public DataTemplateSelector CellTemplateSelector
        {
            [DebuggerStepThrough]
            get { return (DataTemplateSelector)GetValue(CellTemplateSelectorProperty); }
            [DebuggerStepThrough]
            set { SetValue(CellTemplateSelectorProperty, value); }
        }
        /// <summary>
        /// The cell template selector dependency property.
        /// </summary>
        public static readonly DependencyProperty CellTemplateSelectorProperty = DependencyProperty.Register("CellTemplateSelector", typeof(DataTemplateSelector), typeof(DataGridContentColumn), new FrameworkPropertyMetadata(null, OnCellTemplateSelectorChanged));
        /// <summary>
        /// Event handler for <see cref="CellTemplateSelectorProperty"/> that invokes the virtual method <see cref="OnCellTemplateSelectorChanged(DataTemplateSelector, DataTemplateSelector)"/>.
        /// </summary>
        private static void OnCellTemplateSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DataGridContentColumn)d).OnCellTemplateSelectorChanged((DataTemplateSelector)e.OldValue, (DataTemplateSelector)e.NewValue);
        /// <summary>
        /// Notifies the cells that the <see cref="CellTemplateSelectorProperty"/> dependency property has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCellTemplateSelectorChanged(DataTemplateSelector oldValue, DataTemplateSelector newValue) =>
            NotifyPropertyChanged("CellTemplateSelector");
        /// <summary>
        /// Gets or sets the editing template.
        /// </summary>
        public DataTemplate CellEditingTemplate
        {
            [DebuggerStepThrough]
            get { return (DataTemplate)GetValue(CellEditingTemplateProperty); }
            [DebuggerStepThrough]
            set { SetValue(CellEditingTemplateProperty, value); }
        }
        /// <summary>
        /// The editing template dependency property.
        /// </summary>
        public static readonly DependencyProperty CellEditingTemplateProperty = DependencyProperty.Register("CellEditingTemplate", typeof(DataTemplate), typeof(DataGridContentColumn), new FrameworkPropertyMetadata(null, OnCellEditingTemplateChanged));
        /// <summary>
        /// Event handler for <see cref="CellEditingTemplateProperty"/> that invokes the virtual method <see cref="OnCellEditingTemplateChanged(DataTemplate, DataTemplate)"/>.
        /// </summary>
        private static void OnCellEditingTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DataGridContentColumn)d).OnCellEditingTemplateChanged((DataTemplate)e.OldValue, (DataTemplate)e.NewValue);
        /// <summary>
        /// Notifies the cells that the <see cref="CellEditingTemplateProperty"/> dependency property has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCellEditingTemplateChanged(DataTemplate oldValue, DataTemplate newValue) =>
            NotifyPropertyChanged("CellEditingTemplate");
        /// <summary>
        /// Gets or sets the editing template selector.
        /// </summary>
        public DataTemplateSelector CellEditingTemplateSelector
        {
            [DebuggerStepThrough]
            get { return (DataTemplateSelector)GetValue(CellEditingTemplateSelectorProperty); }
            [DebuggerStepThrough]
            set { SetValue(CellEditingTemplateSelectorProperty, value); }
        }
        /// <summary>
        /// The editing template selector dependency property.
        /// </summary>
        public static readonly DependencyProperty CellEditingTemplateSelectorProperty = DependencyProperty.Register("CellEditingTemplateSelector", typeof(DataTemplateSelector), typeof(DataGridContentColumn), new FrameworkPropertyMetadata(null, OnCellEditingTemplateSelectorChanged));
        /// <summary>
        /// Event handler for <see cref="CellEditingTemplateSelectorProperty"/> that invokes the virtual method <see cref="OnCellEditingTemplateSelectorChanged(DataTemplateSelector, DataTemplateSelector)"/>.
        /// </summary>
        private static void OnCellEditingTemplateSelectorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((DataGridContentColumn)d).OnCellEditingTemplateSelectorChanged((DataTemplateSelector)e.OldValue, (DataTemplateSelector)e.NewValue);
        /// <summary>
        /// Notifies the cells that the <see cref="CellEditingTemplateSelectorProperty"/> dependency property has changed.
        /// </summary>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        protected virtual void OnCellEditingTemplateSelectorChanged(DataTemplateSelector oldValue, DataTemplateSelector newValue) =>
            NotifyPropertyChanged("CellEditingTemplateSelector");

        /// <summary>
        /// Gets or sets the editing binding.
        /// </summary>
        /// <remarks>
        /// This binding is where the generated content should bind to during editing.
        /// </remarks>
        public BindingBase EditingBinding
        {
            [DebuggerStepThrough]
            get { return m_editingBinding; }
            set
            {
                // Reference comparison only, so assigning an equal but different binding instance
                // still counts as a change.
                if (m_editingBinding != value)
                {
                    BindingBase old = m_editingBinding;
                    m_editingBinding = value;
                    // The change is reported through OnBindingChanged, not
                    // OnEditingBindingChanged, so overrides of OnEditingBindingChanged are not
                    // reached from this setter.
                    OnBindingChanged(old, value);
                }
            }
        }
        private BindingBase m_editingBinding;
        /// <summary>
        /// Notifies the cells that the <see cref="EditingBinding"/> property has changed.
        /// </summary>
        /// <param name="oldEditingBinding">The old editing binding.</param>
        /// <param name="newEditingBinding">The new editing binding.</param>
        protected virtual void OnEditingBindingChanged(BindingBase oldEditingBinding, BindingBase newEditingBinding) =>
            NotifyPropertyChanged("EditingBinding");

        /// <summary>
        /// Generates the editing element.
        /// </summary>
        /// <param name="cell">The DataGridCell.</param>
        /// <param name="dataItem">The dataItem.</param>
        /// <returns>Returns the editing element.</returns>
        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) =>
            GenerateElement(cell, dataItem, true);
        /// <summary>
        /// Generates the cell element.
        /// </summary>
        /// <param name="cell">The DataGridCell.</param>
        /// <param name="dataItem">The dataItem.</param>
        /// <returns>Returns the cell element.</returns>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem) =>
            GenerateElement(cell, dataItem, false);

        /// <summary>
        /// Generates the cell element.
        /// </summary>
        /// <param name="cell">The DataGridCell.</param>
        /// <param name="dataItem">The dataItem.</param>
        /// <param name="isEditing">Flag if the cell is in editing mode.</param>
        /// <returns>Returns the cell element.</returns>
        private FrameworkElement GenerateElement(DataGridCell cell, object dataItem, bool isEditing)
        {
            // One presenter serves both display and edit modes; only the template, selector and
            // binding picked for the mode differ.
            ContentPresenter presenter = new ContentPresenter()
            {
                ContentTemplate = GetCellTemplate(isEditing),
                ContentTemplateSelector = GetCellTemplateSelector(isEditing)
            };
            // Content is bound instead of assigned so the template sees the bound value and
            // follows its updates.
            presenter.ApplyBinding(ContentPresenter.ContentProperty, GetCellBinding(isEditing));

            return presenter;
        }
        /// <summary>
        /// Gets the matching cell template.
        /// </summary>
        /// <param name="isEditing">Flag if the cell is in editing mode.</param>
        /// <returns>Returns the cell template.</returns>
        private DataTemplate GetCellTemplate(bool isEditing)
        {
            DataTemplate template = null;
            // Outside edit mode the editing template is never consulted, so the display template
            // is always the one used there.
            if (isEditing)
            {
                template = CellEditingTemplate;
            }
            // When the editing template is unset, editing falls back to the display template, so a
            // column with only CellTemplate still has editing content.
            if(template.IsNull())
            {
                template = CellTemplate;
            }
            return template;
        }
        /// <summary>
        /// Gets the matching cell template selector.
        /// </summary>
        /// <param name="isEditing">Flag if the cell is in editing mode.</param>
        /// <returns>Returns the cell template selector.</returns>
        private DataTemplateSelector GetCellTemplateSelector(bool isEditing)
        {
            DataTemplateSelector selector = null;
            // Same fallback rule as the template: the editing selector is used only while editing
            // and only when it is set.
            if (isEditing)
            {
                selector = CellEditingTemplateSelector;
            }
            if (selector.IsNull())
            {
                selector = CellTemplateSelector;
            }
            return selector;
        }
        /// <summary>
        /// Gets the matching cell binding.
        /// </summary>
        /// <param name="isEditing">Flag if the cell is in editing mode.</param>
        /// <returns>Returns the cell binding.</returns>
        private BindingBase GetCellBinding(bool isEditing)
        {
            BindingBase binding = null;
            if (isEditing)
            {
                binding = EditingBinding;
            }
            // With no EditingBinding, the edit presenter binds to the same Binding as the display
            // cell.
            if (binding.IsNull())
            {
                binding = Binding;
            }
            return binding;
        }

        /// <summary>
        /// Returns the <see cref="DataGridBoundColumn.IsReadOnly"/> value.
        /// </summary>
        /// <param name="baseValue">The current coerced value.</param>
        /// <returns>
        /// True if the column should no longer be accessible for editing on the cells that it belongs to.
        /// False if the column should be editable on the cells that it belongs to.
        /// </returns>
        protected override bool OnCoerceIsReadOnly(bool baseValue) =>
            baseValue || EditingBinding.IsOneWay();

        /// <summary>
        /// Prepares the cell for editing and returns an editing Element.
        /// </summary>
        /// <param name="editingElement">The cell element to begin edit.</param>
        /// <param name="editingEventArgs">The event that is causing the cell to enter edit mode.</param>
        /// <returns>The cell editing element.</returns>
        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            // The base result is replaced below when the element is a ContentPresenter, so the
            // presenter's bound content becomes the unedited value handed back on cancel.
            object content = base.PrepareCellForEdit(editingElement, editingEventArgs);
            if (editingElement.IsNotNull())
            {
                // Focus moves to the first focusable element inside the template so keyboard input
                // reaches the editor right after entering edit mode.
                editingElement.MoveFocus(new TraversalRequest(FocusNavigationDirection.First));
            }

            ContentPresenter presenter = editingElement as ContentPresenter;
            if (presenter.IsNotNull())
            {
                content = presenter.Content;
                System.ComponentModel.IEditableObject editObj = content as System.ComponentModel.IEditableObject;
                if (editObj.IsNotNull())
                {
                    // BeginEdit runs only for content implementing IEditableObject; other content
                    // is edited without a snapshot, and cancel has nothing to restore.
                    editObj.BeginEdit();
                }
            }

            return content;
        }
        /// <summary>
        /// Handles the cancel.
        /// </summary>
        /// <param name="editingElement">The edit element.</param>
        /// <param name="uneditedValue">The unedited value.</param>
        protected override void CancelCellEdit(FrameworkElement editingElement, object uneditedValue)
        {
            // The base cancel runs first, then the content is asked to roll back its own changes
            // through CancelEdit.
            base.CancelCellEdit(editingElement, uneditedValue);

            ContentPresenter presenter = editingElement as ContentPresenter;
            if (presenter.IsNotNull())
            {
                System.ComponentModel.IEditableObject editObj = presenter.Content as System.ComponentModel.IEditableObject;
                if (editObj.IsNotNull())
                {
                    editObj.CancelEdit();
                }
            }
        }
        /// <summary>
        /// Handles the commit.
        /// </summary>
        /// <param name="editingElement">The edit element.</param>
        /// <returns>True if the edit was committed, otherwise false.</returns>
        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            // If the base commit fails, the content is left mid-edit; EndEdit is not called.
            if (!base.CommitCellEdit(editingElement))
            {
                return false;
            }

            ContentPresenter presenter = editingElement as ContentPresenter;
            if (presenter.IsNotNull())
            {
                System.ComponentModel.IDataErrorInfo dataError = presenter.Content as System.ComponentModel.IDataErrorInfo;
                // A non-empty object-level Error blocks the commit and keeps the cell in edit
                // mode; an empty or null Error lets it proceed.
                if (dataError.IsNotNull() && !string.IsNullOrEmpty(dataError.Error))
                {
                    return false;
                }

                System.ComponentModel.IEditableObject editObj = presenter.Content as System.ComponentModel.IEditableObject;
                if (editObj.IsNotNull())
                {
                    // EndEdit runs only after the base commit succeeded and no error was reported,
                    // so a rejected commit never finalizes the object's edit.
                    editObj.EndEdit();
                }
            }

            return true;
        }
    }
}
