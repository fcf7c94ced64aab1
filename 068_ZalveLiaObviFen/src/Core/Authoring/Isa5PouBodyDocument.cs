using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Diagnostics;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Acf.ProjectType.Nodes;
using ZalveLia.Acf.VsxBase.Hierarchy;
using ZalveLia.Acf.VsxBase.Extensions;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Grammars.StfFrameParser;
using ZalveLia.ObviFen.Legacy;
using ZalveLia.ObviFen.Utilities;
using ZalveLia.Workbench.Mlge.Aam.Core.Rights;

namespace ZalveLia.ObviFen.Core.Authoring {
  /// <summary>
  /// Represents a body document of a POU.
  /// </summary>
  /// <remarks>Create instances of this class with <see cref="AcfServices.CreateInstance{T}()"/>.</remarks>
  public class Isa5PouBodyDocument : AcfServiceProviderElement, IAcfPouBody, IAcfDocument {
    #region private fields

    /// <summary>
    /// Indicates if the PouBody changed.
    /// </summary>
    /// <remarks>Read/Write access must be synchronized.</remarks>
    protected bool _isPouBodyContentChanged;

    /// <summary>
    /// Holds the document content that will be used to populate the body.
    /// </summary>
    /// <remarks>Read/Write access must be synchronized.</remarks>
    protected string _documentContent;

    /// <summary>
    /// Contains the PouBody definition.
    /// </summary>
    /// <remarks>Write access must be synchronized.</remarks>
    private Isa5PouBody _body;

    private string _moniker;

    #endregion private fields

    #region private properties

    /// <summary>
    /// Gets the parent Pou of the body.
    /// </summary>
    private Isa5Pou Pou {
      get {
        return (Isa5Pou)this.Parent;
      }
    }

    #endregion private properties

    /// <summary>
    /// Initializes a new instance of the <see cref="Isa5PouBodyDocument"/> class.
    /// </summary>
    public Isa5PouBodyDocument() {
      // The debug mode handler is attached in every mode. Outside design mode the constructor
      // returns before the two change handlers are attached; OnDebugModeChanged attaches them when
      // the debugger returns to design mode.
      DebuggerListener.Instance.OnDebugModeChanged += this.OnDebugModeChanged;
      if (!((ISite)AcfShell.Shell).DesignMode) {
        return;
      }

      // The two change handlers are attached here and then detached and reattached by
      // OnDebugModeChanged, so the document is only marked dirty by edits made while the debugger
      // is in design mode.
      PropertyChanged += OnPropertyChanged;
      ListChanged += OnListChanged;
    }

    #region private methods

    /// <summary>
    /// Checks if the file exists and has content.
    /// </summary>
    /// <param name="path">The path of the file to validate.</param>
    protected static Boolean IsFileExist(String path) {
      Boolean fileExists = false;

      if (File.Exists(path)) {
        try {
          using (FileStream fs = File.OpenRead(path)) {
            fileExists = fs.Length > 0;
          }
        }
        catch (ArgumentException ex) {
          Isa5Logger.Logger.Warn(ex);
        }
        catch (NotSupportedException ex) {
          Isa5Logger.Logger.Warn(ex);
        }
        catch (IOException ex) {
          Isa5Logger.Logger.Warn(ex);
        }
        catch (UnauthorizedAccessException ex) {
          Isa5Logger.Logger.Warn(ex);
        }
      }

      return fileExists;
    }

    /// <summary>
    /// Returns true if the body document or its content has changed and is different from the corresponding
    /// file contentat, false otherwise.
    /// </summary>
    /// <returns>True if the body document or its content has changed, false otherwise.</returns>
    private Boolean GetIsDirty() {
      // A missing file, or a file of zero length, always counts as dirty, whatever the flag says,
      // so a new unit keeps asking to be saved until a non-empty file exists.
      if (!IsFileExist(this.Moniker)) {
        return true;
      }

      // Dirty isn't about comparing documents against document template content

      if (OnlineBehavior.IsElementEditable(this)) {
        if (IsPouBodyInitialized()) {
          return _isPouBodyContentChanged;
        }

        if (IsDocumentContentInitialized()) {
          return true;
        }
      }

      return false;
    }

