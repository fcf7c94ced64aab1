/*
 * A breadcrumb item container whose IsSelected dependency property, once the item is loaded, is
 * bound two-way to the IsSelected property of its DataContext. A left click makes the item's
 * Presenter the selected presenter of the BreadCrumbData that owns it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Input;

namespace ZalveLia.Workbench.Wpf.Controls
{
    public class BreadCrumbItem : ContentControl
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.Register("IsSelected", typeof(bool), typeof(BreadCrumbItem), new PropertyMetadata(false));

        static BreadCrumbItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BreadCrumbItem), new FrameworkPropertyMetadata(typeof(BreadCrumbItem)));
        }

        public BreadCrumbItem()
        {
            Loaded += BreadCrumbItem_Loaded;
        }

        private void BreadCrumbItem_Loaded(object sender, RoutedEventArgs e)
        {
            // The binding path is relative to the DataContext, so it links to the presenter's own
            // IsSelected.
            Binding b = new Binding("IsSelected");
            b.Mode = System.Windows.Data.BindingMode.TwoWay;
            SetBinding(IsSelectedProperty, b);
        }

        public bool IsSelected
        {
            get { return (bool)GetValue(IsSelectedProperty); }
            set { SetValue(IsSelectedProperty, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // DataContext must be a Presenter with its Manager set; BreadCrumbData's Presenters
            // setter assigns Manager for every presenter in the shown list.
            var p = (Presenter)DataContext;
            p.Manager.SelectedPresenter = p;

            base.OnMouseLeftButtonDown(e);    
        }
    }
}
