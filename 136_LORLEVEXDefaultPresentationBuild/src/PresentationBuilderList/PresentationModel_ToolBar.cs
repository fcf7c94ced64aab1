/*
 * Creates the toolbar presentation item. The builder registers under the IToolBar type and wraps
 * the given tool list in a model that exposes it as UniversalTools, with HostTools starting empty.
 * The model reports no validation rules, and both source-sync methods do nothing, so it never
 * reads from or writes back to its tool list.
 */
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;

namespace LORLEVEX.DefaultPresentationBuilders.PresentationBuilderList
{
    public class PresentationBuilder_ToolBar : IRepositoryItemBuilder
    {
        #region IElementViewModelBuilder Members

        public Type GetInterfaceItemType
        {
            get
            {
                return typeof(IToolBar);
            }
        }

        public IRepositoryItem Create(Object source)
        {
            // A source that is not an IList<ITool> throws InvalidCastException. A null source
            // passes the cast and leaves UniversalTools null.
            var createedModel = new PresentationModel_ToolBar((IList<ITool>)source);
            createedModel.RetrieveFromSourceObject();
            return createedModel;
        }

        #endregion
    }

    public class PresentationModel_ToolBar : IToolBar, LORLEVEX.PresentationModels.Repository.IRepositoryItem
    {
        public IList<ITool> HostTools { get; set; }
        public bool IsToolBarEnabled { get; set; }
        public IEnumerable<IValidationRule> Rules
        {
            // Each read returns a new empty list, so adding to it has no effect on the model.
            get { return new List<IValidationRule>(); }
        }
        public IList<ITool> UniversalTools { get; }
        private WeakEvent<EventArgs> m_modelChangedEventArgs = new WeakEvent<EventArgs>();

        public PresentationModel_ToolBar(IList<ITool> tools)
        {
            this.HostTools = new List<ITool>();
            // The list is stored by reference, so later changes the caller makes to it show
            // through UniversalTools.
            this.UniversalTools = tools;
        }

        #region IRepositoryItem Members

        public void RetrieveFromSourceObject()
        {
        }

        public void UpdateToSourceObject()
        {
        }

        #endregion

        #region IDataPresentationModel Members

        public event EventHandler<EventArgs> ModelChanged
        {
            add
            {
                // Handlers are kept in m_modelChangedEventArgs rather than in a compiler-generated
                // delegate field.
                this.m_modelChangedEventArgs.Add(value);
            }
            remove
            {
                this.m_modelChangedEventArgs.Remove(value);
            }
        }

        #endregion
    }
}
