/*
 * Parses the text form of a ladder body (rungs of contacts, coils, POU calls, jumps, returns and
 * branches placed on a grid) with a table-driven lexer and parser, and builds an
 * Isa5QLDLanguageContainer from it. OnReduce maps each grammar production to a reduce method. That
 * method reads the production's symbols by position and returns stack data, so elements are built
 * first, then chained into lists, grouped into branches and rungs, and finally placed between left
 * and right power rails in _qldContainer. Grid coordinates become text-buffer columns and lines.
 * Each rung shifts its statements by its own location and lays out branches cell by cell.
 * ValidateIAcfExpressions rejects wide branches, and FixAndReParse regenerates the source,
 * overwrites the document file and parses it again with a separate frame parser while the static
 * _secondParsing flag is set.
 */
#define CODE_ANALYSIS
namespace ZalveLia.ObviFen.Grammars.LDLanguageContainerParser {
	using System;
	using System.CodeDom.Compiler;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.IO;
	using System.Linq;
	using System.Text;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Ld;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Imperative;
	using ZalveLia.ObviFen.Control.Imperative.Ld;
    using ZalveLia.ObviFen.Core.Authoring;
    using ZalveLia.ObviFen.Utilities;
    using Oblelin.Parser;

	/// <summary>
	/// The parser needs a symbol table from the public constructor so that Context can resolve the
	/// owning POU. _secondParsing is static, so setting it in one instance also changes
	/// ValidateIAcfExpressions in every other instance until FixAndReParse resets it.
	/// </summary>
	public class LDLanguageContainerParser : AcfLanguageParser {
        public static readonly Size CellSize = new Size(1, 1);

        /// <summary>
        /// Shared by every parser instance. FixAndReParse sets it to true only while the frame
        /// parser runs and resets it afterwards. While it is true, ValidateIAcfExpressions reports
        /// success without checking anything.
        /// </summary>
        static bool _secondParsing = false;


        /// <summary>
        /// Set by opt_qld_body_0 or opt_qld_body_29B9 and read by the later bottom-detail
        /// reductions. FixAndReParse replaces it with the container produced by the reparse.
        /// </summary>
        private Isa5QLDLanguageContainer _qldContainer;
        private IAcfSymbolicElementTable _symbolsTable;
        private IAcfElement _context;

		/// <summary>
		/// Loads the generated DFA and lexer tables. It is private, so callers go through the
		/// public constructor, which also supplies the symbol table.
		/// </summary>
		private LDLanguageContainerParser() {
			InitDfaTable(LDLanguageContainerParserDataTable.GetDfaTable());
			InitLexer(LDLanguageContainerParserDataTable.GetLexTable());
		}

