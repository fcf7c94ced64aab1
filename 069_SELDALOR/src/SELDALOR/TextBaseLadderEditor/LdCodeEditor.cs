/*
 * Shows a ladder-logic routine as editable text and keeps it in step with the graphical ladder
 * view of the same document. Each text edit records its snapshot version in
 * snapshotChangeTypeList, marked as text-driven or not. After a key release or a new parse result,
 * a one-shot 500 ms timer runs RefreshGraphicsByTimer on the UI thread; for text-driven snapshots
 * it merges the text into the graphics through mergeRung, then links each AST rung to its model
 * rung again. Model changes instead restart a one-shot 200 ms timer that regenerates the text from
 * the model. Selection is mirrored in both directions under the selectionInProgress guard, and
 * setting LdLanguageContainerView must come first because its setter runs Init.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.DebugEngine;
using ZalveLia.Workbench.Mlge.LD.Internal;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;
using Microsoft.VisualStudio.Shell;
using SELDALOR.CCWClipboard;
using SELDALOR.Logger;
using SELDALOR.TextBaseLadderEditor.CopyPaste;
using Timer = System.Timers.Timer;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Parsing.LLParser;
using ActiproSoftware.Windows.Controls.SyntaxEditor;
using SELDALOR.ChangeThemePackage;
using SELDALOR.DisplayThemeManagerService;
using SELDALOR.LogixLike.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Lexing;
using ZalveLia.Workbench.Mlge.Core;
using EditorSR = ActiproSoftware.Products.SyntaxEditor.SR;
using EditorSRName = ActiproSoftware.Products.SyntaxEditor.SRName;
using ParserSR = ActiproSoftware.Products.Text.LLParser.SR;
using ParserSRName = ActiproSoftware.Products.Text.LLParser.SRName;

namespace SELDALOR.TextBaseLadderEditor
{
	public sealed class LdCodeEditor : SyntaxEditor, IDisposable
	{
		private static readonly CCWLogger Logger = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		readonly RefreshTextFromGrahpics refreshTextEditor = new RefreshTextFromGrahpics();
		private readonly ParseDataOperator parseDataOperator = new ParseDataOperator();
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why both Elapsed
		/// handlers marshal their work onto the editor's Dispatcher.
		/// </summary>
		private readonly Timer refreshTimer = new Timer();
		private readonly Timer statementsChangedTimer = new Timer();
		/// <summary>
		/// Keyed by text snapshot version number. The value is false for a change whose type is
		/// SimpleContextFactory.TypeA and that is not an undo or redo, and true for every other
		/// change. Add throws if a version number is recorded twice.
		/// </summary>
		private readonly Dictionary<int, bool> snapshotChangeTypeList = new Dictionary<int, bool>();
		/// <summary>
		/// Stays false until the first document load, so RefreshGraphicsByTimer does nothing before
		/// then.
		/// </summary>
		private bool loaded;
		/// <summary>
		/// Re-entrancy guard shared by TrackSelectioninGraphics and TrackSelectioninText, so a
		/// selection pushed one way does not echo back.
		/// </summary>
		private bool selectionInProgress;
		/// <summary>
		/// Set by the first non-undo, non-redo text change after a refresh, so mergeRung records
		/// the selection position only once per refresh cycle. Cleared after each refresh attempt.
		/// </summary>
		private bool isRefreshingGraphicsByTextInput;
		/// <summary>
		/// True while the graphics are being rebuilt from text. OnStatementsChanged ignores model
		/// changes during that time, so those changes do not regenerate the text that caused them.
		/// </summary>
		private bool isRefreshGraphicsByTextInput;
		/// <summary>
		/// Starts false and first becomes true at the end of RefreshText, so text selection is not
		/// pushed into the graphics before the first text generation or while the text is being
		/// rewritten.
		/// </summary>
		private bool isTrackTextSelectionChanged;
		/// <summary>
		/// Lets the next OnDocumentParseDataChanged go ahead even while the ambient parse
		/// dispatcher is busy. It is set just before ReviseBranch.
		/// </summary>
		private bool isReviseBranchAction;
		/// <summary>
		/// Once true, the baseline rung data has been saved. That save happens only on the first
		/// parse-data change handled.
		/// </summary>
		private bool firstRungData;
		/// <summary>
		/// Created on the first text change in OnDocumentTextChanged.
		/// </summary>
		private MergeRung mergeRung;
		private IInstructionsModel pous;
		private ZalveLia.Workbench.Mlge.LD.Internal.IWbLdLanguageContainerView ldLanguageContainerView;

		public ZalveLia.Workbench.Mlge.LD.Internal.IWbLdLanguageContainerView LdLanguageContainerView
		{
			get { return ldLanguageContainerView; }
			// Assigning the view builds the document wrapper and runs Init, so this property has
			// to be set before the editor is used.
			set
			{
				ldLanguageContainerView = value;
				ldDocument = new WbLdDocumentWrapper(value);
				Init();
			}
		}

		private IWbLdDocument ldDocument;
		private IAcfDebuggerListener debuggerListener;
		private AcfDBGMODE oldDebugMode;
		/// <summary>
		/// Custom clipboard format whose value is the theme name that was active when the data was
		/// copied.
		/// </summary>
		private const string CcwClipboardFormatName = "SELDALOR.Theme.R11";
		/// <summary>
		/// Clipboard format that holds the copied text before its theme transformation, so a drop
		/// can use the raw text again.
		/// </summary>
		private const string CcwTextEditorOriginalData = "SELDALOR.TextEditor.Data";
		private const string LogixThemeName = "Logix";
		private const int RefreshInterval = 500;
		private const int StatementsChangedInterval = 200;
		/// <summary>
		/// When a drop carries this format, pasted instructions get instance names generated by
		/// CcwCopyPasteUtility.
		/// </summary>
		private const string LogixLadderFormat = "RSLogix5000 Ladder Element Ver";
		private IDisplayThemeManagerService displayThemeManager;
		/// <summary>
		/// The order matters here: pous is built from ldDocument before the language that takes it,
		/// and refreshTextEditor gets pous and both documents before the final reload handler
		/// produces the first text.
		/// </summary>
		private void Init()
		{
			if (displayThemeManager == null)
			{
				displayThemeManager = (Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IDisplayThemeManagerService)) as IDisplayThemeManagerService);
			}
			pous = new InstructionsModel(ldDocument);
			ldDocument.DocumentReloaded += OnTextEditorDocumentReloaded;
			// A completed save clears the editor's modified flag, so the text and the model agree
			// on the saved state.
			ldDocument.DocumentSave += (sender, e) => Document.IsModified = false;
			ldDocument.DocumentSaving += ldDocument_DocumentSaving;
			LostFocus += LdCodeEditor_LostFocus;
			if (displayThemeManager != null)
			{
				displayThemeManager.ThemeChangedHandeler += DisplayThemeChanged;
			}
			SetStyles();
			CustomizingStringResources();
			DocumentParseDataChanged += OnDocumentParseDataChanged;
			DocumentTextChanged += OnDocumentTextChanged;
			DocumentTextChanging += LdCodeEditor_DocumentTextChanging;
			KeyUp += LdCodeEditor_KeyUp;
			KeyDown += LdCodeEditor_KeyDown;
			Document.Language = new LdAsciiLanguage(pous, Document);
			parseDataOperator.Document = Document;
			if (debuggerListener == null)
			{
				debuggerListener = (Microsoft.VisualStudio.Shell.Package.GetGlobalService(typeof(IAcfDebuggerListener)) as IAcfDebuggerListener);
			}
			if (debuggerListener != null)
			{
				debuggerListener.OnDebugModeChanged += OnDebugModeChanged;
				// Applies the current debug mode right away instead of waiting for the first
				// change.
				OnDebugModeChanged(debuggerListener.DebugMode);
			}
			refreshTextEditor.Pous = pous;
			refreshTextEditor.LdDocument = ldDocument;
			refreshTextEditor.TextEditorDocument = Document;
			ActiveView.HasFocusChanged += ActiveViewOnHasFocusChanged;
			// Both timers are one-shot (AutoReset false) and are restarted by hand. Each restart
			// postpones the work, which gives a debounce.
			refreshTimer.Enabled = false;
			refreshTimer.Interval = RefreshInterval;
			refreshTimer.AutoReset = false;
			refreshTimer.Elapsed += RefreshGraphicsByTimer;
			statementsChangedTimer.Enabled = false;
			statementsChangedTimer.Interval = StatementsChangedInterval;
			statementsChangedTimer.AutoReset = false;
			statementsChangedTimer.Elapsed += StatementsChangedByTimer;
			// The initial load reuses the reload handler, which resets pous, schedules text
			// generation and registers the model listeners.
			OnTextEditorDocumentReloaded(null, null);
		}

		/// <summary>
		/// Stops any pending refresh and starts it again only once parse data exists that has
		/// caught up with the recorded edits. For example, with 3 recorded changes and parse data
		/// for version 2, the timer stays stopped, and the next OnDocumentParseDataChanged calls
		/// this again.
		/// </summary>
		private void RestartRefreshTimer()
		{
			refreshTimer.Stop();
			var  parseData=(ILLParseData)Document.ParseData;
			if (parseData == null)
			{
				return;
			}
			if (parseData.Snapshot.Version.Number < snapshotChangeTypeList.Count)return;
			refreshTimer.Start();
		}

		/// <summary>
		/// Stops the refresh while a key is held down. Together with KeyUp, the graphics refresh
		/// 500 ms after the last key is released.
		/// </summary>
		private void LdCodeEditor_KeyDown(object sender, KeyEventArgs e)
		{
			refreshTimer.Stop();
		}

		private void LdCodeEditor_KeyUp(object sender, KeyEventArgs e)
		{
			RestartRefreshTimer();
		}
		private bool isMouseCursorMoveFlag;

		/// <summary>
		/// isMouseCursorMoveFlag is set by a successful drop paste. The next focus change of the
		/// view puts focus back on that view, and then the flag is cleared.
		/// </summary>
		void ActiveViewOnHasFocusChanged(object sender, EventArgs eventArgs)
		{
			if (!isMouseCursorMoveFlag) return;
			((IEditorView)sender).Focus();
			isMouseCursorMoveFlag = false;
		}

		private void ldDocument_DocumentSaving(object sender, EventArgs e)
		{
			isReviseBranchAction = true;
			parseDataOperator.ReviseBranch();
		}

		private void LdCodeEditor_LostFocus(object sender, RoutedEventArgs e)
		{
			isReviseBranchAction = true;
			parseDataOperator.ReviseBranch();
		}

		/// <summary>
		/// The instruction mapping depends on the theme, so it is reloaded before the text is
		/// generated again with the new theme's notation.
		/// </summary>
		private void DisplayThemeChanged(object sender, ThemeChangedEventArgs propertyChangedEventArgs)
		{
			StatusBarUtility.OutputToStatusBar(LogixLikeGlobalization.ChangeTheneStartMsg);
			pous.ReloadInstructionMapping();
			RefreshText();
			StatusBarUtility.OutputToStatusBar(LogixLikeGlobalization.ChangeThemeEndMsg);
		}

		/// <summary>
		/// Before any text change, clears the unknown-variable tagger stored in the document
		/// properties, if there is one.
		/// </summary>
		void LdCodeEditor_DocumentTextChanging(object sender, EditorSnapshotChangingEventArgs e)
		{
			UnknownVariableClassificationTagger classificationTagger;
			if (Document.Properties.TryGetValue(typeof(UnknownVariableClassificationTagger), out classificationTagger))
			{
				classificationTagger.Clear();
			}
		}

		/// <summary>
		/// Any nonzero debug mode makes the text read-only. A repeated mode is ignored.
		/// oldDebugMode starts at 0, so an initial mode of 0 changes nothing.
		/// </summary>
		private void OnDebugModeChanged(AcfDBGMODE newMode)
		{
			if (oldDebugMode == newMode)return;
			Document.IsReadOnly = (uint)newMode != 0;
			oldDebugMode = newMode;
		}

		private void SetStyles()
		{
			IsLineNumberMarginVisible = true;
			WordWrapMode = WordWrapMode.Word;
			FontFamily = new FontFamily("Consolas");
			FontSize = 16;
			IsCurrentLineHighlightingEnabled = true;
			AreLineModificationMarksVisible = false;
			CanSplitHorizontally=false;
		}

		/// <summary>
		/// SR.SetCustomString is static, so these localized menu and parse-error strings apply
		/// across the process, not only to this editor.
		/// </summary>
		private void CustomizingStringResources()
		{
			EditorSR.SetCustomString(EditorSRName.UIMenuItemCopyText.ToString(), TextLDResource.UIMenuItemCopyText);
			EditorSR.SetCustomString(EditorSRName.UIMenuItemCutText.ToString(), TextLDResource.UIMenuItemCutText);
			EditorSR.SetCustomString(EditorSRName.UIMenuItemDeleteText.ToString(), TextLDResource.UIMenuItemDeleteText);
			EditorSR.SetCustomString(EditorSRName.UIMenuItemPasteText.ToString(), TextLDResource.UIMenuItemPasteText);
			EditorSR.SetCustomString(EditorSRName.UIMenuItemSelectAllText.ToString(), TextLDResource.UIMenuItemSelectAllText);
			EditorSR.SetCustomString(EditorSRName.UIMenuItemRedoText.ToString(), TextLDResource.UIMenuItemRedoText);
			EditorSR.SetCustomString(EditorSRName.UIMenuItemUndoText.ToString(), TextLDResource.UIMenuItemUndoText);

			ParserSR.SetCustomString(ParserSRName.ParseErrorTerminalExpected.ToString(), TextLDResource.ParseErrorTerminalExpected);
			ParserSR.SetCustomString(ParserSRName.ParseErrorNonTerminalExpected.ToString(), TextLDResource.ParseErrorNonTerminalExpected);
			ParserSR.SetCustomString(ParserSRName.ParseErrorCompletedParsingBeforeEof.ToString(), TextLDResource.ParseErrorCompletedParsingBeforeEof);
		}

		/// <summary>
		/// The POU that owns this document's language container, or null when there is no container
		/// or its parent is not a POU.
		/// </summary>
		private IAcfPou TextEditorPou
		{
			get
			{
				var lc = ldDocument.PouLanguageContainer;
				if (lc == null) return null;
				return lc.ParentSymbolicElement as IAcfPou;
			}
		}

		/// <summary>
		/// Subscribes to renames and membership changes of the sibling POU collection, to changes
		/// of this routine's statements, and to the graphical selection. It runs on every document
		/// reload.
		/// </summary>
		private void RegisterListeners()
		{
			var pp = TextEditorPou != null ? TextEditorPou.Parent as IAcfPouCollectionProvider : null;
			if (pp != null)
			{
				pp.Pous.CollectionChanged += PousCollectionChanged;
				pp.Pous.PropertyChanged += PousPropertyChanged;
			}
			var provider = ldDocument.PouLanguageContainer as IAcfExpressionCollectionProvider;
			if (provider != null)
			{
				provider.Statements.ListChanged += OnStatementsListChanged;
				provider.Statements.PropertyChanged += OnStatementsPropertyChanged;
			}
			LdLanguageContainerView.ExpressionSelection.CollectionChanged += viewExpressionSelectionCollectionChanged;
		}

		/// <summary>
		/// Only adding or removing a POU resets pous. The reset is queued with BeginInvoke on the
		/// current thread's dispatcher instead of running inside the collection notification.
		/// </summary>
		private void PousCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (ldDocument.AcfPou == null) return;
			if (e.Action.Equals(NotifyCollectionChangedAction.Add) || e.Action.Equals(NotifyCollectionChangedAction.Remove))
			{
				Dispatcher
					.CurrentDispatcher
					.BeginInvoke(new Action(() => { pous.Reset(); }), null);
			}
		}
		/// <summary>
		/// A POU rename resets pous right away. The property name is compared without regard to
		/// case.
		/// </summary>
		private void PousPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (ldDocument.AcfPou == null) return;
			if (e.PropertyName.Equals("Name", StringComparison.CurrentCultureIgnoreCase))
			{
				pous.Reset();
			}
		}

		private void viewExpressionSelectionCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			TrackSelectioninText();
			ScrollTextInput();
		}

		/// <summary>
		/// Clearing the modified flag and the undo history keeps the reload itself from being
		/// undoable or shown as an edit. The view is then scrolled to the top.
		/// </summary>
		private void OnTextEditorDocumentReloaded(object sender, EventArgs e)
		{
			pous.Reset();
			loaded = true;
			OnStatementsChanged();
			RegisterListeners();
			Document.IsModified = false;
			Document.UndoHistory.Clear();
			ActiveView.Scroller.ScrollIntoView(new TextPosition(0, 0), false);
		}

		private void OnStatementsPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Changes to LogicalValue do not regenerate the text. Any other statement property
			// change does.
			if (e.PropertyName == "LogicalValue")return;
			OnStatementsChanged();
		}

		private void OnStatementsListChanged(object sender, ListChangedEventArgs e)
		{
			// List resets are ignored. Adds, deletes, moves and item changes regenerate the text.
			if (e.ListChangedType == ListChangedType.Reset)
			{
				return;
			}
			OnStatementsChanged();
		}

		/// <summary>
		/// Each call restarts the 200 ms timer, so a burst of model changes produces one text
		/// refresh. Calls are dropped while the graphics are being updated from the text.
		/// </summary>
		private void OnStatementsChanged()
		{
			if (isRefreshGraphicsByTextInput)return;
			statementsChangedTimer.Stop();
			statementsChangedTimer.Start();
		}

		private void StatementsChangedByTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			// Invoke is synchronous, so the timer thread waits until the UI thread has rewritten
			// the text.
			Dispatcher.Invoke(new Action(RefreshText));
		}

		private void RefreshText()
		{
			// Keeps the text from before the refresh so the two versions can be compared
			// afterwards.
			var textEditorText = Text;
			isTrackTextSelectionChanged = false;
			refreshTextEditor.TextEditorContent = Text;
			refreshTextEditor.RefreshText();
			isTrackTextSelectionChanged = true;
			// When the generated text equals the old text, no new parse result will link the AST
			// to the model, so the parts are attached directly. Otherwise the new text goes
			// through parsing first.
			if (string.Equals(textEditorText,Text))
			{
				refreshTextEditor.SetAstParts();
			}
		}

		private InstructionAstNode GetFunctionAstNode(TextSnapshotOffset snapshotOffset, IToken token)
		{
			var codeDocument = snapshotOffset.Snapshot.Document as ICodeDocument;
			if (codeDocument == null)
			{
				return null;
			}
			var parseData = codeDocument.ParseData as ILLParseData;
			if (parseData == null)
			{
				return null;
			}
			var rungList = parseData.Ast as RungListAstNode;
			if (rungList == null)
			{
				return null;
			}
			if (!rungList.HasMembers)
			{
				return null;
			}
			var textSnapshotRange = new TextSnapshotRange(snapshotOffset.Snapshot, token.TextRange);
			var position = snapshotOffset.Snapshot.OffsetToPosition(snapshotOffset);
			if (rungList.Members.Count < position.Line + 1)
			{
				return null;
			}
			var astNode = TextInputUtility.FindInstructionNodeFromTextSnapshot(rungList.Members[position.Line], textSnapshotRange);
			return astNode;
		}

		/// <summary>
		/// Nothing happens while pous waits on its password dialog, or while the ambient parse
		/// dispatcher is busy, unless a branch revision just requested this parse.
		/// </summary>
		private void OnDocumentParseDataChanged(object sender, RoutedEventArgs routedEventArgs)
		{
			if (pous.IsWattingPasswordDialog)
			{
				return;
			}
			var parseRequestDispatcher = AmbientParseRequestDispatcherProvider.Dispatcher;
			if (parseRequestDispatcher != null && parseRequestDispatcher.IsBusy && !isReviseBranchAction)
			{
				return;
			}
			isReviseBranchAction = false;
			// On the first parse handled, the parse data is processed and saved with empty text as
			// the baseline that mergeRung compares later edits against.
			if (!firstRungData)
			{
				parseDataOperator.OperateParseData();
				var parseData = (ILLParseData)Document.ParseData;
				mergeRung.SaveCurrentRungData(string.Empty, (RungListAstNode)parseData.Ast);
				firstRungData = true;
			}
			RestartRefreshTimer();
		}

		private void RefreshGraphicsByTimer(object sender, System.Timers.ElapsedEventArgs e)
		{
			Dispatcher.Invoke(new Action(RefreshGraphicsByTimer));
		}

		/// <summary>
		/// A missing AST queues a new parse and returns. The resulting parse-data change restarts
		/// the timer, which brings the code back here.
		/// </summary>
		private void RefreshGraphicsByTimer()
		{
			Logger.Debug("Refresh graphics begin");
			if (ldDocument.AcfPou == null)
			{
				return;
			}
			if (!loaded)
			{
				return;
			}
			var parseData = (ILLParseData)Document.ParseData;
			if (parseData == null || parseData.Ast == null)
			{
				Document.QueueParseRequest();
				return;
			}
			parseDataOperator.OperateParseData();
			// The graphics are rebuilt only when the parsed snapshot was recorded as a text-driven
			// change (true). Snapshots marked false, or never recorded, just update the AST links
			// below.
			isRefreshGraphicsByTextInput = snapshotChangeTypeList.ContainsKey(parseData.Snapshot.Version.Number) &&
										   snapshotChangeTypeList[parseData.Snapshot.Version.Number];
			if (isRefreshGraphicsByTextInput)
			{
				try
				{
					RefreshGraphics(parseData);
					isRefreshingGraphicsByTextInput = false;
					isRefreshGraphicsByTextInput = false;
				}
				catch
				{
					if (pous.CachedInstanceNames!=null) pous.CachedInstanceNames.Clear();
					mergeRung.Cmds.Reverse();
					isRefreshingGraphicsByTextInput = false;
					isRefreshGraphicsByTextInput = false;
					OnStatementsChanged();
				}	
			}
			// Runs on every refresh, whether or not the graphics were rebuilt.
			UpdateRungAstNodeData(parseData);
			Logger.Debug("Refresh graphics end");
		}

		/// <summary>
		/// Pairs AST rungs with model rungs by position and skips statements that are not rungs.
		/// For example, statements [rung A, comment, rung B] with two AST rungs give
		/// Members[0].Part = A and Members[1].Part = B. Model rungs beyond the AST count are
		/// ignored.
		/// </summary>
		private void UpdateRungAstNodeData(ILLParseData parseData)
		{
			if (parseData == null || parseData.Ast == null)
			{
				return;
			}
			var root = (RungListAstNode)parseData.Ast;
			var lastText = Document.Text;
			var doc = ldDocument.PouLanguageContainer as IAcfExpressionCollectionProvider;
			if (doc == null) return;
			int index = 0;
			foreach (IAcfExpression part in doc.Statements)
			{
				var rung = part as IAcfRung;
				if (rung == null) continue;
				if (index < root.Members.Count)
				{
					root.Members[index].Part = rung;
					index++;
				}
			}
			Dispatcher.Invoke(new Action(refreshTextEditor.SetAstParts));
			// The current text and AST become the new baseline that the next merge compares
			// against.
			mergeRung.SaveCurrentRungData(lastText, root);
		}

		void OnDocumentTextChanged(object sender, EditorSnapshotChangedEventArgs e)
		{
			Logger.Debug("Text changed in code editor");
			// mergeRung is created here, on the first text change, because it needs
			// ldLanguageContainerView for scrolling and pous.
			if (mergeRung == null)
			{
				mergeRung = new MergeInstructionNodes
				{
					LdDocument = ldDocument,
					ScrollAction = (x) => ldLanguageContainerView.ScrollControl.ScrollIntoView(x),
					InstructionsModel = pous
				};
			}
			if ((e.TextChange.Type is SimpleContextFactory.TypeA) && !e.TextChange.IsUndo && !e.TextChange.IsRedo)
			{
				snapshotChangeTypeList.Add(e.NewSnapshot.Version.Number, false);
			}
			else
			{
				if (e.TextChange.IsUndo)
				{
					mergeRung.IsUndoAction = true;
				}
				else if (e.TextChange.IsRedo)
				{
					mergeRung.IsRedoAction = true;
				}
				else
				{
					// Only the first ordinary edit in a refresh cycle records the selection
					// position. Later edits keep that first position until the refresh clears the
					// flag.
					if (!isRefreshingGraphicsByTextInput)
					{
						mergeRung.SetTextPosition(e.TextChange.SelectionPositionRange);
						isRefreshingGraphicsByTextInput = true;
					}
				}
				snapshotChangeTypeList.Add(e.NewSnapshot.Version.Number, true);
			}
			// Records the caret position and undo depth for every change, including undo and redo.
			mergeRung.SaveMergeRungStackData(Caret.Position, Document.UndoHistory.UndoStack.Count);
		}

		/// <summary>
		/// For clipboard copies and drag sources, keeps the raw text under
		/// CcwTextEditorOriginalData, replaces Text and UnicodeText with the version converted to
		/// the current theme, and tags the data with the theme name.
		/// </summary>
		protected override void OnCutCopyDrag(CutCopyDragEventArgs e)
		{
			string currentTheme=displayThemeManager.ThemeTypeConvertToTheme();
			if (e.Action == CutCopyDragAction.Clipboard || e.Action == CutCopyDragAction.Drop)
			{
				string textEditorInputData = e.DataStore.GetData("Text") as string;
				e.DataStore.SetData(CcwTextEditorOriginalData, textEditorInputData, false);
				ITransformCcwLdTextEditorClipboardData translateData = new TransformCcwLdTextEditorClipboardData();
				textEditorInputData = translateData.TransformData(textEditorInputData, currentTheme);
				e.DataStore.SetData("Text", textEditorInputData, false);
				e.DataStore.SetData("UnicodeText", textEditorInputData, false);
				e.DataStore.SetData(CcwClipboardFormatName, currentTheme, false);
			}
		}

		/// <summary>
		/// Only drops are converted here. When the data was tagged with the Logix theme, the
		/// untransformed original text is used instead of Text. The result goes through
		/// CcwClipboardHandler, which is given every available format.
		/// </summary>
		protected override void OnPasteDragDrop(PasteDragDropEventArgs e)
		{
			string currentTheme=displayThemeManager.ThemeTypeConvertToTheme();
			if (e.Action == PasteDragDropAction.Drop)
			{
				string translateData = e.DataStore.GetData("Text") as string;
				if (e.DataStore.GetDataPresent(CcwClipboardFormatName))
				{
					var clipboardDataFormat = e.DataStore.GetData(CcwClipboardFormatName) as string;
					if (!string.IsNullOrWhiteSpace(clipboardDataFormat) && string.Compare(clipboardDataFormat, LogixThemeName, StringComparison.OrdinalIgnoreCase) == 0)
					{
						translateData = e.DataStore.GetData(CcwTextEditorOriginalData) as string;
					}
				}
				var ccwClipboardHandler = new CcwClipboardHandler
				{
					CurrentTheme = currentTheme,
					ClipboardFormats = e.DataStore.ToDataObject().GetFormats().ToList()
				};
				if (!string.IsNullOrWhiteSpace(translateData))
				{
					ccwClipboardHandler.ClipboardDataForConvert = translateData;
					var data = ccwClipboardHandler.ExportDataToCcwTextEditor();
					if (e.DataStore.GetDataPresent(LogixLadderFormat))
					{
						var copyPasteUtility = new CcwCopyPasteUtility
						{
							Pous = pous
						};
						e.Text = copyPasteUtility.AutoGenerateInstanceName(data);
					}
					else
					{
						e.Text = data;
					}
					// By this point e.Text has been set, so a failure while writing the handler's
					// messages to the output pane does not stop the paste. A
					// NullReferenceException also skips setting the focus flag.
					try
					{
						var panelMessage = string.Join("", ccwClipboardHandler.OutputMessages);
						if (!string.IsNullOrWhiteSpace(panelMessage))
						{
							OutputWindowUtility.WriteToGeneralOutputPane(panelMessage, true, true);
						}
						isMouseCursorMoveFlag = true;
					}
					catch(NullReferenceException)
					{
						return;
					}
					catch (Exception)
					{
						// ignored
					}
				}
			}
		}

		/// <summary>
		/// Pushes the text selection into the graphics before the base class raises its own
		/// notification.
		/// </summary>
		protected override void OnViewSelectionChanged(EditorViewSelectionEventArgs e)
		{
			TrackSelectioninGraphics(e.View);
			base.OnViewSelectionChanged(e);
		}

		/// <summary>
		/// Scrolls the text to the node of the first selected graphical element. The start offset
		/// is clamped to the snapshot end; for example, a start of 120 in a 100-character snapshot
		/// scrolls to offset 100.
		/// </summary>
		private void ScrollTextInput()
		{
			var acfExpressionPart = ldLanguageContainerView.ExpressionSelection.FirstOrDefault();
			if (acfExpressionPart == null)
			{
				return;
			}
			var instructionAstNode = GetAstNode(acfExpressionPart);
			if (instructionAstNode == null)
			{
				return;
			}
			var startOffset = instructionAstNode.StartOffset;
			if (startOffset == null)
			{
				return;
			}
			var st = startOffset;
			int et = base.ActiveView.CurrentSnapshot.SnapshotRange.EndOffset;
			int? lpoffset = (st < et) ? st : et;
			var position = base.ActiveView.CurrentSnapshot.OffsetToPosition((int)lpoffset);
			base.ActiveView.Scroller.ScrollIntoView(position, false);
		}
		/// <summary>
		/// Merges the parsed text into the graphics, then refreshes Parameters for the function
		/// nodes that are direct members of each rung. The wait cursor is cleared on both paths,
		/// and exceptions are rethrown to RefreshGraphicsByTimer.
		/// </summary>
		private void RefreshGraphics(ILLParseData parseData)
		{
			if (parseData == null)
			{
				return;
			}
			if (parseData.Ast == null)
			{
				return;
			}
			Mouse.OverrideCursor = Cursors.Wait;
			try
			{
				var root = (RungListAstNode)parseData.Ast;
				var text = parseData.Snapshot.Text;
				mergeRung.MergeAction(text, root);
				foreach (var rungAstNode in root.Members)
				{
					foreach (var instructionAstNode in rungAstNode.Members)
					{
						var funtionAstNode = instructionAstNode as FunctionAstNode;
						if (funtionAstNode != null)
							funtionAstNode.Parameters = pous.GetParameters(funtionAstNode.Name, funtionAstNode.Part);
					}
				}
			}
			catch
			{
				Mouse.OverrideCursor = null;
				throw;
			}
			Mouse.OverrideCursor = null;
		}

		private void TrackSelectioninGraphics(IEditorView view)
		{
			if (!isTrackTextSelectionChanged)return;
			if (selectionInProgress)return;
			selectionInProgress = true;
			try
			{
				// The lower of the two selection ends is used, so a selection made backwards reads
				// its token from the same place as one made forwards. Equal ends with a nonzero
				// length return without changes.
				var snapshotOffset = view.Selection.StartSnapshotOffset;
				var endSnapshotOffset=view.Selection.EndSnapshotOffset;
				int offset;
				if (view.Selection.Length == 0)
				{
					offset = snapshotOffset;
				}
				else if (endSnapshotOffset > snapshotOffset)
				{
					offset = snapshotOffset;
				}
				else if (endSnapshotOffset < snapshotOffset)
				{
					offset=endSnapshotOffset;
				}
				else
				{
					return;
				}
				var reader = endSnapshotOffset.Snapshot.GetReader(offset);
				if (reader == null)
				{
					return;
				}
				var token = reader.ReadToken();
				if (token == null)
				{
					return;
				}
				// Tokens with these ids are resolved to a single instruction node and select its
				// model part. The line is taken from endSnapshotOffset.
				if (token.Id == 11
					|| token.Id == 17
					|| token.Id == 12
					|| token.Id == 14
					|| token.Id == 13)
				{
					var exactNode = GetFunctionAstNode(endSnapshotOffset, token);
					if (exactNode != null && exactNode.Part != null)
					{
						ldDocument.SelectExpression(exactNode.Part);
						ldLanguageContainerView.ScrollControl.ScrollIntoView(exactNode.Part);
					}
				}
				else if (token.Id == -1 || token.Id == 2)
				{
					int row = token.EndPosition.Line;
					if (reader.IsAtSnapshotEnd)
					{
						if (token.StartPosition.Line == token.EndPosition.Line)
						{
							row++;
						}
					}
					var selectedRung = GetRung(row-1);
					if(selectedRung!=null)
					{
						ldDocument.SelectExpression(selectedRung);
						ldLanguageContainerView.ScrollControl.ScrollIntoView(selectedRung);	
					}
				}
				else
				{
					// Any other token selects the rung whose index equals the token's end line.
					var row = token.EndPosition.Line;

					var selectedRung = GetRung(row);
					if (selectedRung != null)
					{
						ldDocument.SelectExpression(selectedRung);
						ldLanguageContainerView.ScrollControl.ScrollIntoView(selectedRung);
					}
				}
			}
			finally
			{
				selectionInProgress = false;
			}
		}

		/// <summary>
		/// row counts only rung statements. A row at or beyond the rung count returns null.
		/// </summary>
		private IAcfRung GetRung(int row)
		{
			List<IAcfExpression> rungs=ldDocument.Statements.Where(x => x is IAcfRung).ToList();
			if (row<rungs.Count)
				return (IAcfRung) rungs[row];
			return null;
		}

		/// <summary>
		/// Finds the AST node for a graphical element. A branch is looked up through its first
		/// sub-branch, so SubBranches needs at least one entry.
		/// </summary>
		private InstructionAstNode GetAstNode(IAcfExpression shapeExpressionPart)
		{
			if(shapeExpressionPart == null)
			{
				return null;
			}
			var codeDocument = Document as ICodeDocument;
			var parseData = codeDocument.ParseData as ILLParseData;
			if (parseData == null)
			{
				return null;
			}
			var rungList = parseData.Ast as RungListAstNode;
			if (rungList == null)
			{
				return null;
			}
			if (!rungList.HasMembers)
			{
				return null;
			}
			InstructionAstNode astNode;
			if(shapeExpressionPart is IAcfBranch)
			{
				var branch = (IAcfBranch) shapeExpressionPart;
				var subBranch = branch.SubBranches[0];
				astNode = FindInstructionNodeFromAcfElement(rungList, subBranch);
			}
			else
			{
				astNode = FindInstructionNodeFromAcfElement(rungList, shapeExpressionPart);
			}
			return astNode;
		}

		private void TrackSelectioninText()
		{
			if (selectionInProgress)
			{
				return;
			}
			try
			{
				selectionInProgress = true;
				// The old selection is collapsed first. If no node is found, the range stays
				// default and nothing is selected.
				ActiveView.Selection.Collapse();
				TextRange range = new TextRange();
				var acfExpressionPart = ldLanguageContainerView.ExpressionSelection.FirstOrDefault();
				if (acfExpressionPart != null)
				{
					var instructionAstNode = GetAstNode(acfExpressionPart);
					if (instructionAstNode != null)
					{
						if (instructionAstNode.StartOffset != null)
						{
							if (instructionAstNode.EndOffset != null)
							{
								// For a rung, the range stops one character before EndOffset, so
								// offsets 10 to 25 select 10 to 24.
								if (instructionAstNode is RungAstNode)
								{
									range = new TextRange(instructionAstNode.StartOffset.Value,
										 instructionAstNode.EndOffset.Value - 1);
								}
								else
								{
									range = new TextRange(instructionAstNode.StartOffset.Value,
										 instructionAstNode.EndOffset.Value);
								}

								// A sub-branch's range ends at the end of its last child that is
								// not a nested SubBranchAstNode.
								if (acfExpressionPart is IAcfSubBranch)
								{
									var children =
										instructionAstNode.Children.LastOrDefault(
											x => x.GetType() != typeof(SubBranchAstNode));
									if (children != null)
									{
										if (children.EndOffset != null)
										{
											var lastEndoffset =
												instructionAstNode.Children.LastOrDefault(
													x => x.GetType() != typeof(SubBranchAstNode)).EndOffset;
											if (lastEndoffset != null)
											{
												range = new TextRange(instructionAstNode.StartOffset.Value, lastEndoffset.Value);
											}
										}
									}
								}
							}
						}
					}
				}
				if (range != default(TextRange))
					base.ActiveView.Selection.SelectRange(range);
			}
			finally
			{
				selectionInProgress = false;
			}
		}

		/// <summary>
		/// Depth-first search that matches Part by reference. Function nodes are leaves; branch,
		/// sub-branch and rung nodes are tested and then searched recursively. Other node types are
		/// skipped, and the first match in child order wins.
		/// </summary>
		private static InstructionAstNode FindInstructionNodeFromAcfElement(IAstNode node, IAcfExpressionPart expressionPart)
		{
			if (!node.HasChildren)
			{
				return null;
			}
			foreach (var child in node.Children)
			{
				var function = child as FunctionAstNode;
				if (function != null)
				{
					if (function.Part != expressionPart)
						continue;
					return function;
				}
				if (child is BranchAstNode || child is SubBranchAstNode)
				{
					var branch = (InstructionAstNode)child;
					if (branch.Part == expressionPart)
					{
						return child as InstructionAstNode;
					}
					var nodeTemp = FindInstructionNodeFromAcfElement(child, expressionPart);
					if (nodeTemp == null)
						continue;
					return nodeTemp;
				}
				var rung = child as RungAstNode;
				if (rung != null)
				{
					if (rung.Part == expressionPart)
					{
						return child as InstructionAstNode;
					}
					var nodeTemp = FindInstructionNodeFromAcfElement(child, expressionPart);
					if (nodeTemp != null)
					{
						return nodeTemp;
					}
				}
			}
			return null;
		}

		#region IDisposable
		bool disposed;

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Explicit disposal disposes both timers and unsubscribes from the theme and debugger
		/// services. A finalizer call only marks the object as disposed.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing)
			{
				refreshTimer.Dispose();
				statementsChangedTimer.Dispose();
				if (displayThemeManager != null)
				{
					displayThemeManager.ThemeChangedHandeler -= DisplayThemeChanged;
				}
				if (debuggerListener != null)
				{
					debuggerListener.OnDebugModeChanged -= OnDebugModeChanged;
				}
			}
			disposed = true;
		}
		~LdCodeEditor()
		{
			Dispose(false);
		}

		#endregion
	}
}
