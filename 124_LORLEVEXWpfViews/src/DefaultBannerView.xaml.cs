/*
 * Banner view that binds to a banner page-layout view model once loaded and drops the binding when
 * unloaded. A caller may inject ViewModel beforehand; otherwise one is built from the repository
 * and modal event scope given to the constructor, and its component data is loaded on every Loaded
 * event.
 */
using LORLEVEX.Framework;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.PageLayoutViewModels;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace LORLEVEX.WpfViews
{
	/// <summary>
	/// Interaction logic for DefaultBannerView.xaml
	/// </summary>
	public partial class DefaultBannerView : UserControl
    {
        private ModelRepository m_modelRepository;
        private Guid m_frameworkModalEventScope;

        public IBannerPageLayoutViewModel ViewModel { get; set; } 

        public DefaultBannerView(ModelRepository repository, Guid frameworkModalEventScope)
		{
            InitializeComponent();
            m_modelRepository = repository;
            m_frameworkModalEventScope = frameworkModalEventScope;   
            DataContext = null;
            Loaded += new RoutedEventHandler(DefaultBannerView_Loaded);
            Unloaded += new RoutedEventHandler(This_Unloaded);
        }

        void DefaultBannerView_Loaded(object sender, RoutedEventArgs e)
        {
            // The view model is created only once and kept in the property, so an unload followed
            // by a reload reuses it and loads its data again.
            if (ViewModel == null)
            {
                ViewModel = new BannerPageLayoutViewModel(m_modelRepository, m_frameworkModalEventScope);
            }

            // The cast that follows requires ViewModel to be a BannerPageLayoutViewModel,
            // including one set by a caller.
            DataContext = ViewModel;

            ((BannerPageLayoutViewModel)ViewModel).LoadComponentViewModelData();
                          
        }

        private void This_Unloaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
        }

        public static List<Type> HasPresentationModelTypes()
        {
            // Builds a new list on each call naming the four presentation model interfaces the
            // banner works with.
            return new List<Type>()
            {
                typeof(IName), 
                typeof(IEthernetAddress),
                typeof(IControlNetAddress),
                typeof(IOperations)
            };
        }
	}
}