    /// <summary>
    /// Reads the file content, based on the current CurrentUiCulture in order to decode special characters.
    /// </summary>
    /// <param name="file">The file to read.</param>
    protected String ReadStfFile(FileInfo file) {
      // The encoding is chosen from the user interface culture, not from the file. A file written
      // under one language setting and read under another may decode wrongly. Cultures that are
      // not listed read as UTF-8.
      CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
      Encoding encoding = Encoding.UTF8;

      if (culture.TwoLetterISOLanguageName.Equals("ZH", StringComparison.InvariantCultureIgnoreCase)) {
        encoding = Encoding.GetEncoding("GB18030");
      }
      else if (culture.TwoLetterISOLanguageName.Equals("JA", StringComparison.InvariantCultureIgnoreCase)) {
        encoding = Encoding.GetEncoding(932);
      }
      else if (culture.TwoLetterISOLanguageName.Equals("RU", StringComparison.InvariantCultureIgnoreCase)) {
        encoding = Encoding.GetEncoding(1251);
      }
      else if (culture.TwoLetterISOLanguageName.Equals("KO", StringComparison.InvariantCultureIgnoreCase)) {
        encoding = Encoding.GetEncoding(949);
      }

      // Encrypted units bypass the culture encoding entirely; decryption yields the text directly.
      if (Pou.IsEncrypted) {
        return Pou.DecryptFile(file.FullName);
      }
      else {
        return File.ReadAllText(file.FullName, encoding);
      }
    }

    /// <summary>
    /// Unlike ReadStfFile this always uses UTF-8 and decrypts with the unit password directly, so
    /// the result does not depend on the user culture.
    /// </summary>
    protected String ReadStfFileInternal(FileInfo file) {
      if (!Pou.IsEncrypted) {
        return File.ReadAllText(file.FullName, Encoding.UTF8);
      }

      String str = String.Empty;
      Isa5PasswordEncryption.DecryptFile(file.FullName, Pou.Password, ref str);
      return str;
    }

    /// <summary>
    /// Resolves pou references of the body.
    /// </summary>
    /// <param name="symbolsTable">The symbols table.</param>
    /// <param name="pou">The parent Pou definition.</param>
    private void ResolveReferences(IAcfSymbolicElementTable symbolsTable, Isa5Pou pou) {
      if (_body == null)
        return;

      if (pou == null)
        throw new InvalidOperationException(SourceCode.ExpectingParentPouDefinition);

      foreach (IAcfLanguageContainer langageContainer in _body.LangageContainers) {
        langageContainer.UpdateReferences(symbolsTable);
      }
    }

    /// <summary>
    /// Loads the PouBody of the body from the specified file, parses it and creates an AST.
    /// </summary>
    /// <param name="file">The file path that contains the body.</param>
    /// <exception cref="ArgumentNullException">The specified file is a null reference.</exception>
    /// <exception cref="InvalidOperationException">The document has no parent <see cref="Isa5Pou"/> associated.</exception>
    /// <exception cref="IOException">An I/O error occurs.</exception>
    /// <exception cref="UnauthorizedAccessException">File handling permission is insufficient.</exception>
    /// <exception cref="ZalveLiaCompilerParserException">A parser error occurs.</exception>
    private void LoadFile(FileInfo file) {
      if (file == null)
        throw new ArgumentNullException("file");

      Isa5Pou pou = this.Parent as Isa5Pou;

      if (pou == null)
        throw new InvalidOperationException(SourceCode.ExpectingParentPouDefinition);

      SetDocumentContent(GetDocumentContent(pou, file));
    }

    public Boolean IsPouBodyInitialized() {
      return _body != null;
    }

    bool IAcfPouBody.IsLanguageContainersInitialized() {
      return IsPouBodyInitialized();
    }

    /// <summary>
    /// Sets the document content.
    /// </summary>
    /// <param name="content">A string that contains the document content.</param>
    public void SetDocumentContent(String content) {
      // Any parsed body is discarded so that the next access parses this new text. Callers must
      // not keep language containers from the old body.
      _documentContent = content;
      ResetPouBody();
    }

    #region POU body locks

    /// <summary>
    /// Keeps track of <see cref="IAcfElementLockProvider"/> elements against a PouBody.
    /// </summary>
    private readonly List<Object> _elementLocks = new List<Object>();

    /// <summary>
    /// Creates a <see cref="IAcfElementLockProvider"/> for the pou body.
    /// </summary>
    /// <returns>A new instance of a <see cref="IAcfElementLockProvider"/>object.</returns>
    public Object CreateElementLock() {
      Object lockObject;
      lock (SyncRoot) {
        lockObject = new Object();
        // Each caller gets its own token, which it must pass back to DeleteElementLock. A token
        // that is never deleted keeps the body locked until Close clears them all.
        _elementLocks.Add(lockObject);
        return lockObject;
      }
    }

    /// <summary>
    /// Deletes a <see cref="IAcfElementLockProvider"/> for the POU body.
    /// </summary>
    /// <param name="lockObject">The <see cref="IAcfElementLockProvider"/> object to delete.</param>
    public void DeleteElementLock(Object lockObject) {
      lock (SyncRoot) {
        this._elementLocks.Remove(lockObject);
      }
    }

    #endregion POU body locks

    protected override AcfElementStatus GetStatusCore() {
      AcfElementStatus status = AcfElementStatus.AvailableForEditing | AcfElementStatus.Modifiable | AcfElementStatus.Deletable;

      // Any element lock still held makes the body read-only, and SaveFileAs refuses to write
      // while that is so.
      if (this._elementLocks.Any()) {
        status |= AcfElementStatus.Locked;
      }

      return status;
    }

