using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Control {
  /****************************************************************/
  /// <summary>
  /// A POU body is a special part that contains execution language
  /// parts.
  /// It ensures that all of the bodies of one POU use the same symbol
  /// table.
  /// </summary>
  public abstract class AcfPouBody : AcfServiceProviderElement, IAcfPouBody {
    private IAcfCollection<IAcfLanguageContainer> _languageContainers;

    #region private methods
    abstract protected IAcfCollection<IAcfLanguageContainer> CreateLanguageContainersCore();

    public bool IsLanguageContainersInitialized() {
      return _languageContainers != null;
    }
    /// <summary>
    /// Assigns the field before PostInitializeChild, so reentrant access reuses this collection.
    /// </summary>
    private IAcfCollection<IAcfLanguageContainer> InitializeLangageContainers() {
      _languageContainers = CreateLanguageContainersCore();
      PostInitializeChild(_languageContainers);
      return _languageContainers;
    }
    virtual protected IAcfCollection<IAcfLanguageContainer> GetLangageContainersCore() {
      return _languageContainers != null ?
        _languageContainers : InitializeLangageContainers();
    }
    /// <summary>
    /// Yields the containers only once created, so listing collections never creates them.
    /// </summary>
    private IEnumerable<IAcfCollection> GetInstanceCollections() {
      if (_languageContainers != null) {
        yield return _languageContainers;
      }
    }
    #endregion
    #region constructor-destructor methods
    protected AcfPouBody() {}
    /// <summary>
    /// The field is not cleared here, so later access returns the disposed collection.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && _languageContainers is IDisposable) {
        (_languageContainers as IDisposable).Dispose();
      }
      base.Dispose(disposing);
    }
    /// <summary>
    /// Returns the explicit collections
    /// </summary>
    /// <returns>
    /// An IEnummerable of IAcfCollection
    /// </returns>
    protected override IEnumerable<IAcfCollection> GetCollectionsCore() {
      // Union drops duplicates, so a collection also reported by the base appears only once.
      return base.GetCollectionsCore().Union(
        GetInstanceCollections());
    }
    #endregion
    #region IAcfLanguageProvider Members

    public IAcfCollection<IAcfLanguageContainer> LangageContainers {
      get { 
        lock (SyncRoot) {
          return GetLangageContainersCore();
        }
      }
    }
    #endregion
    #region IAcfLanguageContainerFactory Members
    /// <summary>
    /// Creates a language container instance.
    /// </summary>
    /// <returns>
    /// The newly created language container.
    /// </returns>
    public IAcfLanguageContainer CreateLanguageContainer() {
      return (IAcfLanguageContainer) CreatePart(typeof(IAcfLanguageContainer));
    }
    /// <returns>
    ///  The newly created text language container.
    /// </returns>
    public IAcfTextLanguageContainer CreateTextLanguageContainer() {
      return (IAcfTextLanguageContainer) CreatePart(typeof(IAcfTextLanguageContainer));
    }
    #endregion
    #region{{{IAcfPartFactory Members
    public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param) {
      lock (SyncRoot) {
        return CreatePartCore(param);
      }
    }

    /// <summary>
    /// Default returns null for every kind; subclasses decide which kinds they support.
    /// </summary>
    virtual protected IAcfLanguageContainer CreatePartCore(AcfLanguageContainerKind param) {
      return null;
    }
    #endregion
  }
}
