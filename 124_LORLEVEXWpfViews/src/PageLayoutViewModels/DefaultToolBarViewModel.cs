/*
 * Turns a toolbar model into view content by merging the model's universal and host tools into one
 * list and wrapping each tool in a WPF view that matches its kind. No property is cached: every
 * read rebuilds the list, and every read of UserControlCollection creates new view controls. The
 * static builder returns null when the repository holds no toolbar model. Rules is always an empty
 * list, and the ViewModelChanged accessors do nothing with the handlers they are given.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.ViewModels;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DefaultToolBarViewModel : NotifyPropertyChanged, IToolBarViewModel
    {
        private IToolBar m_model;

        #region IToolBar Properties

        /// <summary>
        /// A new list is built on each read, with universal tools first and host tools after them.
        /// </summary>
        public ICollection<ITool> CombinedToolsCollection => MakeCombinedCollection();

        public IEnumerable<IValidationRule> Rules => new List<IValidationRule>();

        public ObservableCollection<System.Windows.Controls.UserControl> UserControlCollection => MakeUserControlCollection();

        /// <summary>
        /// The empty add and remove accessors mean a handler given here is never stored or raised.
        /// </summary>
        public event EventHandler<EventArgs> ViewModelChanged
        {
            add { }
            remove { }
        }

        #endregion IToolBar Properties

        #region Constructors

        public DefaultToolBarViewModel(IToolBar model)
        {
            m_model = model;
        }

        #endregion Constructors


        public static IToolBarViewModel BuildToolBarViewModel(ModelRepository repository)
        {
            IToolBar toolBarModel = repository.Get<IToolBar>();
            // When no toolbar model is registered, callers receive null rather than an empty view
            // model.
            if (toolBarModel.IsNull())
            {
                return null;
            }

            return new DefaultToolBarViewModel(toolBarModel);
        }

        #region Methods (2)
        // Private Methods (2) 

        private ICollection<ITool> MakeCombinedCollection()
        {
            ICollection<ITool> singleColl = m_model.UniversalTools;
            ICollection<ITool> multiColl = m_model.HostTools;

            var combined = new List<ITool>();

            // The order of these two calls fixes the order of the views, so every universal tool
            // appears before every host tool.
            combined.AddRange(singleColl);
            combined.AddRange(multiColl);

            return combined;
        }

        private ObservableCollection<UserControl> MakeUserControlCollection()
        {
            var UICollections = new ObservableCollection<System.Windows.Controls.UserControl>();

            // Reading CombinedToolsCollection rebuilds the merged list here, so each call works
            // from the model's current tool collections.
            foreach (ITool t in this.CombinedToolsCollection)
            {
                // The two type checks are independent. A tool that implements both interfaces gets
                // two views, one of each kind, and a tool that implements neither gets no view.
                if (t is ISingleTool)
                {
                    UICollections.Add(new SingleToolView((ISingleTool)t));
                }
                if (t is IMultiTool)
                {
                    UICollections.Add(new MultiToolView((IMultiTool)t));
                }
            }

            return UICollections;
        }
        #endregion Methods

    }
}