    /// <summary>
    /// Resets the PouBody of this document.
    /// </summary>
    private void ResetPouBody() {
      if (_body == null)
        return;

      // The body is unsubscribed before it is disposed, so its final notifications during disposal
      // cannot mark this document dirty.
      UnsubscribeFromComponent(_body);

      _body.Dispose();
      _body = null;
    }

    /// <summary>
    /// Initializes the <see cref="Isa5PouBody"/> associated with this document.
    /// </summary>
    /// <exception cref="InvalidOperationException">The parent element associated to this document isn't a POU.</exception>
    private Isa5PouBody InitializePouBody() {
      if (Pou == null)
        throw new InvalidOperationException(SourceCode.ExpectingParentPouDefinition);

      // The query edit is suspended for the whole initialization; the parse, the password check
      // and the reference resolution below would otherwise trigger an edit attempt on a locked
      // unit.
      using (Pou.SuspendQueryEdit(true)) {   // otherwise InitalizePouBody stays on EditAttempt for IsLocked
        // Content that is already held is reused, so unsaved text set through SetDocumentContent
        // is parsed instead of being reloaded from disk.
        if (!IsDocumentContentInitialized()) {
          Load(this.Moniker);
        }
        else if (Pou.IsLocked) {
          //We need to validate the password (this will unlock the Pou). Otherwise the editor won't be able to show the body.
          Pou.ValidatePassword();
        }

        IAcfSymbolicElementTable symbolsTable = Pou.CreateSymbolicElementTable();

        StfFrameParser parser = new StfFrameParser(symbolsTable, Pou.Language) { Text = _documentContent };

        try {
          parser.Parse();
          _body = parser.StfContent;
        }
        catch (InvalidDataException) {
          _body = new Isa5PouBody();
        }

        PostInitializeChild(_body);

        ResolveReferences(symbolsTable, Pou);

        // Building the body raises change notifications that set the dirty flag. It is cleared
        // here so that opening a unit does not count as an edit.
        IsDirty = false; // reset, because of parsing
      }
      return _body;
    }

    /// <summary>
    /// Raises the <see cref="DocumentSaving"/> event.
    /// </summary>
    /// <param name="fileSystemInfo">The file path of the document being saved.</param>
    private void NotifyBodyDocumentSaving(FileSystemInfo fileSystemInfo) {
      if (DocumentSaving != null) {
        DocumentSaving(this, new AcfDocumentSavingEventArgs(fileSystemInfo.FullName));
      }
    }

    /// <summary>
    /// Raises the <see cref="DocumentSaved"/> event.
    /// </summary>
    private void NotifyBodyDocumentSaved() {
      if (DocumentSaved != null) {
        DocumentSaved(this, new AcfDocumentSavedEventArgs());
      }
    }

    #region Save as AST (abstract syntax tree) (for debug purpose)

