/*
 * Implements IIsa5Program with members that hold no state. Getters return fixed values, mostly
 * null, false, zero or an enum constant. Setters, event accessors and initialization methods
 * discard what they receive. Factory methods return null, while the iterator methods yield empty
 * sequences. Code working with this object must therefore null-check almost every reference it
 * reads.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Workbench.DeviceView.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.IO;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.DeviceManagement;
    using ZalveLia.Acf.Fieldbus.Monitor;
    using ZalveLia.ObviFen;
    using ZalveLia.ObviFen.Control.Iec61131;

    /// <summary>
    /// Assigning a property never changes what it reads: setting Order to 5 still reads 0, and
    /// setting Name still reads an empty string.
    /// </summary>
    internal class DummyProgram : IIsa5Program
    {
        #region ZalveLia.Acf.Control.Iec61131.IAcfProgram Members

        /// <summary>
        /// Returns null for every container kind, so callers must handle a missing part.
        /// </summary>
        public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param)
        {
            return null;
        }

        /// <summary>
        /// The Obsolete attribute's error flag makes any compiled reference a build error, and
        /// Browsable(false) hides the property from property grids.
        /// </summary>
        [Browsable(false)]
        [Obsolete("Not implemented. Please remove all usages of this property.", true)]
        public object SyncRoot
        {
            get { return null;}
        }

        #endregion

        #region IAcfPartFactory Members

        /// <summary>
        /// Refuses every type, which agrees with CreatePart(Type) below returning null.
        /// </summary>
        public bool IsAllowCreatePart(System.Type objectType)
        {
            return false;
        }

        public IAcfPart CreatePart(System.Type objectType)
        {
            return null;
        }

        #endregion

        #region IAcfPou Members

        /// <summary>
        /// The predicate is never invoked, since the method body is empty.
        /// </summary>
        public void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate)
        {
        }

        #endregion

        #region ZalveLia.Acf.IAcfPart Members

        /// <summary>
        /// No validator is provided; Validator reads null.
        /// </summary>
        public IAcfValidator Validator
        {
            get { return null;}
        }

        /// <summary>
        /// Empty add and remove bodies store no handler, so subscribers are never called and
        /// unsubscribing has no effect; the same holds for PropertyChanged and ListChanged.
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging
        {
            add { }
            remove { }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Owner and handlers are ignored, so Parent still reads null after this call and no
        /// handler is ever wired.
        /// </summary>
        public void PostInitialize(IAcfElement owner, PropertyChangingEventHandler onPropertyChanging, PropertyChangedEventHandler onPropertyChanged, ListChangedEventHandler onListChanged)
        {
        }

        public event ListChangedEventHandler ListChanged
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Comment reads null whatever is assigned.
        /// </summary>
        public string Comment
        {
            get { return null;}
            set { }
        }

        #endregion

        #region IAcfViewpointProvider Members

        /// <summary>
        /// Returns null for every viewpoint Guid, consistent with HasViewpoint always answering
        /// false.
        /// </summary>
        public object GetViewpoint(Guid viewpoint)
        {
            return null;
        }

        public bool HasViewpoint(Guid viewpoint)
        {
            return false;
        }

        #endregion

        #region IAcfNamedPartContainer Members

        /// <summary>
        /// Yields an empty sequence rather than null, so a foreach over it is fine, unlike the
        /// collection properties below, which return null.
        /// </summary>
        public IEnumerable<T> GetThreadElements<T>() where T : IAcfElement
        {
            yield break;
        }

        #endregion

        #region IAcfCollectionProvider Members

        /// <summary>
        /// Both collection enumerations are empty sequences, not null.
        /// </summary>
        public IEnumerable<IAcfCollection> GetCollections()
        {
            yield break;
        }

        public IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement
        {
            yield break;
        }

        #endregion

        #region IAcfScope Members

        /// <summary>
        /// No symbol table is created; callers get null.
        /// </summary>
        public IAcfSymbolicElementTable CreateSymbolicElementTable()
        {
            return null;
        }

        #endregion

        #region ZalveLia.Acf.IAcfElement Members

        /// <summary>
        /// Reports Valid even though no content exists to validate.
        /// </summary>
        public AcfElementStatus Status
        {
            get { return AcfElementStatus.Valid;}
        }

        #endregion

        #region IAcfSymbolicElement Members

        /// <summary>
        /// Id, Document, Root, Parent and ParentSymbolicElement all read null, so the object
        /// belongs to no document tree.
        /// </summary>
        public IAcfId Id
        {
            get { return null;}
        }

        #endregion

        #region IAcfSymbolicElement Members

        public IAcfDocument Document
        {
            get { return null;}
        }

        #endregion

        #region IAcfSymbolicElement Members

        public IAcfElement Root
        {
            get { return null;}
        }

        #endregion

        #region IAcfSymbolicElement Members

        public IAcfElement Parent
        {
            get
            {
                return null;
            }
            // The setter discards the assigned parent.
            set { }
        }

        #endregion

        #region IAcfSymbolicElement Members

        public string Description
        {
            get { return null;}
        }

        #endregion

        #region IAcfSymbolicElement Members

        public IAcfSymbolicElement ParentSymbolicElement
        {
            get { return null; }
        }

        #endregion

        #region IAcfSymbolicElement Members

        /// <summary>
        /// Creates nothing and returns null.
        /// </summary>
        public IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            return null;
        }

        #endregion

        #region IAcfSymbolicElement Members

        /// <summary>
        /// Returns null for every binding kind, so there is no file system location.
        /// </summary>
        public FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind)
        {
            return null;
        }

        #endregion

        #region IAcfNamedPart Members

        /// <summary>
        /// Name reads an empty string but FullName reads null, so code treating the two alike must
        /// handle both forms.
        /// </summary>
        public string Name
        {
            get { return string.Empty;}
            set { }
        }

        public string FullName
        {
            get { return null;}
        }

        #endregion

        #region IAcfDocumentedPart Members

        /// <summary>
        /// Returns null for every service type.
        /// </summary>
        public object GetService(Type serviceType)
        {
            return null;
        }

        /// <summary>
        /// Documentation reads null whatever is assigned, and IsRtfAccepted is false.
        /// </summary>
        public string Documentation
        {
            get
            {
                return null;
            }
            set { }
        }

        public bool IsRtfAccepted
        {
            get { return false;}
        }

        #endregion

        #region IAcfFactory Members

        /// <summary>
        /// Both variable and access path factories return null.
        /// </summary>
        public IAcfVariable CreateVariable()
        {
            return null;
        }

        public IAcfAccessPath CreateAccessPath()
        {
            return null;
        }

        #endregion

        #region IAcfScope Members

        /// <summary>
        /// Variables is null rather than an empty collection.
        /// </summary>
        public IAcfCollection<IAcfVariable> Variables
        {
            get { return null;}
        }

        #endregion

        /// <summary>
        /// Category reports Function while Kind reports Undefined; these two fixed values are
        /// independent of each other.
        /// </summary>
        public AcfPouCategory Category
        {
            get { return AcfPouCategory.Function;}
        }

        public AcfPouKind Kind
        {
            get { return AcfPouKind.Undefined;}
        }

        /// <summary>
        /// All language container factories return null, and LangageContainers reads null.
        /// </summary>
        public IAcfLanguageContainer CreateLanguageContainer()
        {
            return null;
        }

        public IAcfTextLanguageContainer CreateTextLanguageContainer()
        {
            return null;
        }

        public IAcfCollection<IAcfLanguageContainer> LangageContainers
        {
            get { return null;}
        }

        /// <summary>
        /// All three POU factories return null, and Pous reads null.
        /// </summary>
        public IAcfProgram CreateProgram()
        {
            return null;
        }

        public IAcfFunction CreateFunction()
        {
            return null;
        }

        public IAcfFunctionBlock CreateFunctionBlock()
        {
            return null;
        }

        public IAcfCollection<IAcfPou> Pous
        {
            get { return null; }
        }

        #region IAcfHelpLinkedPart Members

        /// <summary>
        /// No help link: the link is null and its format is None.
        /// </summary>
        public string HelpLink
        {
            get { return null;}
        }

        public AcfHelpLinkFormat HelpLinkFormat
        {
            get { return AcfHelpLinkFormat.None;}
        }

        #endregion

        #region IAcfNotifyDocumentChange Members

        /// <summary>
        /// Both document events discard their handlers, so saving never notifies subscribers
        /// through this object.
        /// </summary>
        public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving
        {
            add { }
            remove { }
        }

        public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved
        {
            add { }
            remove { }
        }

        #endregion

        #region IAcfOnlineInfo Members

        /// <summary>
        /// Always reads StandardOnline, and the setter discards the assigned value.
        /// </summary>
        public AcfOnlineBehavior OnlineBehavior
        {
            get
            {
                return AcfOnlineBehavior.StandardOnline;
            }
            set { }
        }

        #endregion

        #region IIsa5OrderedElement Members

        /// <summary>
        /// Order reads 0 whatever is assigned.
        /// </summary>
        public int Order
        {
            get
            {
                return 0;
            }
            set { }
        }

        #endregion

        #region IIsa5Program Members

        /// <summary>
        /// CustomFBD reads 0 and GroupName reads null.
        /// </summary>
        public int CustomFBD
        {
            get { return 0; }
            set { }
        }

        public string GroupName
        {
            get { return null; }
        }

        /// <summary>
        /// All of these flags read false and ignore assignment.
        /// </summary>
        public bool IsGeneratingMonitoringSymbols
        {
            get { return false;}
            set { }
        }

        public bool IsGenerateDebugInfo
        {
            get { return false;}
            set { }
        }

        public bool IsIec61499
        {
            get { return false;}
            set { }
        }

        /// <summary>
        /// Language always reads ST regardless of assignment.
        /// </summary>
        public Isa5Language Language
        {
            get { return Isa5Language.ST;}
            set { }
        }

        public bool IsInterrupt
        {
            get { return false;}
            set { }
        }

        /// <summary>
        /// IsEncrypted is read-only and false.
        /// </summary>
        public bool IsEncrypted
        {
            get { return false;}
        }

        /// <summary>
        /// All arguments are ignored, so Language still reads ST and Name an empty string
        /// afterwards.
        /// </summary>
        public void Initialize(IAcfPouCollectionProvider parent, Isa5Language language, int customFbd, string name)
        {
        }

        #endregion

        #region IIsa5Pou Members

        /// <summary>
        /// No owning library; Library reads null.
        /// </summary>
        public IIsa5Library Library
        {
            get { return null;}
        }

        #endregion

        #region Members added to the ACF POU and scope interfaces

        // Like the rest of this placeholder program: no language containers and no groups.
        public event EventHandler LanguageContainersInitialized { add { } remove { } }

        public event EventHandler LanguageContainersReset { add { } remove { } }

        /// <summary>
        /// ResetLanguageContainers does nothing, so this stays false and neither event above is
        /// raised.
        /// </summary>
        public bool IsLanguageContainersInitialized()
        {
            return false;
        }

        public void ResetLanguageContainers()
        {
        }

        /// <summary>
        /// Groups is null rather than empty.
        /// </summary>
        public IAcfCollection<IAcfGroup> Groups
        {
            get { return null; }
        }

        #endregion
    }
}
