/*
 * Base for symbolic elements that own variables and groups. Each set is held in a collection
 * created lazily on first access, handed to PostInitializeChild, and disposed with the scope.
 * Variables come from the abstract CreateInitialVariables, while groups default to an empty
 * AcfCollection. GetCollectionsCore calls the getters rather than checking IsVariablesInitialized,
 * so enumerating it creates both collections.
 */
using System;
using System.Collections.Generic;

using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control {
  public abstract class AcfVariableScope : AcfSymbolicElement, IAcfVariableCollectionProvider, IAcfGroupCollectionProvider, IAcfScope
  {
    /// <summary>
    /// Null until first fetched; IsVariablesInitialized and IsGroupsInitialized test these fields
    /// without creating anything.
    /// </summary>
    private IAcfCollection<IAcfVariable> _variables;
    private IAcfCollection<IAcfGroup> _groups;

    protected AcfVariableScope(Guid editFeature) : base (editFeature)
    {
   }
    protected override void Dispose(bool disposing) {
      if (disposing) {
        IDisposable disposable = _variables as IDisposable;
        if (disposable != null) {
          disposable.Dispose();
        }
        disposable = _groups as IDisposable;
        if (disposable != null) {
          disposable.Dispose();
        }
      }
      // The fields are cleared whether or not disposing is true, so a later access builds new
      // collections.
      _variables = null;
      _groups = null;
      base.Dispose(disposing);
    }
    protected override IEnumerable<IAcfCollection> GetCollectionsCore() {
      yield return GetVariablesCore();
      yield return GetGroupsCore();
    }

    private IAcfCollection<IAcfVariable> InitializeVariables() {
      _variables = CreateInitialVariables();
      PostInitializeChild(_variables);
      return _variables;
    }
    public bool IsVariablesInitialized() {
      return _variables != null;
    }
    /// <summary>
    /// Virtual, so an override can bypass the lazy field; Variables and GetCollectionsCore both go
    /// through it.
    /// </summary>
    virtual protected IAcfCollection<IAcfVariable> GetVariablesCore() {
      return _variables != null ?
        _variables : InitializeVariables();
    }
    /// <summary>
    /// Creates the initial variables of the variable scope.
    /// </summary>
    /// <returns>
    /// The initial variables.
    /// </returns>
    abstract protected IAcfCollection<IAcfVariable> CreateInitialVariables();

    private IAcfCollection<IAcfGroup> InitializeGroups() {
      _groups = CreateInitialGroups();
      PostInitializeChild(_groups);
      return _groups;
    }
    public bool IsGroupsInitialized() {
      return _groups != null;
    }
    virtual protected IAcfCollection<IAcfGroup> GetGroupsCore() {
      return _groups != null ?
        _groups : InitializeGroups();
    }
    virtual protected IAcfCollection<IAcfGroup> CreateInitialGroups() {
      return new AcfCollection<IAcfGroup>();
    }
    #region IAcfScope Members

    public IAcfCollection<IAcfVariable> Variables {
      get {
        lock (SyncRoot) {
          return GetVariablesCore();
        }
      }
    }
    /// <summary>
    /// Uses the CreatePart overload taking a Type; the result is cast, so a part of another type
    /// would throw InvalidCastException.
    /// </summary>
    public IAcfVariable CreateVariable() {
      return (IAcfVariable) CreatePart(typeof(IAcfVariable)); ;
    }
    public IAcfAccessPath CreateAccessPath() {
      return (IAcfAccessPath) CreatePart(typeof(IAcfAccessPath));
    }

    public IAcfCollection<IAcfGroup> Groups {
      get {
        lock (SyncRoot) {
          return GetGroupsCore();
        }
      }
    }

    #endregion
  }
}