    [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
    private void SafeTrySaveFileAsAst(FileInfo fileInfo) {
      try {

        if (!IsPouBodyInitialized())
          return;
        // This debug output runs only for a body that is already parsed and has containers. Every
        // failure is logged and ignored, so it can never stop a save.
        if (LangageContainers.Count() < 1)
          return;

        StringWriter generatedText = new StringWriter();

        foreach (IAcfLanguageContainer container in LangageContainers) {
          IAcfDiagnosticTextGenerator generator = container.GetService(typeof(IAcfDiagnosticTextGenerator)) as IAcfDiagnosticTextGenerator;
          if (generator != null)
            generator.Generate(null, container, generatedText);
        }

        String filepath = Path.ChangeExtension(fileInfo.FullName, ".ast");

        using (StreamWriter stream = new StreamWriter(filepath)) {
          stream.Write(generatedText.ToString());
        }

      }
      catch (Exception exception) {
        Isa5Logger.Logger.Warn(exception);
      }
    }

    #endregion Save as AST (abstract syntax tree) (for debug purpose)

    /// <summary>
    /// Determines whether the Document Content is initialized
    /// </summary>
    /// <returns>
    ///   <c>true</c> if Document Content is initialized; otherwise, <c>false</c>.
    /// </returns>
    protected Boolean IsDocumentContentInitialized() {
      return !string.IsNullOrEmpty(_documentContent);
    }

    #region IsInMemoryOnly

    /// <summary>
    /// Gets or sets a value indicating whether this object represents an in-memory only container
    /// and should not be saved.
    /// </summary>
    internal Boolean IsInMemoryOnly { get; set; }

    #endregion IsInMemoryOnly

    /// <summary>
    /// Resets the document content.
    /// </summary>
    private void ResetDocumentContent() {
      IsInMemoryOnly = false;
      _documentContent = null;
    }

    /// <summary>
    /// Resets the document, its content, its language container and close this document.
    /// </summary>
    /// <param name="resetContent">Indicates whether the document content should be reset or not.</param>
    private void ResetPouBodyDocument(bool resetContent) {
      ResetPouBody();

      if (Pou != null) {
        Pou.ResetLanguageContainers();
      }

      if (resetContent)
        ResetDocumentContent();
    }

    #region GetDocumentContent*

    /// <summary>
    /// Replaces POU variables in the body document template.
    /// </summary>
    /// <param name="template">The template of the Stf document content.</param>
    /// <param name="pouName">The name of the <see cref="IAcfPou"/>.</param>
    /// <returns>The document content with POU name replaced.</returns>
    protected static String GetDocumentContentByTemplate(String template, String pouName) {
      // Only the exact token $POUName$ is replaced. For a unit named Main, the template's
      // $POUName$ becomes Main, and every occurrence is replaced.
      return template.Replace("$POUName$", pouName);
    }

    /// <summary>
    /// Gets the content of the STF document.
    /// </summary>
    /// <param name="pou">The <see cref="IAcfPou"/> that contains the body content.</param>
    /// <param name="file">The STF source file location.</param>
    /// <returns>The document content or <see cref="String.Empty"/> if no content is available.</returns>
    public virtual String GetDocumentContent(Isa5Pou pou, FileInfo file) {
      // Content already held in memory takes priority over the file, so an unsaved edit is
      // returned even when the file has changed on disk.
      if (IsDocumentContentInitialized())
        return _documentContent;

      // An empty or unreadable file falls through to the language template, the same as a missing
      // one.
      if (IsFileExist(file.FullName)) {
        String pouBodyContent = ReadStfFile(file);

        if (!String.IsNullOrEmpty(pouBodyContent) && pouBodyContent.Length > 0) {
          return pouBodyContent;
        }
      }

      // Otherwise switch to template
      switch (pou.Language) {
        case Isa5Language.SFC:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultSFC, pou.Name);
        case Isa5Language.ST:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultST, pou.Name);
        case Isa5Language.IL:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultIL, pou.Name);
        case Isa5Language.LD:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultLD, pou.Name);
        case Isa5Language.FBD:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultFBD, pou.Name);
        case Isa5Language.FC:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultFC, pou.Name);
        // The CFC language has no template text, so the replacement runs on an empty string and
        // the result is empty.
        case Isa5Language.CFC:
          return GetDocumentContentByTemplate(String.Empty, pou.Name);
        default:
          return String.Empty;
      }
    }

    internal virtual String GetDocumentContentInternal(Isa5Pou pou, FileInfo file) {
      if (IsDocumentContentInitialized())
        return _documentContent;

      if (IsFileExist(file.FullName)) {
        String pouBodyContent = ReadStfFileInternal(file);

        if (!String.IsNullOrEmpty(pouBodyContent) && pouBodyContent.Length > 0) {
          return pouBodyContent;
        }
      }

      // Otherwise switch to template
      switch (pou.Language) {
        case Isa5Language.SFC:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultSFC, pou.Name);
        case Isa5Language.ST:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultST, pou.Name);
        case Isa5Language.IL:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultIL, pou.Name);
        case Isa5Language.LD:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultLD, pou.Name);
        case Isa5Language.FBD:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultFBD, pou.Name);
        case Isa5Language.FC:
          return GetDocumentContentByTemplate(PouFileTemplates.DefaultFC, pou.Name);
        case Isa5Language.CFC:
          return GetDocumentContentByTemplate(String.Empty, pou.Name);
        default:
          return String.Empty;
      }
    }

    #endregion GetDocumentContent methods

    /// <summary>
    /// Creates the document content using the current body content.
    /// </summary>
    /// <returns>
    /// A String that contains the document content.
    /// </returns>
    /// <exception cref="InvalidOperationException">Couldn't find the underlying Stf file generator.-or- The current body document is not associated with a parent Pou definition.</exception>
    [ContractVerification(false)]
    public String CreateDocumentContent() {
      IAcfTextGenerator generator = GetService(typeof(IIsa5SourceCodeGenerator)) as IAcfTextGenerator;

      if (generator == null) {
        throw new InvalidOperationException(SourceCode.NoStfFileGeneratorAvailable);
      }

      Isa5Pou pou = (Isa5Pou)this.Parent;
      IAcfSymbolicElementTable symbolTable = pou.CreateSymbolicElementTable();
      // References are refreshed against a new symbol table, so generation reflects the current
      // variable declarations.
      ResolveReferences(symbolTable, pou);

      using (StringWriter writer = new StringWriter()) {
        generator.Generate(null, this, writer);
        return writer.ToString();
      }
    }

    /// <summary>
    /// Gets the name of the body document.
    /// </summary>
    /// <returns>A <see cref="String"/> that represents the name.</returns>
    private String GetName() {
      Isa5Pou pou = this.Parent as Isa5Pou;
      if (pou != null) {
        return pou.Name;
      }
      return String.Empty;
    }

    /// <summary>
    /// Not supported.
    /// </summary>
    /// <param name="name">The new name of the body document.</param>
    /// <exception cref="ArgumentNullException">Name is a null reference.</exception>
    /// <exception cref="NotSupportedException">Not supported.</exception>
    private static void SetName(String name) {
      // Even a valid name is rejected. The body name always follows its unit.
      if (String.IsNullOrEmpty(name))
        throw new ArgumentNullException("name");

      String message = String.Format(CultureInfo.CurrentCulture, SourceCode.NotSupportedPouBodyRename, name);
      throw new NotSupportedException(message);
    }

    /// <summary>
    /// Gets a collection of <see cref="IAcfLanguageContainer"/> that belongs to this body.
    /// </summary>
    private IAcfCollection<IAcfLanguageContainer> GetLangageContainers() {
      // Reading the containers parses the body on demand, which may load the file, prompt for a
      // password and clear the dirty flag.
      if (!IsPouBodyInitialized()) {
        InitializePouBody();
      }

      return _body.LangageContainers;
    }

    /// <summary>
    /// Returns the collections declared by this document
    /// </summary>
    /// <returns>A sequence of <see cref="IAcfCollection"/> objects.</returns>
    private IEnumerable<IAcfCollection> GetBodyDocumentCollections() {
      // The guard avoids parsing a body just to list its collections.
      if (_body != null) {
        yield return GetLangageContainers();
      }
    }

    /// <summary>
    /// Releases resources associated with this instance.
    /// </summary>
    /// <param name="disposing">Indicates whether it should release unmanaged resources.</param>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        DebuggerListener.Instance.OnDebugModeChanged -= this.OnDebugModeChanged;
        this.ResetPouBodyDocument(true);
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Gets the POU body document. 
    /// </summary>
    /// <exception cref="InvalidOperationException">An error occurred while trying to create the POU body document.</exception>
    /// <remarks>When the POU body document is empty, a POU body document would have been instantiated.</remarks>
    private Isa5PouBody GetPouBody() {
      return _body ?? InitializePouBody();
    }

    /// <summary>
    /// When overridden in a derived class, returns the collections declared by this part.
    /// </summary>
    /// <returns>A sequence of <see cref="IAcfCollection"/> objects.</returns>
    protected override IEnumerable<IAcfCollection> GetCollectionsCore() {
      return base.GetCollectionsCore().Concat(GetBodyDocumentCollections());
    }

    /// <summary>
    /// Creates a new validation contract.
    /// </summary>
    /// <returns>
    /// The created <see cref="IAcfValidator"/>.
    /// </returns>
    /// <exception cref="AcfNotSupportedException"><b>EN:</b> Validation is not supported for this document.</exception>
    protected override IAcfValidator CreateValidatorCore() {
      return new Isa5PouBodyValidator();
    }

    #endregion private methods

    #region properties

    /// <summary>
    /// Gets or sets the moniker associated with the document
    /// </summary>
    /// <value>The full path, possibly be a relative path, of the file associated with this document.</value>
    public String Moniker {
      get {
        return (_moniker ?? InitializeMoniker());
      }
      set {
        // Assigning the same path does nothing and raises no notification.
        if (_moniker == value) {
          return; // no-op
        }
        _moniker = value;

        NotifyPropertyChanged("moniker");
      }
    }

    /// <summary>
    /// Initiates the moniker property by default.
    /// </summary>
    private String InitializeMoniker() {
      // A unit with no original name but with a name is treated as new. Its target path is
      // computed on each access and is not cached, so it follows later renames.
      if (String.IsNullOrEmpty(Pou.OriginalName) && !String.IsNullOrEmpty(Pou.Name)) {
        FileInfo target = (FileInfo)Pou.GetFileSystemPath(AcfFileSystemBindingKind.Target);

        return target.FullName;
      }
      else {
        FileInfo original = (FileInfo)Pou.GetFileSystemPath(AcfFileSystemBindingKind.NotResolved);
        if (String.IsNullOrEmpty(Pou.OriginalName)) {
          return original.FullName;
        }
        else {
          // Only a unit with an original name caches its path, so later renames do not move an
          // already bound document.
          this._moniker = original.FullName;
          return this._moniker;
        }
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the Pou Body was modified.
    /// </summary>
    /// <returns>
    /// Returns <c>true</c>, if the document is dirty, <c>false</c> if it isn't.
    /// </returns>
    public Boolean IsDirty {
      get {
        lock (SyncRoot) {
          return GetIsDirty();
        }
      }
      set {
        // Changing and changed are raised only when the flag goes to true. Clearing it after a
        // save or a parse raises no event, so listeners never hear that the document became clean.
        lock (SyncRoot) {
          // This compares against the raw flag, not GetIsDirty. A document with no file on disk
          // still reads as dirty after it is set to false.
          if (_isPouBodyContentChanged == value)
            return;  // will also terminate if GetIsDirty is ReadOnly

          if (value) {
            NotifyPropertyChanging("IsDirty");
          }
          _isPouBodyContentChanged = value;
          if (value) {
            NotifyPropertyChanged("IsDirty");
          }
        }
      }
    }

    /// <summary>
    /// Loads the document content.
    /// </summary>
    public void Load() {
      lock (base.SyncRoot) {
        Load(this.Moniker);
      }
    }

    /// <summary>
    /// Loads .stf source document into the pou body.
    /// </summary>
    /// <param name="moniker">A string that defines the name of the file which contains the .stf source.</param>
    public void Load(String moniker) {
      if (String.IsNullOrEmpty(moniker))
        throw new ArgumentNullException("moniker");

      // Close the IEC61499 body document of the pou that has the same moniker and is already opened, if any
      this.CloseIec61499DocumentWithSameMoniker(moniker);

      FileInfo file = new FileInfo(moniker);
      lock (base.SyncRoot) {
        this.LoadFile(file);
      }
    }

    /// <summary>
    /// Closes the IEC61499 body document of a pou that has the same moniker and is already opened, if any.
    /// </summary>
    /// <param name="moniker">Moniker of the IEC61499 body document that will be opened.</param>
    private void CloseIec61499DocumentWithSameMoniker(String moniker) {
      // Only IEC 61499 function blocks are checked, and only against other resources. The current
      // resource is skipped.
      if (Pou != null && Pou.IsIec61499 && Pou.Kind == AcfPouKind.FunctionBlock && !String.IsNullOrEmpty(moniker)) {
        IAcfResource currentResource = AcfPart.FindSubpart<IAcfResource>(Pou);
        IAcfResourceCollectionProvider resourceCollectionProvider = AcfPart.FindSubpart<IAcfResourceCollectionProvider>(Pou);
        if (currentResource != null && resourceCollectionProvider != null) {
          foreach (IAcfResource intfResource in resourceCollectionProvider.Resources) {
            // Check resource are not same
            if (intfResource != currentResource) {
              Isa5Resource isaResource = intfResource as Isa5Resource;
              if (isaResource != null) {
                foreach (IAcfPou intfPou in isaResource.Pous) {
                  Isa5Pou isa4Pou = intfPou as Isa5Pou;
                  if (isa4Pou != null && isa4Pou.IsIec61499 && isa4Pou.Kind == AcfPouKind.FunctionBlock && isa4Pou.IsLanguageContainersInitialized() && isa4Pou.Document != null && !String.IsNullOrEmpty(isa4Pou.Document.Moniker) && isa4Pou.Document.Moniker == moniker) {
                    isa4Pou.Document.Close();
                  }
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Saves the content of the document.
    /// </summary>
    public void Save() {
      lock (base.SyncRoot) {
        this.SaveFile();
      }
    }

    public virtual void Save(string moniker) {
      if (String.IsNullOrEmpty(moniker))
        throw new ArgumentNullException("moniker");

      FileInfo file = new FileInfo(moniker);

      bool needSetMoniker;
      lock (SyncRoot) {
        // The comparison is made before the save, because SaveFileAs may itself change the Moniker
        // when it has to save the project.
        needSetMoniker = Moniker != moniker;
        SaveFileAs(file);
        if (needSetMoniker) {
          Moniker = moniker;
        }
      }
    }

    /// <summary>
    /// Saves the .stf source contained in the pou body into the specified file.
    /// </summary>
    /// <param name="file">A <see cref="FileInfo" /> that represents the type and location of the file to be saved.</param>
    /// <exception cref="ArgumentNullException">File is a null reference.</exception>
    /// <exception cref="InvalidOperationException">The body document does not have a parent <see cref="Isa5Pou"/> document.</exception>
    /// <exception cref="IOException">An I/O error occurs.</exception>
    /// <exception cref="UnauthorizedAccessException">File permissions are insufficient.</exception>
    /// <exception cref="UnauthorizedAccessException">Save aborted by user.</exception>
    /// <exception cref="ArgumentException">file name is a null reference.</exception>
    /// <exception cref="ArgumentException">A directory with the same name as the specified file exists.</exception>
    protected virtual void SaveFileAs(FileInfo file) {
      if (file == null)
        throw new ArgumentNullException("file");

      // Listeners hear about the save before the confirmation prompt and the lock check, so a save
      // that is refused or that throws still raises DocumentSaving without DocumentSaved.
      NotifyBodyDocumentSaving(file);

      bool saveAs = false;

      IAcfFileSystemBound currentPouFileSystemBound = Pou;
      if (currentPouFileSystemBound != null) {
        string currentOriginalPath = currentPouFileSystemBound.GetFileSystemPath(AcfFileSystemBindingKind.NotResolved).FullName;
        string currentTargetPath = currentPouFileSystemBound.GetFileSystemPath(AcfFileSystemBindingKind.Target).FullName;
        // An original path that differs from the target, ignoring case, means the unit was moved
        // or renamed, so the save counts as a structural change.
        if (String.Compare(currentOriginalPath, currentTargetPath, true) != 0) {
          saveAs = true;
        }
      }

      // A destination that matches a path queued in the library tombstone also counts as a
      // structural change.
      if (!saveAs) {
        Isa5FileSystemTombstoneQueue tombstoneQueue = ((Isa5Library)Root).FileSystemTombstone;
        if (tombstoneQueue != null) {
          foreach (FileSystemInfo fileSystemInfo in tombstoneQueue) {
            if (PathExtensions.IsSamePath(file.FullName, fileSystemInfo.FullName)) {
              saveAs = true;
            }
          }
        }
      }

      if (saveAs) {

        // Ask for Project Structure modification confirmation
        IAcfFeatureMatrix service = GetService(typeof(SAcfFeatureMatrix)) as IAcfFeatureMatrix;
        // This method throws instead of skipping the prompt when the feature service is missing,
        // so a structural save cannot pass without the permission check.
        if (service == null) {
          throw new InvalidOperationException("Can't obtain FeatureMatrixService");
        }
        IAcfGlobalFeatureMatrix globalFeatureMatrix = service.GetGlobalFeatureMatrix();
        var promptForProjectStructure = globalFeatureMatrix.New(globalFeatureMatrix.New(MlgeVsxFeatureDefinition.GuidMlgeVsxPkg, "PromptToSaveProjectStructure"), AcfFeaturePermissionAccess.ReadWrite);
        if (promptForProjectStructure != null && promptForProjectStructure.IsAllowed()) {
          var response = VSMessageBox.Show(Globalization.Control.WarningMsgProjectStructureChanged, String.Empty, MessageBoxButtons.YesNo);
          // Refusal is reported as UnauthorizedAccessException, and the file is not written.
          // Callers that catch I/O errors should expect this exception as well.
          if (response == DialogResult.Cancel || response == DialogResult.No) {
            throw new UnauthorizedAccessException("Save aborted by user.");
          }
        }

        IAcfSolution solution = GetService(typeof(IAcfSolution)) as IAcfSolution;
        IAcfTreeNode pouNode = (solution != null) ? solution.FindTreeNode(Pou) : null;

        AcfProjectManager project = (pouNode != null) ? pouNode.Hierarchy as AcfProjectManager : null;
        // The project is saved before the body, so the new target is registered first and Moniker
        // then resolves to it.
        if (pouNode != null && project != null) {
          // Save the project node a first time to register the new document target
          String projectFullName = Path.Combine(project.ProjectFolder, project.ProjectFile);
          project.Save(projectFullName, 0, 0);
        }
        else {
          Isa5Logger.Logger.Warn(
            "In ISa5PouBodyDocument.SaveFileAs(" + file.Name + ") => GetService(typeof(IAcfSolution)) is " + solution +
            " and pouNode is " + pouNode);

          var project2 = GetService(typeof(IAcfCamProject)) as IAcfCamProject;
          if (project2 != null) {
            project2.Document.Save();
          }
          else {
            Isa5Logger.Logger.Error("In ISa5PouBodyDocument.SaveFileAs(" + file.Name + " GetService(typeof (IAcfCamProject) is NULL!");
          }
        }

        // Since now target is changed we need to update fileInfo with the new target
        file = new FileInfo(Moniker);
      }

      // The lock check comes after the project save, so a locked body can still leave the project
      // file already updated.
      if ((Status & AcfElementStatus.Locked) == AcfElementStatus.Locked) {
        throw new InvalidOperationException(SourceCode.PouBodyIsLocked);
      }

      // An unparsed document skips code generation; only the prologue and epilogue are rewritten
      // around the existing body, for example after a rename changes the name in the frame.
      String content = IsPouBodyInitialized() ?
        CreateDocumentContent()
        :
        // if the document has only been loaded, no parsing, solution, project are needed
        // we can directly replace the frame around the body
        ReplaceFrameDocumentContent(GetDocumentContent(Pou, new FileInfo(Moniker)), Pou.Kind, Pou.Name);

      if (!file.Directory.Exists) {
        Directory.CreateDirectory(file.Directory.FullName);
      }

      using (FileStream stream = file.Create()) {
        using (StreamWriter writer = new StreamWriter(stream)) {
          writer.Write(content);
        }
      }

      // The file is first written in plain text and then encrypted in place, so the plain text
      // sits on disk for a short time.
      if (Pou.IsEncrypted) {
        Pou.EncryptFile(file.FullName);
      }

      IsDirty = false;
      // Content held in memory is dropped after the save, so the next read comes from the file
      // that was just written.
      ResetDocumentContent();
      NotifyBodyDocumentSaved();
    }

    private static string ReplaceFrameDocumentContent(string documentContent, AcfPouKind pouKind, string pouName) {
      Isa5StfFrameParser frameParser = new Isa5StfFrameParser() { Text = documentContent };
      var parseOk = frameParser.Parse();
      // Text whose frame cannot be parsed is saved unchanged, without the rename or kind update.
      if (!parseOk) {
        return documentContent;
      }

      // write the new content, with frame and pou body
      using (StringWriter writer = new StringWriter()) {
        Isa5StfFrameGenerator.WritePrologue(pouKind, pouName, writer);
        writer.Write(frameParser.BodyContent);
        Isa5StfFrameGenerator.WriteEpilogue(pouKind, writer);

        return writer.ToString();
      }
    }

    private void SaveFile() {
      this.Save(this.Moniker);
    }

    #endregion properties

    /// <summary>
    /// Occurs when the designer is saving the associated document.
    /// </summary>
    public event EventHandler<AcfDocumentSavingEventArgs> DocumentSaving;

    /// <summary>
    /// Occurs when the designer saved the associated document.
    /// </summary>
    public event EventHandler<AcfDocumentSavedEventArgs> DocumentSaved;

    /// <summary>
    /// Indicates if the document is closed.
    /// </summary>
    /// <value><b>True</b> if the document is closed; <b>False</b> otherwise.</value>
    public bool IsClosed {
      get { return !IsPouBodyInitialized(); }
    }

    /// <summary>
    /// Closes the document, its content, its language container in memory.
    /// </summary>
    public void Close() {
      // A document whose body was never parsed counts as closed, so Close does nothing then, even
      // if it holds unsaved content.
      if (IsClosed)
        return;

      if (_elementLocks != null) {
        _elementLocks.Clear();
      }

      // An in-memory-only document keeps its text across Close, because nothing on disk could
      // restore it.
      this.ResetPouBodyDocument(!IsInMemoryOnly);
    }

    /// <summary>
    /// Gets or sets the name of the body document.
    /// </summary>
    public String Name {
      get {
        lock (SyncRoot) {
          return this.GetName();
        }
      }

      set {
        lock (SyncRoot) {
          SetName(value);
        }
      }
    }


    /// <summary>
    /// Gets the full name of the body document.
    /// </summary>
    public String FullName {
      get {
        lock (SyncRoot) {
          return this.GetName();
        }
      }
    }

    /// <summary>
    /// Gets a collection of <see cref="IAcfLanguageContainer"/> that belongs to this body.
    /// </summary>
    public IAcfCollection<IAcfLanguageContainer> LangageContainers {
      get {
        lock (this.SyncRoot) {
          return this.GetLangageContainers();
        }
      }
    }

    /// <summary>
    /// Creates a <see cref="Core.Control.IAcfLanguageContainer" /> with the default kind.
    /// </summary>
    /// <returns>A new instance of a class that implements the <see cref="Core.Control.IAcfLanguageContainer" /> that contains the PouBody implementation.</returns>
    public IAcfLanguageContainer CreateLanguageContainer() {
      return (IAcfLanguageContainer)base.CreatePart(typeof(IAcfLanguageContainer));
    }

    /// <summary>
    /// Creates a <see cref="Core.Control.IAcfTextLanguageContainer" />.
    /// </summary>
    /// <returns>A new instance of a class that implements the <see cref="Core.Control.IAcfTextLanguageContainer" /> that contains the PouBody implementation.</returns>
    public IAcfTextLanguageContainer CreateTextLanguageContainer() {
      return (IAcfTextLanguageContainer)base.CreatePart(typeof(IAcfTextLanguageContainer));
    }

    public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param) {
      return GetPouBody().CreatePart(param);
    }

    private void OnListChanged(object sender, ListChangedEventArgs e) {
      this.IsDirty = true;
    }

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs e) {
      // An IsDirty notification from a document is ignored here, because setting IsDirty to true
      // raises that same notification and would otherwise loop back into this handler.
      if (sender is IAcfDocument && e.PropertyName == "IsDirty") {
        return;
      }

      this.IsDirty = true;
    }

    private void OnDebugModeChanged(AcfDBGMODE obj) {
      // Leaving design mode detaches the dirty tracking handlers and returning attaches them
      // again. Two design mode notifications in a row would attach each handler twice.
      if (obj == AcfDBGMODE.AcfDBGMODE_Design) {
        PropertyChanged += OnPropertyChanged;
        ListChanged += OnListChanged;
      }
      else {
        PropertyChanged -= OnPropertyChanged;
        ListChanged -= OnListChanged;
      }
    }
  }
}
