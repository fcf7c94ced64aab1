/*
 * Base class for POUs that adds a lazily built collection of language containers to the variables
 * and groups of its scope, plus documentation and part-creation hooks for subclasses. Reading
 * LangageContainers under the SyncRoot lock builds the collection on first use.
 * InitializeLanguageContainersCore may supply it; otherwise CreateLanguageContainersCore makes it
 * and PostInitializeChild receives it. LanguageContainersInitialized is then raised.
 * ResetLanguageContainers unsubscribes, disposes and drops the collection so the next read builds
 * it again, and Dispose calls it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  public abstract class AcfPou : AcfVariableScope, IAcfPou, IAcfCorePort
  {
    /// <summary>
    /// Null means not built yet; every read goes through GetLanguageContainers to keep that lazy
    /// rule.
    /// </summary>
    private IAcfCollection<IAcfLanguageContainer> _languageContainers;

    public event EventHandler LanguageContainersInitialized;
    public event EventHandler LanguageContainersReset;
    public abstract AcfPouCategory Category { get; }
    public abstract AcfPouKind Kind { get; }
    #region private methods
    /// <summary>
    /// Creates the language containers of the POU.
    /// </summary>
    /// <returns>
    /// The initial language containers.
    /// </returns>
    virtual protected IAcfCollection<IAcfLanguageContainer> CreateLanguageContainersCore() {
      return new AcfCollection<IAcfLanguageContainer>();
    }

    /// <summary>
    /// Returning null, the default, selects the CreateLanguageContainersCore path; a collection
    /// returned here is used as is and does not go to PostInitializeChild.
    /// </summary>
    virtual protected IAcfCollection<IAcfLanguageContainer> InitializeLanguageContainersCore() {
      return null;
    }

    private IAcfCollection<IAcfLanguageContainer> InitializeLanguageContainers() {
      _languageContainers = InitializeLanguageContainersCore();
      if (_languageContainers == null) {
        _languageContainers = CreateLanguageContainersCore();
        PostInitializeChild(_languageContainers);
      }
      // Raised on both paths after the field is set, so a handler reading LangageContainers gets
      // the new collection rather than starting another build.
      NotifyLanguageContainersInitialized();
      return _languageContainers;
    }

    public bool IsLanguageContainersInitialized() {
      return _languageContainers != null;
    }

    private IAcfCollection<IAcfLanguageContainer> GetLanguageContainers() {
      return (_languageContainers == null) ?
        InitializeLanguageContainers() : _languageContainers;
    }

    /// <summary>
    /// When no collection exists the null checks skip both steps, but LanguageContainersReset is
    /// still raised.
    /// </summary>
    public void ResetLanguageContainers() {
      if (_languageContainers != null) {
        UnsubscribeFromComponent(_languageContainers);
      }
      if (_languageContainers is IDisposable) {
        (_languageContainers as IDisposable).Dispose();
      }
      _languageContainers = null;
      NotifyLanguageContainersReset();
    }
    private void NotifyLanguageContainersInitialized() {
      if (LanguageContainersInitialized != null) {
        LanguageContainersInitialized(this, new EventArgs());
      }
    }
    private void NotifyLanguageContainersReset() {
      if (LanguageContainersReset != null) {
        LanguageContainersReset(this, new EventArgs());
      }
    }
    #endregion
    protected AcfPou() : base(AcfControlFeatures.EditPou)
    {
    }
    /// <summary>
    /// The reset runs before the handlers are cleared, so subscribers still receive
    /// LanguageContainersReset during disposal; clearing them afterwards releases the references.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        ResetLanguageContainers();
        LanguageContainersInitialized = null;
        LanguageContainersReset = null;
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// The IsLanguageContainersInitialized check keeps this listing from building the language
    /// containers: before the first read it yields only the base collections, afterwards the
    /// language container collection is appended last.
    /// </summary>
    protected override IEnumerable<IAcfCollection> GetCollectionsCore() {
      return base.GetCollectionsCore().Concat(
        IsLanguageContainersInitialized() ?
        GetLocalCollections() : Enumerable.Empty<IAcfCollection>());
    }

    private IEnumerable<IAcfCollection> GetLocalCollections() {
      yield return GetLanguageContainers();
    }

    #region IAcfLanguageProvider Members
    public IAcfCollection<IAcfLanguageContainer> LangageContainers {
      get { 
        lock (SyncRoot) {
          return GetLanguageContainers();
        }
      }
    }
    /// <summary>
    /// Goes through the CreatePart overload that takes a Type, not the AcfLanguageContainerKind
    /// overload declared below.
    /// </summary>
    public IAcfLanguageContainer CreateLanguageContainer() {
      return (IAcfLanguageContainer) CreatePart(typeof(IAcfLanguageContainer));
    }
    public IAcfTextLanguageContainer CreateTextLanguageContainer() {
      return (IAcfTextLanguageContainer) CreatePart(typeof(IAcfTextLanguageContainer));
    }
    #endregion
    #region documentation
    /// <summary>
    /// Gets the documentation of a documented part.
    /// </summary>
    /// <value>
    /// The documentation.
    /// </value>
    public String Documentation {
      get {
        lock (SyncRoot) {
          return GetDocumentationCore();
        }
      }
      set {
        lock (SyncRoot) {
          SetDocumentationCore(value);
        }
      }
    }
    public Boolean IsRtfAccepted {
      get {
        lock (SyncRoot) {
          return GetIsRtfAcceptedCore();
        }
      }
    }
    /// <summary>
    /// Defaults: no documentation, the setter discards the value, and RTF is reported as accepted;
    /// subclasses override these to store documentation.
    /// </summary>
    virtual protected String GetDocumentationCore() {
      return String.Empty;
    }
    virtual protected void SetDocumentationCore(String documentation) {
      }
    virtual protected Boolean GetIsRtfAcceptedCore() {
      return true;
    }
    #endregion
    #region IAcfPartFactory Members

    public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param) {
      lock (SyncRoot) {
        return CreatePartCore(param);
      }
    }

    /// <summary>
    /// The default creates nothing and returns null for every kind.
    /// </summary>
    virtual protected IAcfLanguageContainer CreatePartCore(AcfLanguageContainerKind param) {
      return null;
    }

    /// <summary>
    /// Serializes a POU.
    /// </summary>
    /// <param name="options">
    /// The options used for the serialization process.
    /// </param>
    public virtual void Serialize(IAcfCorePortArguments options) {
    }

    /// <summary>
    /// Both file name properties throw NotImplementedException unless a subclass overrides them.
    /// </summary>
    public virtual string FileDefaultName {
      get { throw new NotImplementedException(); }
    }

    public virtual string FileDefaultExtension {
      get { throw new NotImplementedException(); }
    }

    /// <summary>
    /// Deserializes a POU.
    /// </summary>
    /// <param name="options">
    /// The options used for the deserialization process.
    /// </param>
    public virtual void Deserialize(IAcfCorePortArguments options) {
    }
    #endregion
  }
}
