/*
 * View model for picking a major and minor revision on an IRevision model, with both selections
 * read and written straight on the model. The revisions at construction are kept as a baseline,
 * and a setter marks the view model dirty when the new value differs from that baseline.
 * RetrieveFromModel and UpdateToModel call the model's source-object load and save, and
 * UpdateToModel also clears the flag. The model's RevisionChanged and ModelChanged events are
 * re-raised as RevisionChanged and ViewModelChanged, with this object as sender.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System.Diagnostics.CodeAnalysis;

namespace LORLEVEX.PresentationModels.ViewModels
{
   [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
   public class DefaultRevisionViewModel : NotifyPropertyChanged, IRevisionViewModel
   {
      private Guid m_eventScope;
      private IRevision m_model;
      private bool m_isDirty = false;
      /// <summary>
      /// Baseline captured once in the constructor; UpdateToModel does not refresh it.
      /// </summary>
      private int m_initialMajorRevision;
      private int m_initialMinorRevision;

      private WeakEvent<EventArgs> m_revisionChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> RevisionChanged
      {
         add {m_revisionChangedEventArgs.Add(value);}
         remove {m_revisionChangedEventArgs.Remove(value);}
      }

      private WeakEvent<EventArgs> m_viewModelChangedEventArgs = new WeakEvent
         <EventArgs>();

      public event EventHandler<EventArgs> ViewModelChanged
      {
         add {m_viewModelChangedEventArgs.Add(value);}
         remove {m_viewModelChangedEventArgs.Remove(value);}
      }

      public DefaultRevisionViewModel(IRevision model, Guid scopedEvent)
      {
         m_model = model;
         m_eventScope = scopedEvent;
         m_initialMajorRevision = m_model.SelectedMajor;
         m_initialMinorRevision = m_model.SelectedMinor;
         m_model.RevisionChanged += ModelRevisionChanged;
         m_model.ModelChanged += ModelChangedAction;
      }

      private void ModelChangedAction(object sender, EventArgs e)
      {
         m_viewModelChangedEventArgs.Invoke(this, EventArgs.Empty);
      }
      #region IRevisionViewModel Members

      public string RevisionDisplay
      {
         get { return m_model.RevisionDisplay; }
      }

      public int SelectedMajor
      {
         get
         {
            return m_model.SelectedMajor;
         }
         set
         {
            // The value is compared with the baseline, not with the current value, and the setter
            // never resets the flag. With a baseline of 2, setting 3 marks the view model dirty,
            // and setting 2 afterwards leaves it dirty.
            if (m_initialMajorRevision != value)
            {
               m_isDirty = true;
            }
            // The model is written even when the value is unchanged.
            m_model.SelectedMajor = value;
         }
      }

      public int SelectedMinor
      {
         get
         {
            return m_model.SelectedMinor;
         }
         set
         {
            if (m_initialMinorRevision != value)
            {
               m_isDirty = true;
            }
            m_model.SelectedMinor = value;
         }
      }

      public IReadOnlyCollection<int> MajorOptions
      {
         get {return m_model.MajorOptions;}
      }

      public IReadOnlyCollection<int> MinorOptions
      {
         get {return m_model.MinorOptions;}
      }

      public bool IsNeedsMoreOptionsExtendedShown
      {
         get { return m_model.IsNeedsMoreOptionsExtendedShown; }
      }

      public bool IsSelectedMajorEnabled
      {
         get { return m_model.IsSelectedMajorEnabled; }
      }

      public bool IsSelectedMinorEnabled
      {
         get { return m_model.IsSelectedMinorEnabled; }
      }

      #endregion

      #region IDataPresentationModel Members

      public void RetrieveFromModel()
      {
         m_model.RetrieveFromSourceObject();
      }

      /// <summary>
      /// Saves through the model first and then clears the flag, so IsDirty reads false only after
      /// the save call returns.
      /// </summary>
      public void UpdateToModel()
      {
         m_model.UpdateToSourceObject();
         this.m_isDirty = false;
      }

      public bool IsDirty()
      {
         return this.m_isDirty;
      }

      #endregion

      #region IValidationRulesSource Members

      public IEnumerable<Utilities.WPF.IValidationRule> Rules => m_model.Rules;

      #endregion

      /// <summary>
      /// Uses the repository's IEventScopes for the global event scope, falls back to Guid.Empty
      /// when the repository has none, and captures the result in the factory lambda.
      /// </summary>
      public static IComponentViewModel BuildDefaultRevisionViewModel(ModelRepository repository)
      {
         IEventScopes scopes = repository.Get<IEventScopes>();
         Guid globalEventScope = scopes == null ? Guid.Empty : scopes.UDCGlobalEventScopeIdentifier;
         return repository.CreateNewComponentViewModel(
            (IRevision model) => new DefaultRevisionViewModel(model, globalEventScope));
      }

      /// <summary>
      /// Overload for callers holding a model and scope; null gives a BlankViewModel.
      /// </summary>
      public static IComponentViewModel BuildDefaultRevisionViewModel(IRevision model, Guid scopedEvent)
      {
         if (model != null)
            return new DefaultRevisionViewModel(model, scopedEvent);
         else
            return new BlankViewModel();
      }

      /// <summary>
      /// Relays the model's revision change with this view model as sender.
      /// </summary>
      private void ModelRevisionChanged(object sender, EventArgs e)
      {
         m_revisionChangedEventArgs.Invoke(this, EventArgs.Empty);
      }
   }
}