        /// <summary>
        /// Returns false as soon as a branch placed directly in a rung has more than two
        /// sub-branches, because SetBranchCore positions only sub-branches 0 and 1. Branches nested
        /// inside sub-branches are not inspected. QldContainer must already be set by a parse.
        /// </summary>
        public bool ValidateIAcfExpressions()
        {
            if (_secondParsing)
                return true;
            foreach (var rung in QldContainer.Statements.OfType<IAcfRung>())
            {
                if (rung != null && rung.Statements != null)
                {
                    foreach (IAcfBranch branch in rung.Statements.OfType<IAcfBranch>())
                    {
                        if (branch.SubBranches != null && branch.SubBranches.Count > 2)
                        {
                            return false;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Writes a prologue, the generator output (when that service exists) and an epilogue into
        /// a StringWriter, and overwrites the file named by document.Moniker with that text. It
        /// then clears the in-memory content so Load reads the file, and parses the reloaded text
        /// with a new StfFrameParser. Returns the result of Parse, or false when a cast finds no
        /// POU or document, when the content is empty, or when an exception was logged.
        /// </summary>
        [SuppressMessage("Microsoft.Design","CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool FixAndReParse()
        {
            bool ret = false;
            // Stays empty until the POU is found, so the error log names the POU only once that
            // step has been reached.
            string failedFile = "";
            Isa5QLDLanguageContainer qldContainer = this.QldContainer as Isa5QLDLanguageContainer;
            try
            {
                if (qldContainer != null && qldContainer.Context != null)
                {
                    Isa5PouBodyDocument document = qldContainer.Context.Document as Isa5PouBodyDocument;
                    if (document != null)
                    {
                        Isa5Pou pou = document.Parent as Isa5Pou;
                        if (pou != null)
                        {
                            failedFile = pou.Name;
                            // Can be null. In that case the file gets only the prologue and
                            // epilogue.
                            IIsa5SourceCodeGenerator generator = qldContainer.GetService(typeof(IIsa5SourceCodeGenerator)) as IIsa5SourceCodeGenerator;
                            IIsa5Pou parent = AcfPart.FindSubpart<IIsa5Pou>(qldContainer.Context);
                            if (parent != null)
                            {
                                using (StringWriter str_writer = new StringWriter())
                                {
                                    Isa5StfFrameGenerator.WritePrologue(
                                        parent.Kind, parent.Name, str_writer);
                                    if (generator != null)
                                        generator.Generate(generator, qldContainer, str_writer);
                                    Isa5StfFrameGenerator.WriteEpilogue(parent.Kind, str_writer);
                                    // FileInfo.Create creates or truncates the file, so its
                                    // previous contents are replaced by the generated text.
                                    FileInfo file_Info = new FileInfo(document.Moniker);
                                    using (FileStream fs = file_Info.Create())
                                    {
                                        using (StreamWriter writer = new StreamWriter(fs))
                                        {
                                            // TextWriter.Write(object) writes
                                            // str_writer.ToString(), which is the whole generated
                                            // text.
                                            writer.Write(str_writer);
                                            writer.Close();
                                        }
                                    }
                                    // We need to clear the content of the file otherwise it its not reloaded
                                    document.SetDocumentContent(null);
                                    document.IsInMemoryOnly = false;
                                }
                            }
                            // Now we can proceed with parsing
                            document.Load(document.Moniker);
                            // Runs even when no parent POU was found and nothing was written, so
                            // in that case the existing file contents are parsed.
                            var content = document.GetDocumentContent(pou, new FileInfo(document.Moniker));
                            if (!string.IsNullOrEmpty(content))
                            {
                                IAcfSymbolicElementTable stfSymbolsTable = pou.CreateSymbolicElementTable();
                                // We do that because we are using other instance of parser 
                                // and if its a qld, its going to be already parsed
                                _secondParsing = true;
                                // The frame parser gets a fresh symbol table from the POU and the
                                // POU's language, and parses the full reloaded text rather than
                                // this container alone.
                                Grammars.StfFrameParser.StfFrameParser stfParser = new ZalveLia.ObviFen.Grammars.StfFrameParser.StfFrameParser(stfSymbolsTable, pou.Language) { Text = content };
                                ret = stfParser.Parse();
                                // Keeps only the first language container, and only when it is a
                                // QLD container; otherwise _qldContainer becomes null. The
                                // replacement happens even when Parse returned false.
                                if (stfParser.StfContent != null && stfParser.StfContent.LangageContainers != null)
                                    _qldContainer = stfParser.StfContent.LangageContainers.FirstOrDefault() as Isa5QLDLanguageContainer;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from generation, file access or parsing are logged with the POU name
                // and swallowed, and ret keeps whatever value it had reached.
                Isa5Logger.Logger.Error("Unable to Fix And parse new data " + failedFile + " " + ex);
            }
            // Runs on every path, including after a caught exception, so later validations check
            // again.
            _secondParsing = false; // after the second parsing, we set that to false
            return ret;
        }

		/// <summary>
		/// Called once per reduction with the production index. Reduce methods fetch right-hand
		/// symbols by position through GetProductionItemData and GetProductionTokenData.
		/// Pass-through productions hand on their first item or token unchanged.
		/// </summary>
		protected override StackData OnReduce(int nProductionIndex)
                {
			// Default result for productions without a semantic value, that is 1 to 8 and any
			// index not listed.
			StackData data = new StackData();
			switch (nProductionIndex) {
			case 9:
				data = qld_bottom_detail_B344();
				break;
			case 10:
				data = qld_bottom_detail_2DA3();
				break;
			case 11:
				data = id_max_29C8();
				break;
			case 12:
				data = qld_empty_rungs_E8D3();
				break;
			case 13:
				data = qld_body_2E6D();
				break;
			case 14:
				data = opt_qld_body_0();
				break;
			case 15:
				data = opt_qld_body_29B9();
				break;
			case 16:
				data = qld_rung_equations_1329();
				break;
			case 17:
				data = qld_rung_equations_DDF3();
				break;
			case 18:
				data = qld_rung_equation_E660();
				break;
			case 19:
				data = GetProductionTokenData(0);
				break;
			case 20:
				data = qld_coords_E9C8();
				break;
			case 21:
				// An empty element list, the same shape that qld_elts_4DBB returns for a
				// non-expression element.
				data = new AcfListStackData();
				break;
			case 22:
				data = GetProductionItemData(0);
				break;
			case 23:
				data = qld_elts_4DBB();
				break;
			case 24:
				data = qld_elts_DC47();
				break;
			case 25:
				data = GetProductionItemData(0);
				break;
			case 26:
				data = GetProductionItemData(0);
				break;
			case 27:
				data = GetProductionItemData(0);
				break;
			case 28:
				data = GetProductionItemData(0);
				break;
			case 29:
				data = GetProductionItemData(0);
				break;
			case 30:
				data = GetProductionItemData(0);
				break;
			case 31:
				data = GetProductionItemData(0);
				break;
			case 32:
				data = GetProductionItemData(0);
				break;
			case 33:
				data = GetProductionItemData(0);
				break;
			case 34:
				data = GetProductionItemData(0);
				break;
			case 35:
				data = GetProductionItemData(0);
				break;
			case 36:
				data = GetProductionItemData(0);
				break;
			case 37:
				data = GetProductionItemData(0);
				break;
			case 38:
				data = GetProductionItemData(0);
				break;
			case 39:
				data = GetProductionItemData(0);
				break;
			case 40:
				data = GetProductionItemData(0);
				break;
			case 41:
				data = qld_elt_fb_95F0();
				break;
			case 42:
				data = GetProductionTokenData(0);
				break;
			case 43:
				data = GetProductionTokenData(0);
				break;
			case 44:
				data = GetProductionTokenData(0);
				break;
			case 45:
				data = GetProductionTokenData(0);
				break;
			case 46:
				data = GetProductionTokenData(0);
				break;
			case 47:
				data = GetProductionTokenData(0);
				break;
			case 48:
				data = GetProductionTokenData(0);
				break;
			case 49:
				data = opt_qld_desc_fb_params_0();
				break;
			case 50:
				data = opt_qld_desc_fb_params_D719();
				break;
			case 51:
				data = qld_desc_fb_params_A1E2();
				break;
			case 52:
				data = qld_desc_fb_params_B787();
				break;
			case 53:
				data = qld_desc_fb_param_1F7A();
				break;
			case 54:
				data = qld_elt_jmp_3039();
				break;
			case 55:
				data = qld_elt_ret_21AD();
				break;
			case 56:
				data = qld_branch_CFFD();
				break;
			case 57:
				data = qld_subbranches_3134();
				break;
			case 58:
				data = qld_subbranches_CAF6();
				break;
			case 59:
				data = qld_subbranch_CE2C();
				break;
			case 60:
				// Productions 60 to 63 differ only in the contact modifier, and 64 to 69 only in
				// the coil modifier, so one builder serves each group.
				data = qld_elt_io_xix(AcfContactModifier.OpenedContact);
				break;
			case 61:
				data = qld_elt_io_xix(AcfContactModifier.ClosedContact);
				break;
			case 62:
				data = qld_elt_io_xix(AcfContactModifier.PositiveTransitionSensingContact);
				break;
			case 63:
				data = qld_elt_io_xix(AcfContactModifier.NegativeTransitionSensingContact);
				break;
			case 64:
				data = qld_elt_io_otx(AcfCoilModifier.Coil);
				break;
			case 65:
				data = qld_elt_io_otx(AcfCoilModifier.NegatedCoil);
				break;
			case 66:
				data = qld_elt_io_otx(AcfCoilModifier.SetCoil);
				break;
			case 67:
				data = qld_elt_io_otx(AcfCoilModifier.ResetCoil);
				break;
			case 68:
				data = qld_elt_io_otx(AcfCoilModifier.PositiveTransitionSensingCoil);
				break;
			case 69:
				data = qld_elt_io_otx(AcfCoilModifier.NegativeTransitionSensingCoil);
				break;
			case 70:
				data = qld_elt_io_xil_8DA4();
				break;
			case 71:
				data = qld_elt_io_data_C73D();
				break;
			case 1:
				break;
			case 2:
				break;
			case 3:
				break;
			case 4:
				break;
			case 5:
				break;
			case 6:
				break;
			case 7:
				break;
			case 8:
				break;
			}
			return data;
		}

		/// <summary>
		/// Lazily takes the first AcfPou among the symbol table's symbols, which requires the table
		/// to be an AcfSymbolicElementTable. Stays null without a table, and the search repeats on
		/// each access while no AcfPou is found. Every factory call in the reduce methods receives
		/// this value.
		/// </summary>
		public IAcfElement Context {
			get {
				if (_context == null && _symbolsTable != null) {
					_context = (from sym_pou in     ((AcfSymbolicElementTable)_symbolsTable).Symbols.OfType<
					            AcfPou>()
					            select sym_pou).FirstOrDefault();
				}
				return _context;
			}
		}

		private void RepositionStatement(IAcfTextBufferLocationPart ownerLocation, IAcfExpression statement) {
            IAcfTextBufferLocationPartProvider acfTextBufferLocationPartProvider = statement;
            if (acfTextBufferLocationPartProvider != null) {
                IAcfTextBufferLocationPart acfTextBufferLocationPart = acfTextBufferLocationPartProvider.TextBufferLocation;
                acfTextBufferLocationPart.TextBufferColumn += ownerLocation.TextBufferColumn;
                acfTextBufferLocationPart.TextBufferLine += ownerLocation.TextBufferLine;

                if (statement is IAcfBranch) {
                    foreach (IAcfSubBranch acfSubBranch in ((IAcfBranch)statement).SubBranches) {
                        RepositionStatement(ownerLocation, acfSubBranch);
                    }
                }
                else if (statement is IAcfSubBranch) {
                    foreach (IAcfExpression expression in ((IAcfSubBranch)statement).Statements) {
                        RepositionStatement(ownerLocation, expression);
                    }
                }
                else if (statement is IAcfPouCall) {
                    foreach (IAcfArgument argument in ((IAcfPouCall)statement).Arguments) {
                        RepositionStatement(ownerLocation, argument);
                    }
                }
            }
        }

		/// <summary>
		/// Lays out a branch at expressionPoint. Sub-branch 0 is sized first, and the branch and
		/// that sub-branch record the point; sub-branch 1 is placed under it. Example: a first row
		/// with a contact and a coil (2×1) and a second row with one contact (1×1) give a 2×2
		/// branch, with the second row at Y+1.
		/// </summary>
		private void SetBranchCore(IAcfExpression expression, Point expressionPoint, ref int expressionWidth, ref int expressionHeight) {
			if (expression is IAcfBranch) 
			{
				expressionWidth = 0;
				expressionHeight = 0;
				IAcfBranch acfBranch = expression as IAcfBranch;
				var subBranches = acfBranch.SubBranches;
				var subBranchesLength = acfBranch.SubBranches.Count;
				int branch2Height = 0;
				int branch2Width = 0;
				// Indexing [0] assumes at least one sub-branch, which qld_branch_CFFD always adds.
				SetStatementCore(subBranches[0], expressionPoint, ref expressionWidth , ref expressionHeight);
				FillBranchCoreInformation(expression, expressionPoint);
				FillSubBranchCoreInformation(subBranches[0], expressionPoint);
				// An empty first sub-branch still takes one row, so the second sub-branch goes
				// below it rather than on the same row.
				if (subBranches[0].Statements.Count == 0) {
					expressionHeight ++;
				}
				// Sub-branches past index 1 get no position here; ValidateIAcfExpressions is what
				// reports those.
				if (subBranchesLength == 2) {
					SetStatementCore(subBranches[1], new Point(expressionPoint.X, expressionPoint.Y + expressionHeight), ref branch2Width, ref branch2Height);
					FillSubBranchCoreInformation(subBranches[1], new Point(expressionPoint.X, expressionPoint.Y + expressionHeight));
				}
				// The width is the wider of the two rows and the height is their sum.
				expressionWidth = Math.Max(expressionWidth, branch2Width);
				expressionHeight += branch2Height;
			}
                        }

		/// <summary>
		/// Places the statements left to right. Each one starts at the X reached so far; the width
		/// is the sum of their widths and the height is that of the tallest. Example: a contact
		/// (1×1) followed by a call with two inputs and one output (3×2) gives 4×2, with the call
		/// starting one cell to the right. Point is a struct, so the caller's point does not move.
		/// </summary>
		private void SetSubBranchCore(IAcfExpression expression, Point expressionPoint, ref int expressionWidth, ref int expressionHeight) {
			if (expression is IAcfSubBranch) {
				IAcfSubBranch acfSubBranch = expression as IAcfSubBranch;
				expressionWidth = 0;
				expressionHeight = 0;
				foreach (IAcfExpression statement in acfSubBranch.Statements) {
					int statementWidth = 0;
					int statementHeight = 0;
					SetStatementCore(statement, expressionPoint, ref statementWidth, ref statementHeight);
					expressionPoint.X += statementWidth;
					expressionWidth += statementWidth;
					expressionHeight = Math.Max(expressionHeight, statementHeight);
                }
            }
        }

		/// <summary>
		/// Sizes in cells: a contact, coil, jump or return is 1×1. A call is 3 wide and as tall as
		/// the larger of its input and output counts, so it is 0 tall with no arguments. Branches
		/// and sub-branches are sized recursively. Other expression types leave width and height as
		/// the caller passed them.
		/// </summary>
		private void SetStatementCore(IAcfExpression expression, Point expressionPoint, ref int expressionWidth, ref int expressionHeight) {
			if (expression is IAcfContact|| expression is IAcfCoil|| expression is IAcfJump || expression is IAcfReturn) {
				expressionWidth = 1;
				expressionHeight = 1;
			}
			if (expression is IAcfPouCall) {
				expressionWidth = 3;
				int nbInputs;
				int nbOutputs;
                GetPouCallParameters(expression as IAcfPouCall, out nbInputs, out nbOutputs);
				expressionHeight = Math.Max(nbInputs, nbOutputs);
			}
			if (expression is IAcfBranch) {
				SetBranchCore(expression, expressionPoint, ref expressionWidth, ref expressionHeight);
			}
			if (expression is IAcfSubBranch) {
				SetSubBranchCore(expression, expressionPoint, ref expressionWidth, ref expressionHeight);
            }
        }

		/// <summary>
		/// Passes the point to FillStatementCore of the Isa5QLDSubBranch that AcfPart.FindSubpart
		/// returns, and does nothing if it returns null. FillBranchCoreInformation below does the
		/// same for Isa5QLDBranch.
		/// </summary>
		private static void FillSubBranchCoreInformation(IAcfPart acfPart, Point pt) {
			Isa5QLDSubBranch acfSubBranch = AcfPart.FindSubpart<Isa5QLDSubBranch>(acfPart);
			if (acfSubBranch != null) {
				acfSubBranch.FillStatementCore(pt);
			}
		}

		private static void FillBranchCoreInformation(IAcfPart acfPart, Point pt) {
			Isa5QLDBranch acfBranch = AcfPart.FindSubpart<Isa5QLDBranch>(acfPart);
			if (acfBranch != null) {
				acfBranch.FillStatementCore(pt);
			}
		}

		/// <summary>
		/// Counts arguments by direction. An argument flagged as both input and output counts in
		/// both totals.
		/// </summary>
		private static void GetPouCallParameters(IAcfPouCall pouCall, out int nbInputs, out int nbOutputs) {
			nbInputs = 0; nbOutputs = 0;
			foreach ( IAcfArgument parameter in pouCall.Arguments) {
				if (parameter.IsInput) {
					nbInputs++;
				}
				if (parameter.IsOutput) {
					nbOutputs++;
				}
            }
		}

		/// <summary>
		/// The symbol table given here is the one Context searches for the owning POU.
		/// </summary>
		public LDLanguageContainerParser(IAcfSymbolicElementTable symbolsTable)
			: this() {
			_symbolsTable = symbolsTable;
		}

		/// <summary>
		/// Null until a body production is reduced; FixAndReParse may replace it.
		/// </summary>
		public IAcfStatementLanguageContainer QldContainer {
			get { return _qldContainer; }
		}

		/// <summary>Where the last parse stopped on a syntax error.</summary>
		public TErrorInfo Error { get; private set; }

		/// <summary>
		/// Stores the error info for Error and returns false, whatever bCanRecover says.
		/// </summary>
		protected override bool OnErrorStop(TErrorInfo ei, bool bCanRecover) {
			Error = ei;
			return false;
		}

		/// <summary>
		/// Drops the first two and last two characters and trims the rest: "(* Pump1 *)" gives
		/// "Pump1". Text of four characters or fewer gives an empty string.
		/// </summary>
		private static string TrimComment(string commentText) {
			if (commentText.Length > 4) {
				return commentText.Substring(2, commentText.Length - 4).Trim();
			} else {
				return string.Empty;
			}
		}

		/// <summary>
		/// The character index comes from the token; the column and line come from the grid point
		/// scaled by CellSize.
		/// </summary>
		private void RetrieveTokenLocation(AcfTokenStackData token, AcfPointStackData point, IAcfTextBufferLocationPart location) {
			location.TextBufferCharIndex = token.BufferIndex;
            location.TextBufferColumn = point.X * CellSize.Width;
            location.TextBufferLine = point.Y * CellSize.Height;
        }

        private static IAcfExpression CreateVariableAccessExpression(IAcfElement context, string textValue) {
			return Isa5QLDFactory.CreateVariableAccess(context, textValue);
        }

        private void RetreiveArgumentsLocation(Isa5PowerFlowPouCall pouCall)
        {
            Point start = new System.Drawing.Point(pouCall.TextBufferLocation.TextBufferColumn, pouCall.TextBufferLocation.TextBufferLine);

            // input arguments
			var inputList = pouCall.Arguments.Where(arg => arg.IsInput);
			RetreiveArgumentsLocation(start, inputList);

            // output arguments
			var outputList = pouCall.Arguments.Where(arg => arg.IsOutput);
			Point nextStart = new System.Drawing.Point(start.X + 2 * CellSize.Width, start.Y);
			RetreiveArgumentsLocation(nextStart, outputList);
            }

		/// <summary>
		/// Each argument gets the next row down, starting at baseLocation, in enumeration order.
		/// </summary>
		private void RetreiveArgumentsLocation(Point baseLocation, IEnumerable<IAcfArgument> arguments) {
			Point pt = baseLocation;
			foreach (IAcfArgument argument in arguments)
            {
				argument.TextBufferLocation.TextBufferColumn = pt.X;
				argument.TextBufferLocation.TextBufferLine = pt.Y;
                pt.Y += CellSize.Height;
			}
		}


        #region OnReduce Methods
        /// <summary>
        /// Stores the token text as the container's IdMax, or 0 when it is not an integer. This
        /// relies on a body reduction having set _qldContainer first.
        /// </summary>
        AcfTokenStackData qld_bottom_detail_B344()
        {
            AcfTokenStackData ret = (AcfTokenStackData)GetProductionItemData(0);
            int id;   
            if (!int.TryParse(ret.Text, out id))
                id = 0;
            _qldContainer.IdMax = id;
            return ret;
        }

        /// <summary>
        /// Passes on the fourth symbol (index 3) as the id value.
        /// </summary>
        AcfTokenStackData id_max_29C8()
        {
            return GetProductionTokenData(3);
        }

        AcfListStackData qld_bottom_detail_2DA3()
        {
            AcfListStackData _temp = (AcfListStackData)GetProductionItemData(0);
            if (_qldContainer != null && _qldContainer.Statements != null)
            {
                IAcfExpression ld = _qldContainer.Statements.FirstOrDefault(v => v is Isa5QLDLeftPowerRail);
                if (ld != null)
                {
                    foreach (AcfPartStackData<IAcfRung> rung in _temp.List)
                    {
                        IAcfRung r = rung.Part;
                        r.EN = ld;
                        IAcfTextBufferLocationPart rungLocation = r.TextBufferLocation;
                        if (rungLocation != null)
                        {
                            int rungLine = rungLocation.TextBufferLine;
                            int i = 0;
                            foreach (IAcfExpression statement in _qldContainer.Statements)
                            {
                                if (statement.TextBufferLocation != null)
                                {
                                    int statementLine = statement.TextBufferLocation.TextBufferLine;

                                    if (rungLine <= statementLine)
                                    {
                                        break;
                                    }
                                    i++;
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            if (i <= _qldContainer.Statements.Count)
                            {
                                _qldContainer.Statements.Insert(i, r);
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Passes on the empty-rung list, which is the second symbol.
        /// </summary>
        AcfListStackData qld_empty_rungs_E8D3()
        {
          return (AcfListStackData)GetProductionItemData(1);
        }

        /// <summary>
        /// The container built by opt_qld_body_0 or opt_qld_body_29B9 arrives as the fourth symbol.
        /// </summary>
        AcfPartStackData<IAcfLanguageContainer> qld_body_2E6D() {
            return (AcfPartStackData<IAcfLanguageContainer>)GetProductionItemData(3);
        }

		/// <summary>
		/// A body with no rungs gives an empty container without power rails. It is still stored so
		/// that later reductions can use it.
		/// </summary>
		AcfPartStackData<IAcfLanguageContainer> 
		opt_qld_body_0() {
			Isa5QLDLanguageContainer qldContainer = Isa5QLDFactory.CreateQLDLanguageContainer(Context);
            _qldContainer = qldContainer;
			return new AcfPartStackData<IAcfLanguageContainer>(qldContainer);
		}


		/// <summary>
		/// Builds the container as left rail, then the rungs in source order, then the right rail,
		/// and makes the left rail each rung's EN. qld_bottom_detail_2DA3 later inserts further
		/// rungs between these by line.
		/// </summary>
		AcfPartStackData<IAcfLanguageContainer>
		opt_qld_body_29B9() {
			Isa5QLDLanguageContainer qldContainer = Isa5QLDFactory.CreateQLDLanguageContainer(Context);
            AcfListStackData list = (AcfListStackData)GetProductionItemData(1);
			Isa5QLDLeftPowerRail ld = Isa5QLDFactory.CreateLeftPowerRail();
			Isa5QLDRightPowerRail rd = Isa5QLDFactory.CreateRightPowerRail();
			qldContainer.Statements.Add(ld);
			foreach (AcfPartStackData<IAcfRung> rungData in list.List) {
				IAcfRung rung = rungData.Part;
                qldContainer.Statements.Add(rung);
				rung.EN = ld;
            }
			qldContainer.Statements.Add(rd);
            _qldContainer = qldContainer;
			return new AcfPartStackData<IAcfLanguageContainer>(qldContainer);
		}

         /// <summary>
         /// Builds a POU call. Token 0 and the point give its location, symbol 2 the called POU
         /// name, symbol 3 the instance, and symbols 5 and 7 the input and output lists.
         /// </summary>
         AcfPartStackData<IAcfExpression> qld_elt_fb_95F0() {
			AcfTokenStackData fb_name = (AcfTokenStackData)GetProductionTokenData(0);
			AcfPointStackData loc = (AcfPointStackData)GetProductionItemData(1);
			AcfTokenStackData id = (AcfTokenStackData)GetProductionItemData(3);
			string instanceName = TrimComment(id.Text);
			int boxNb = 0;
			AcfTokenStackData fb_nama = (AcfTokenStackData)GetProductionItemData(2);
			string fb_text = TrimComment(fb_nama.Text);
			// Instance text that parses as an integer marks an automatic instance with that box
			// number, for example "(*3*)" gives BoxNumber 3 and no name. A parsed 0 still takes
			// the named path, with an empty name.
			if(int.TryParse(instanceName,out boxNb)) {
				instanceName = string.Empty;
			}
			AcfValueStackData<List<string[]>> inputs = (AcfValueStackData < List<string[]>>)GetProductionItemData(5);
			AcfValueStackData<List<string[]>> outputs = (AcfValueStackData < List<string[]>>)GetProductionItemData(7);
			Isa5PowerFlowPouCall acfLDPowerFlow = Isa5QLDFactory.CreatePowerFlowPouCall(Context);
			RetrieveTokenLocation(fb_name, loc, acfLDPowerFlow.TextBufferLocation);
			acfLDPowerFlow.CalledPouName = fb_text;
			if (boxNb == 0) {
				acfLDPowerFlow.InstanceName = instanceName;
			}
			else {
				acfLDPowerFlow.IsAutomaticInstance = true;
				acfLDPowerFlow.BoxNumber = boxNb;
			}
			// Inputs are added before outputs, and RetreiveArgumentsLocation then positions both
			// groups.
			acfLDPowerFlow.Arguments.AddRange(EnumParameters(Context, inputs.Value, true));
			acfLDPowerFlow.Arguments.AddRange(EnumParameters(Context, outputs.Value, false));
			RetreiveArgumentsLocation(acfLDPowerFlow);
			return new AcfPartStackData<IAcfExpression>(acfLDPowerFlow);
		}

		/// <summary>
		/// Lazy: each argument is created only when AddRange enumerates it. Each pair holds the
		/// parameter name and then the variable name.
		/// </summary>
		internal static IEnumerable<IAcfArgument> EnumParameters(IAcfElement context, IEnumerable<string[]> parametersAndVariables, bool isInput) {
			foreach (string[] parameterAndVariable in parametersAndVariables) {
				yield return EnumParameter(context, parameterAndVariable, isInput);
			}
		}

		internal static IAcfArgument EnumParameter(IAcfElement context, string[] parameterAndVariable, bool isInput) {
			// Element 0 names the parameter, and element 1 becomes a variable access in the same
			// context.
			return Isa5PouBodyFactory.CreateArgument(context, isInput, parameterAndVariable[0], CreateVariableAccessExpression(context, parameterAndVariable[1]));
		}

		/// <summary>
		/// When no parameter list is present, an empty list makes EnumParameters yield nothing.
		/// </summary>
		AcfValueStackData<List<string[]>>
		      opt_qld_desc_fb_params_0() {
			return new AcfValueStackData<List<string[]>>(new List<string[]>()); // empty
		}

		AcfValueStackData<List<string[]>>
		      opt_qld_desc_fb_params_D719() {
			return (AcfValueStackData<List<string[]>>)GetProductionItemData(0);
		}

		/// <summary>
		/// Starts a new list. qld_desc_fb_params_B787 then appends later parameters to this same
		/// list, reading position 2 and skipping the separator at position 1.
		/// </summary>
		AcfValueStackData<List<string[]>>
		      qld_desc_fb_params_A1E2() {
			List<string[]> list = new List<string[]>();
			AcfValueStackData<string[]> param = (AcfValueStackData<string[]>)GetProductionItemData(0);
			list.Add(param.Value);
			return new AcfValueStackData<List<string[]>>(list);
		}

		AcfValueStackData<List<string[]>>
		      qld_desc_fb_params_B787() {
			AcfValueStackData<List<string[]>> local_params = (AcfValueStackData<List<string[]>>)GetProductionItemData(0);
			AcfValueStackData<string[]> param = (AcfValueStackData<string[]>)GetProductionItemData(2);
			local_params.Value.Add(param.Value);
			return local_params;
		}

		/// <summary>
		/// The parameter name is cut at its first colon, so "(*IN:X*)" gives "IN". Symbol 1 holds
		/// the variable name.
		/// </summary>
		AcfValueStackData<string[]>
		      qld_desc_fb_param_1F7A() {
			AcfTokenStackData param = (AcfTokenStackData)GetProductionItemData(0);
			string paramName = TrimComment(param.Text);
			int colonPos = paramName.IndexOf(':');
			if (colonPos != -1) {
				paramName = paramName.Substring(0, colonPos);
			}
			AcfTokenStackData var = (AcfTokenStackData)GetProductionItemData(1);
			string varName = TrimComment(var.Text);
			return new AcfValueStackData<string[]>(new[] {
				paramName, varName
			});
		}

		/// <summary>
		/// The jump target is the trimmed text of symbol 2.
		/// </summary>
		AcfPartStackData<IAcfExpression>
		      qld_elt_jmp_3039() {
			AcfTokenStackData jmp = (AcfTokenStackData)GetProductionTokenData(0);
			AcfPointStackData loc = (AcfPointStackData)GetProductionItemData(1);
			AcfTokenStackData lbl = (AcfTokenStackData)GetProductionItemData(2);
			string labelName = TrimComment(lbl.Text);
			Isa5PowerFlowJump acfPFJump = Isa5QLDFactory.CreatePowerFlowJump(Context);
			RetrieveTokenLocation(jmp, loc, acfPFJump.TextBufferLocation);
            acfPFJump.LabelName          = labelName;
			return new AcfPartStackData<IAcfExpression>(acfPFJump);
		}

		AcfPartStackData<IAcfExpression>
		      qld_elt_ret_21AD() {
			AcfTokenStackData ret = (AcfTokenStackData)GetProductionTokenData(0);
			AcfPointStackData loc = (AcfPointStackData)GetProductionItemData(1);
			Isa5PowerFlowReturn acfPFReturn = Isa5QLDFactory.CreatePowerFlowReturn(Context);
			RetrieveTokenLocation(ret, loc, acfPFReturn.TextBufferLocation);
			return new AcfPartStackData<IAcfExpression>(acfPFReturn);
		}

		/// <summary>
		/// Symbol 1 holds the elements of the first sub-branch, which is built here. Symbol 2 holds
		/// the remaining, already-built sub-branches, appended after it in order, so every branch
		/// has at least one sub-branch.
		/// </summary>
		AcfPartStackData<IAcfExpression>
		      qld_branch_CFFD() {
			AcfListStackData qldSub1Elements = (AcfListStackData)GetProductionItemData(1);
			AcfListStackData qldSubBranches = (AcfListStackData)GetProductionItemData(2);
			
                Isa5QLDSubBranch sbr1 = Isa5QLDFactory.CreateSubbranch(Context);
			IAcfCollection<IAcfExpression> expressions = sbr1.Statements;
			foreach (AcfPartStackData<IAcfExpression> qldElement in qldSub1Elements.List) {
				expressions.Add(qldElement.Part);
			}

            Isa5QLDBranch branch = Isa5QLDFactory.CreateBranch(Context);
            {
                IAcfCollection<IAcfSubBranch> subbranches = branch.SubBranches;

                subbranches.Add(sbr1);

                foreach (AcfPartStackData<IAcfSubBranch> subbranch in qldSubBranches.List)
                {
                    subbranches.Add(subbranch.Part);
                }
                return new AcfPartStackData<IAcfExpression>(branch);
            }
		}


		AcfListStackData
		      qld_subbranches_3134() {
			AcfPartStackData<IAcfSubBranch> branch = (AcfPartStackData<IAcfSubBranch>)GetProductionItemData(0);
			return new AcfListStackData(new StackData[] {
				branch
			});
		}

		/// <summary>
		/// Extends the existing list in place, keeping sub-branches in source order.
		/// </summary>
		AcfListStackData
		      qld_subbranches_CAF6() {
			AcfListStackData branches = (AcfListStackData)GetProductionItemData(0);
			AcfPartStackData<IAcfSubBranch> branch = (AcfPartStackData<IAcfSubBranch>)GetProductionItemData(1);
			branches.List.Add(branch);
			return branches;
		}

		/// <summary>
		/// Symbol 1 holds the sub-branch's elements, which keep their EN links from qld_elts_DC47.
		/// </summary>
		AcfPartStackData<IAcfSubBranch>
		      qld_subbranch_CE2C() {
			GetProductionTokenData(0);
			AcfListStackData elements = (AcfListStackData)GetProductionItemData(1);
			Isa5QLDSubBranch subbranch = Isa5QLDFactory.CreateSubbranch(Context);
			IAcfCollection<IAcfExpression> expressions = subbranch.Statements;
			foreach (AcfPartStackData<IAcfExpression> expressionData in elements.List) {
				expressions.Add(expressionData.Part);
			}
			return new AcfPartStackData<IAcfSubBranch>(subbranch);
		}

		/// <summary>
		/// Symbol 1 is the list from qld_elt_io_data_C73D: position 0 is the grid point and
		/// position 1 the variable token. The contact reads the variable through Right, while
		/// qld_elt_io_otx gives coils theirs through Left.
		/// </summary>
		AcfPartStackData<IAcfExpression>
		      qld_elt_io_xix(AcfContactModifier modifier) {
			AcfTokenStackData token = GetProductionTokenData(0);
			AcfListStackData list = (AcfListStackData)GetProductionItemData(1);
			AcfPointStackData location = (AcfPointStackData)list.List[0];
			AcfTokenStackData ioToken = (AcfTokenStackData)list.List[1];
			string varName = TrimComment(ioToken.Text);
			IAcfExpression acfIO = CreateVariableAccessExpression(Context, varName);
			Isa5QLDContact acfContact = Isa5QLDFactory.CreateContact(Context, modifier);
			RetrieveTokenLocation(token, location, acfContact.TextBufferLocation);
			acfContact.Right = acfIO; // set right operand
            GetProductionTokenData(0);
			return new AcfPartStackData<IAcfExpression>(acfContact);

		}

		AcfPartStackData<IAcfExpression>
		      qld_elt_io_otx(AcfCoilModifier modifier) {
			AcfTokenStackData token = GetProductionTokenData(0);
			AcfListStackData list = (AcfListStackData)GetProductionItemData(1);
			AcfPointStackData location = (AcfPointStackData)list.List[0];
			AcfTokenStackData ioToken = (AcfTokenStackData)list.List[1];
			string varName = TrimComment(ioToken.Text);
			Isa5VariableAccess acfIO = Isa5QLDFactory.CreateVariableAccess(Context, varName);
			Isa5QLDCoil acfCoil = Isa5QLDFactory.CreateCoil(Context, modifier);
			RetrieveTokenLocation(token, location, acfCoil.TextBufferLocation);
			acfCoil.Left = acfIO;
            GetProductionTokenData(0);
			return new AcfPartStackData<IAcfExpression>(acfCoil);
		}

		/// <summary>
		/// Starts the rung list that qld_rung_equations_DDF3 extends in place.
		/// </summary>
		AcfListStackData qld_rung_equations_1329()
                {
			return new AcfListStackData(new StackData[] {
                GetProductionItemData(0)
			});
            }

		AcfListStackData
		      qld_rung_equations_DDF3() {
			AcfListStackData exprs = (AcfListStackData)GetProductionItemData(0);
			exprs.List.Add(GetProductionItemData(1));
			return exprs;
        }

		/// <summary>
		/// Builds a rung from symbol 0 (documentation), token 1 and point 2 (location), symbol 3
		/// (name) and symbol 5 (elements). Each element is added, shifted by the rung location,
		/// then laid out from X 1, row 0, with X advancing by each width. Example: a contact, a
		/// 2-wide branch and a coil get X 1, 2 and 4; only the branch records its point.
		/// </summary>
		AcfPartStackData<IAcfRung> qld_rung_equation_E660() {
			AcfTokenStackData doc = (AcfTokenStackData)GetProductionItemData(0);
			string rungDoc = TrimComment(doc.Text);
			AcfTokenStackData id_ = GetProductionTokenData(1);
			AcfPointStackData loc = (AcfPointStackData)GetProductionItemData(2);
			AcfTokenStackData name = (AcfTokenStackData)GetProductionItemData(3);
			string rungName = TrimComment(name.Text);

			Isa5QLDRung acfRung = Isa5QLDFactory.CreateRung(Context);
            IAcfTextBufferLocationPart startOfRungLocation = acfRung.TextBufferLocation;
            RetrieveTokenLocation(id_, loc, startOfRungLocation);
            // With CellSize 1, this equals the rung's grid Y.
            acfRung.StartOfRungYCoord = startOfRungLocation.TextBufferLine;
			acfRung.Documentation = rungDoc;
			acfRung.Name = rungName;

            AcfListStackData expressions = (AcfListStackData)GetProductionItemData(5);
            IAcfCollection<IAcfExpression> f_expressions = acfRung.Statements;
            int search_x_position = 1;
            int search_y_position = 0;
            foreach (AcfPartStackData<IAcfExpression> expression in expressions.List)
            {
                IAcfExpression exprPart = expression.Part;
                f_expressions.Add(exprPart);
                RepositionStatement(startOfRungLocation, exprPart);

                Point pt = new Point(search_x_position, search_y_position);
                int expressionWidth = 0;
                int expressionHeight = 0;
                SetStatementCore(expression.Part, pt, ref expressionWidth, ref expressionHeight);
                search_x_position += expressionWidth;

			}
			return new AcfPartStackData<IAcfRung>(acfRung);
		}


		/// <summary>
		/// Removes underscores and then parses, so "1_000" gives 1000. Null, empty or unparsable
		/// text gives 0.
		/// </summary>
		private static int ParseInteger(AcfTokenStackData token) {
			if (token == null || string.IsNullOrEmpty(token.Text)) {
				return 0;
            }
			StringBuilder textValue = new StringBuilder(token.Text.Length);
			foreach (string s0 in token.Text.Split('_') ) {
				textValue.Append(s0);
			}
			int value = 0;
			if (int.TryParse(textValue.ToString(), out value)) {
				return value;
			}
			return 0;
		}

		/// <summary>
		/// Symbols 1 and 3 hold the X and Y numbers, so "12" and "4" give (12,4).
		/// </summary>
		AcfPointStackData
		      qld_coords_E9C8() {
			AcfTokenStackData dimx = GetProductionTokenData(1);
			AcfTokenStackData dimy = GetProductionTokenData(3);
			return new AcfPointStackData(ParseInteger(dimx), ParseInteger(dimy));
		}

		/// <summary>
		/// A non-expression element, such as the AcfEmptyStackData from qld_elt_io_xil_8DA4, starts
		/// an empty list and never reaches a rung.
		/// </summary>
		AcfListStackData qld_elts_4DBB() {
			StackData expr = GetProductionItemData(0);
			if (expr is AcfPartStackData<IAcfExpression>) {
				return new AcfListStackData(new StackData[] {
					expr
					});
			}
			return new AcfListStackData();
		}

		/// <summary>
		/// Appends expressions in series: the new element's EN becomes the previous element's ENO,
		/// and the first element gets no EN here. Non-expression elements are dropped.
		/// </summary>
		AcfListStackData
		      qld_elts_DC47() {
			AcfListStackData elements = (AcfListStackData)GetProductionItemData(0);
			StackData element = GetProductionItemData(1);
			if (element is AcfPartStackData<IAcfExpression>) {
				if (elements.List.Any()) {
					AcfPartStackData<IAcfExpression> previous = (AcfPartStackData<IAcfExpression>)elements.List[elements.List.Count - 1];
					IAcfPowerFlowStatement prevPF = previous.Part as IAcfPowerFlowStatement;
					IAcfPowerFlowStatement pf = ((AcfPartStackData<IAcfExpression>)element).Part as IAcfPowerFlowStatement;
					pf.EN = prevPF.ENO;
				}
				elements.List.Add(element);
			}
			return elements;
		}

		/// <summary>
		/// Keeps all three symbols; the contact and coil builders read positions 0 and 1.
		/// </summary>
		AcfListStackData
		      qld_elt_io_data_C73D() {
			return new AcfListStackData(new StackData[] {
				GetProductionItemData(0), GetProductionItemData(1), GetProductionItemData(2)
			});
		}

		/// <summary>
		/// Yields no element, and qld_elts_4DBB and qld_elts_DC47 filter it out.
		/// </summary>
		StackData
		      qld_elt_io_xil_8DA4() {
			return new AcfEmptyStackData();
		}
        #endregion
        }
}
