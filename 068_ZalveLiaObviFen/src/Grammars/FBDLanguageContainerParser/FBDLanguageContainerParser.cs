/*
 * Parses a textual function block diagram into a language container. The base parser calls
 * OnReduce for each grammar production, and OnReduce sends it to a builder method that turns
 * tokens and child results into stack data: numbers, points, rectangles, boxes, links, text, and a
 * key-to-list dictionary of extra settings. Box and link lists grow as elements are reduced. The
 * container production then wires links to boxes, moves hidden-parameter values into POU call
 * arguments, and stores the built container in _fbdContainer. Later reductions and Parse change
 * that container: the extra settings, a missing IdMax, and scaling of all geometry.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;
    using Acf;
    using Acf.Control;
    using Acf.Control.Imperative;
    using Acf.Control.Imperative.Ld;
    using Acf.Core.Graphical;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Control.Imperative;
    using ZalveLia.ObviFen.Control.Imperative.Fbd;
    using Oblelin.Parser;
    using AcfStatus = ZalveLia.Acf.AcfElementStatus;
    
    /// <summary>
    /// Every builder reads its inputs by position within the production being reduced, through
    /// GetProductionItemData and GetProductionTokenData. Changing the grammar's symbol order
    /// therefore means changing those indexes here.
    /// </summary>
    public class FBDLanguageContainerParser : AcfLanguageParser
    {
        #region Variables Locales

        /// <summary>
        /// These four constants are the keys that FillFbdLanguageContainerWithOtherInfoFields looks
        /// for in the extra-settings dictionary. Keys are compared exactly, so case matters, and
        /// any other key is ignored.
        /// </summary>
        public const string EXECUTION_ORDER = "ExecutionOrder";
        public const string SCALING = "Scaling";
        public const string PARSED_FILE_FORMAT_VERSION = "Version";
        public const string CELLSIZE = "CellSize";

        /// <summary>
        /// This is the container built in fbd_container_8BC4, and nowhere else assigns it.
        /// id_max_E001, fbd_info_other_E96E and Parse all read it, so they depend on that reduction
        /// having already run.
        /// </summary>
        private Isa5FBDLanguageContainer _fbdContainer;
        /// <summary>
        /// Holds the last extra-settings dictionary reduced by fbd_info_other_E96E.
        /// </summary>
        private Dictionary<string, IList> _otherPartDictionnary;

        private readonly IAcfSymbolicElementTable _symbolsTable;
        private IAcfElement _context;

        /// <summary>
        /// The cell size and coordinate factor given to the constructor. They are passed to the
        /// container factory. Parse also compares the container's own factor with _coordinateFactor
        /// to tell whether the file carried its own scaling.
        /// </summary>
        private readonly Size _cellSize;
        private readonly Point _coordinateFactor;

        #endregion

        #region Constructeur

        /// <summary>
        /// Loads the DFA and lexer tables for this grammar. Both public constructors chain here, so
        /// each parser instance starts with the same tables.
        /// </summary>
        private FBDLanguageContainerParser():base()
        {
            InitDfaTable(FBDLanguageContainerParserDataTable.GetDfaTable());
            InitLexer(FBDLanguageContainerParserDataTable.GetLexTable());
        }

        /// <summary>
        /// Maps a production index to the builder for that production. result starts as
        /// AcfEmptyStackData.Empty, so indexes 1 to 11, index 38 and any index not listed all push
        /// the empty marker. Builders that test their child for Empty (fbd_elts_A8EA,
        /// fbd_elts_3B05) depend on this.
        /// </summary>
        protected override StackData OnReduce(int nProductionIndex)
        {
            StackData result = AcfEmptyStackData.Empty;
            switch (nProductionIndex)
            {
				case 12:
					result = id_max_E001();
					break;
				case 13:
					result = fbd_container_8BC4();
					break;
				case 21:
					result = opt_fbd_body_0();
					break;
				case 22:
					// For productions 22 and 23, the only child's data is passed up unchanged.
					result = GetProductionItemData(0);
					break;
				case 23:
					result = GetProductionItemData(0);
					break;
				case 24:
					result = fbd_elts_A8EA();
					break;
				case 25:
					result = fbd_elts_3B05();
					break;
				case 26:
					result = fbd_elt_869A();
					break;
				case 27:
					result = fbd_elt_224F();
					break;
				case 28:
					result = fbd_elt_xxxx();
					break;
				case 29:
					result = fbd_elt_xxxx();
					break;
				case 30:
					result = fbd_elt_xxxx();
					break;
				case 31:
					result = fbd_elt_xxxx();
					break;
				case 32:
					result = fbd_elt_xxxx();
					break;
				case 33:
					result = fbd_elt_xxxx();
					break;
				case 34:
					result = fbd_elt_xxxx();
					break;
				case 35:
					result = fbd_elt_xxxx();
					break;
				case 36:
					result = fbd_elt_xxxx();
					break;
				case 37:
					result = fbd_elt_C339();
					break;
				case 38:
					result = AcfEmptyStackData.Empty;
					break;
				case 39:
					result = id_xxxx();
					break;
				case 40:
					result = id_xxxx();
					break;
				case 43:
					result = fbd_xxxx_integer_pair_xxxx();
					break;
				case 44:
					result = fbd_integer_quattro_A21D();
					break;
				case 45:
					result = fbd_xxxx_integer_pair_xxxx();
					break;
				case 46:
					result = fbd_box_point_6FBA();
					break;
				case 47:
					result = fbd_box_size_4B2C();
					break;
				case 48:
					result = fbd_box_rect_803B();
					break;
				case 49:
					result = fbd_box_port_count_xxxx();
					break;
				case 50:
					result = fbd_box_port_count_xxxx();
					break;
				case 51:
					result = fbd_box_name_C879();
					break;
				case 52:
					result = fbd_box_name_E8B5();
					break;
				case 53:
					result = opt_fbd_alt_box_name_0();
					break;
				case 54:
					result = opt_fbd_alt_box_name_A620();
					break;
				case 55:
					result = opt_fbd_alt_box_name_81D9();
					break;
				case 56:
					result = opt_fbd_box_resname_0();
					break;
				case 57:
					result = opt_fbd_box_resname_0();
					break;
				case 58:
					result = opt_fbd_box_resname_AEA();
					break;
				case 59:
					result = opt_fbd_box_resname_119();
					break;
				case 63:
					result = fbd_box_spec_8F4B();
					break;
				case 64:
					result = fbd_named_box_spec_E9F0();
					break;
				case 65:
					result = fbd_pou_call_2999();
					break;
				case 66:
					result = fbd_value_B0E9();
					break;
				case 67:
					result = fbd_power_rail_728C();
					break;
				case 68:
					result = fbd_contact_8818();
					break;
				case 69:
					result = fbd_coil_2F57();
					break;
				case 70:
					result = fbd_jump_99B9();
					break;
				case 71:
					result = fbd_label_9099();
					break;
				case 72:
					result = fbd_return_873B();
					break;
				case 73:
					result = fbd_text_456();
					break;
				case 74:
					result = fbd_text_4DDC();
					break;
				case 75:
					// For production 75, the second child's data is passed up, so the items around
					// it contribute nothing.
					result = GetProductionItemData(1);
					break;
				case 76:
					result = fbd_link_point_CC86();
					break;
				case 77:
					result = fbd_link_point_list_1F12();
					break;
				case 78:
					result = fbd_link_point_list_7FE2();
					break;
				case 79:
					result = fbd_link_stroke_26DD();
					break;
				case 80:
					result = opt_fbd_link_stroke_0();
					break;
				case 81:
					result = opt_fbd_link_stroke_516A();
					break;
				case 84:
					result = fbd_link_CE2A();
					break;
				case 85:
					// Production 85 yields an empty string rather than Empty, so consumers that
					// cast to a string value still work when the text is missing.
					result = new AcfValueStackData<string>(string.Empty);
					break;
				case 86:
					result = opt_text_345A();
					break;
				case 87:
					result = info_other_0();
					break;
				case 89:
					result = fbd_info_other_E96E();
					break;
				case 90:
					result = other_part_list_DE3E();
					break;
				case 91:
					result = other_part_list_2DC1();
					break;
				case 92:
					result = other_part_2821();
					break;
				case 93:
					result = other_part_name_259F();
					break;
				case 94:
					result = other_part_value_82E4();
					break;
				case 95:
					result = other_part_value_31AB();
					break;
				case 96:
					result = other_part_value_AED7();
					break;
				case 97:
					result = other_part_value_FB13();
					break;
				case 98:
					result = other_part_value_8E94();
					break;
				case 99:
					result = other_part_value_5B3D();
					break;
				case 100:
					result = other_part_value_CF20();
					break;
				case 101:
					result = other_part_value_C737();
					break;
				case 102:
					result = integer_value_1EF8();
					break;
				case 103:
					result = text_value_C80D();
					break;
				case 104:
					result = real_value_ACD2();
					break;
				case 105:
					result = integer_point_7B2E();
					break;
				case 106:
					result = real_point_DD43();
					break;
				case 108:
					result = numeric_list_3450();
					break;
				case 110:
					result = real_list_6582();
					break;
				case 112:
					result = alpha_numeric_list_35D7();
					break;
				case 113:
					result = alpha_numeric_part_list_3A04();
					break;
				case 114:
					result = alpha_numeric_part_list_C19B();
					break;
				case 115:
					result = real_part_list_33A2();
					break;
				case 116:
					result = real_part_list_8EE9();
					break;
				case 117:
					result = numeric_part_list_C191();
					break;
				case 118:
					result = numeric_part_list_6DB5();
					break;
				case 119:
					result = real_EA2();
					break;
				case 120:
					result = numeric_322B();
					break;
				case 121:
					result = alpha_numeric_125B();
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
                case 9:
                    break;
                case 10:
                    break;
                case 11:
                    break;
            }
            return result;
        }

        /// <summary>
        /// Finds the context lazily: the first IAcfPou in the symbols table. The table is cast to
        /// the concrete AcfSymbolicElementTable, so any other IAcfSymbolicElementTable
        /// implementation makes this throw InvalidCastException. Once found, the POU is cached.
        /// While none is found, the property stays null and searches again on each read.
        /// </summary>
        public IAcfElement Context
        {
            get
            {
                if (_context == null && _symbolsTable != null)
                {
                    // The context is passed to the container factory and to argument creation in
                    // LinkBoxes.
                    _context = ((AcfSymbolicElementTable)_symbolsTable).Symbols.OfType<IAcfPou>().FirstOrDefault();
                }
                return _context;
            }
        }

        /// <summary>
        /// Only the seven-argument constructor sets the two prefixes. With the three-argument
        /// constructor they stay null.
        /// </summary>
        public string InputPrefix { get; private set; }

        public string OutputPrefix { get; private set; }

        /// <summary>
        /// OneGainName and CornerName control the special handling in fbd_named_box_spec_E9F0. That
        /// handling applies only when the two names are non-empty and different from each other.
        /// </summary>
        public string OneGainName { get; private set; }
        
        public string CornerName { get; private set; }
        
        /// <summary>
        /// Sets both OneGainName and CornerName from Isa5Operator.OneGainName. Because the names
        /// are then equal, fbd_named_box_spec_E9F0 applies neither the corner sizing nor the
        /// one-gain input fill when this constructor is used.
        /// </summary>
        public FBDLanguageContainerParser(Size cellSize, Point coordinateFactor, IAcfSymbolicElementTable symbolsTable)
            : this()
        {
            _cellSize = cellSize;
            _coordinateFactor = coordinateFactor;
            _symbolsTable = symbolsTable;
            OneGainName = Isa5Operator.OneGainName;
            CornerName = Isa5Operator.OneGainName;
        }

        /// <summary>
        /// The full constructor. The caller supplies the prefixes and the two special box names,
        /// which decide whether fbd_named_box_spec_E9F0 treats boxes with those names specially.
        /// </summary>
        public FBDLanguageContainerParser(
            Size cellSize, 
            Point coordinateFactor, 
            IAcfSymbolicElementTable symbolsTable, 
            string inputPrefix, 
            string outputPrefix, 
            string oneGainName, 
            string cornerName)
            : this()
        {
            _cellSize = cellSize;
            _coordinateFactor = coordinateFactor;
            _symbolsTable = symbolsTable;
            OutputPrefix = outputPrefix;
            InputPrefix = inputPrefix;
            OneGainName = oneGainName;
            CornerName = cornerName;
        }

		public IAcfStatementLanguageContainer FbdContainer
        {
            get { return _fbdContainer; }
        }

        /// <summary>Where the last parse stopped on a syntax error.</summary>
        public TErrorInfo Error { get; private set; }

        /// <summary>
        /// Records the error info so callers can read Error after a failed parse. It returns false
        /// regardless of bCanRecover.
        /// </summary>
        protected override bool OnErrorStop(TErrorInfo ei, bool bCanRecover)
        {
            Error = ei;
            return false;
        }

        public IAcfSymbolicElementTable SymbolsTable
        {
            get { return _symbolsTable; }
        }

        public Size CellSize
        {
            get { return _cellSize; }
        }

        public Point CoordinateFactor
        {
            get { return _coordinateFactor; }
        }
        #endregion

        #region Méthode

        /// <summary>
        /// Runs the base parse. On success it fills IdMax if the file gave none, then may rescale
        /// every rectangle and broken line by the coordinate factor. Scaling comes from the
        /// container when it exists (the file's Scaling entry, or the constructor value passed to
        /// the factory). A factor of (1,1) ends the method early because rescaling would change
        /// nothing.
        /// </summary>
        public override bool Parse()
        {
            var result = base.Parse();
            if (!result)
            {
                // After a failed parse the container is left untouched, and Error holds the
                // reason.
                return false;
            }
            // IdMax is still 0 when no id-max production set it. id_max_E001 writes 1 rather than
            // 0 for an unreadable value, so this branch runs only when that production was absent.
            if (_fbdContainer.IdMax == 0)
            {
                SecondChanceSetIdMax();
            }

            var languageContainer = FbdContainer as Isa5FBDLanguageContainer;

            var scaling = CoordinateFactor;
            bool isFileScalingToCheck = false;

            if (languageContainer != null)
            {
                scaling = languageContainer.CoordinateFactor;
                isFileScalingToCheck = languageContainer.IsScalingInFile;
            }

            #region Pass if Cell Size 1
            if (scaling == new Point(1, 1))
            {
                return true;
            }
            #endregion

            #region Detect file old
            // The file is treated as needing scaling straight away in two cases: its factor
            // differs from the constructor's, or it declared Scaling itself. Otherwise the box
            // sizes decide.
            bool bNewScalingDetected = scaling != CoordinateFactor || isFileScalingToCheck;
            if (!bNewScalingDetected)
            {

                int nCount = 0;
                int nMaxBoxes = 0;

                foreach (var stm in FbdContainer.Statements.OfType<IAcfRectangleProvider>())
                {
                    // Corner calls, power rails and Orr elements are left out of the count, so
                    // only ordinary boxes vote on whether the drawing is still at the unscaled
                    // size.
                    if (stm is IAcfCornerCall ||
                        stm is IAcfLeftPowerRail ||
                        stm is IAcfRightPowerRail ||
                        stm is IAcfOrr)
                    {

                    }
                    else
                    {
                        System.Drawing.Rectangle rr = stm.Bounds.Rect;
                        // A box counts as small when its height is under 12 or its width is under
                        // 48. These are the same minimums the rescaling below enforces.
                        if (rr.Height < 12 ||
                            stm.Bounds.Rect.Width < 4 * 12)
                        {
                            nCount++;
                        }
                        nMaxBoxes++;
                    }
                }

                #region More than 50% boxes of x2 size (Check only free parts)

                // A count above one half triggers rescaling. Example: 3 small boxes out of 5 gives
                // 0.6, which is above 0.5, so geometry is scaled. With no qualifying boxes, 0f/0f
                // is NaN, the comparison is false, and nothing is scaled.
                bNewScalingDetected = (float)nCount / (float)nMaxBoxes > 0.5;
                #endregion
            }
            #endregion

            if (bNewScalingDetected)
            {
                foreach (var stm in FbdContainer.Statements.OfType<IAcfRectangleProvider>())
                {
                    System.Drawing.Rectangle r = stm.Bounds.Rect;
                    // Position and size are multiplied by the factor, and size is clamped to at
                    // least 48 wide and 12 high. Example: rect (2,3,5,1) with factor (4,4) becomes
                    // (8,12,48,12), because 5*4=20 is raised to 48 and 1*4=4 is raised to 12.
                    stm.Bounds.Rect = new Rectangle(
                        r.X * scaling.X,
                        r.Y * scaling.Y,
                        Math.Max(r.Width * scaling.X, 12 * 4),
                        Math.Max(r.Height * scaling.Y, 12));
                }

                // Link routes are scaled with the same factor so they stay aligned with the boxes
                // they join. No minimum applies to points.
                foreach (var stm in FbdContainer.Statements.OfType<IAcfBrokenLineProvider>())
                {
                    var points = stm.BrokenLine.Points;
                    // The scaled points are built into a separate list before the original is
                    // cleared, because the query reads from that same list.
                    var resized = (from p in points
                                   select new AcfPoint(new Point(p.Pt.X * scaling.X, p.Pt.Y * scaling.Y))).ToList();
                    
                    stm.BrokenLine.Points.Clear();
                    stm.BrokenLine.Points.AddRange(resized);
                }
            }
            return true;
        }

		/// <summary>
        /// Methode permettant de calcule idMax si non renseigné lors lors du parsing
        /// 
        /// </summary>
        private void SecondChanceSetIdMax()
        {
            // The fallback IdMax is the largest text-buffer line among the statements. With no
            // statements, IdMax stays 0.
            var linesEnumerable = _fbdContainer.Statements.Select(statement => { return statement.TextBufferLocation.TextBufferLine; });
            if (linesEnumerable.Any())
            {
                _fbdContainer.IdMax = linesEnumerable.Max();
            }
        }

		private AcfEmptyStackData id_max_E001()
        {
            // The id is the sixth token of the production. A value that does not parse as an int
            // becomes 1, so IdMax is never left at 0 by this path.
            var input = (AcfTokenStackData)GetProductionTokenData(5);
            int id;
            if (!int.TryParse(input.Text, out id))
            {
                id = 1;
            }
            // This writes into the container, so the container production must already have been
            // reduced.
            _fbdContainer.IdMax = id;
            return AcfEmptyStackData.Empty;
        }
        
        /// <summary>
        /// Indexes boxes by Id so links can find their end boxes. Capacity is 1 + 2 × count, capped
        /// at 5000; for example, 10 boxes give 21. Two boxes with the same Id make Dictionary.Add
        /// throw ArgumentException.
        /// </summary>
        static Dictionary<int, Isa5FBDBoxStackData> CreateBoxIndex(List<Isa5FBDBoxStackData> boxes)
        {
            var boxesIndex = new Dictionary<int, Isa5FBDBoxStackData>(Math.Min(5000, 1 + (boxes.Count * 2)));
            foreach (var box in boxes)
            {
                boxesIndex.Add(box.Id, box);
            }
            return boxesIndex;
        }

        /// <summary>
        /// Each link looks up its from and to boxes in the index. LinkBoxes calls this before it
        /// reads link.FromBox and link.ToBox.
        /// </summary>
        void UpdateLinks(Dictionary<int, Isa5FBDBoxStackData> boxesIndex, List<Isa5FBDLinkStackData> links)
        {
            foreach (var link in links)
            {
                link.UpdateBoxes(boxesIndex);
            }
        }
        
        /// <summary>
        /// Orders points by Y ascending and then by X descending. Example: (5,2) against (3,2)
        /// gives 3-5 = -2, so the point with the larger X comes first. Equal points never compare
        /// as 0; the method returns 1 for them.
        /// </summary>
        private class LinkEndingPointComparer : IComparer<Point>
        {
            public int Compare(Point x, Point y)
            {
                #region y First
                
                if (x.Y < y.Y)
                {
                    return -1;
                }
                if (x.Y > y.Y)
                {
                    return 1;
                }
                #endregion
                
                #region x Last
                int result = y.X - x.X;
                if (result == 0)
                {
                    return 1;
                }
                return result;
                #endregion
            }
        }
        
        /// <summary>
        /// Goes through boxes in list order. It returns the Id of the first box whose rectangle
        /// sorts after boxRectangle under BoxRectangleComparer and that also has an entry in
        /// statementsBoxes. If there is none, it returns -1.
        /// </summary>
        static int FindNextBoxId(Rectangle boxRectangle, IList<Isa5FBDBoxStackData> boxes, Dictionary<int, LinkedListNode<IAcfExpression>> statementsBoxes)
        {
            foreach (var box in boxes)
            {
                if (BoxRectangleComparer.CompareRectangles(box.Bounds, boxRectangle) > 0)
                {
                    if (statementsBoxes.ContainsKey(box.Id))
                    {
                        return box.Id;
                    }
                }
            }
            return -1;
        }
        

        private class BoxRectangleComparer : IComparer<Rectangle>
        {
            /// <summary>
            /// Orders rectangles in reading order. First, a rectangle lying wholly above the other
            /// sorts first. When the two overlap vertically, the one further left (or with a
            /// smaller right edge) sorts first, and after that the smaller top. Example:
            /// (0,0,10,10) against (0,20,10,10) gives -1, because bottom 10 is less than top 20. It
            /// returns 0 only when the rectangles overlap vertically and share left, right and top.
            /// </summary>
            public static int CompareRectangles(Rectangle x, Rectangle y)
            {
                #region y Top First
                
                if (x.Bottom < y.Top)
                {
                    return -1;
                }
                if (x.Top > y.Bottom)
                {
                    return 1;
                }
                #endregion
                
                #region x Left Last
                // The left test runs before the right test. When a rectangle has a smaller left
                // edge but a larger right edge, it still sorts first.
                if (x.Left < y.Left || x.Right < y.Right)
                {
                    return -1;
                }
                if (x.Left > y.Left || x.Right > y.Right)
                {
                    return 1;
                }
                #endregion
                
                #region Same
                if (x.Top < y.Top)
                {
                    return -1;
                }
                if (x.Top > y.Top)
                {
                    return 1;
                }
                #endregion
                return 0;
            }
            
            public int Compare(Rectangle x, Rectangle y)
            {
                return CompareRectangles(x, y);
            }
        }

        /// <summary>
        /// Turns the parsed boxes and links into the container's ordered expression list. Box
        /// expressions come first, in box order, followed by link expressions. Hidden-parameter
        /// value boxes are left out of the list; their values go into arguments of the POU call
        /// that sits at the same top-left point.
        /// </summary>
        void LinkBoxes(List<Isa5FBDBoxStackData> boxes, List<Isa5FBDLinkStackData> links, LinkedList<IAcfExpression> expressions)
        {
            var boxesIndex = CreateBoxIndex(boxes);
            UpdateLinks(boxesIndex, links);
            #region hiddenBoxes
            // hiddenBoxes is a lazy query and is evaluated again on each Contains below. It picks
            // the value boxes marked @PAR in fbd_value_B0E9.
            var hiddenBoxes = boxes.OfType<Isa5FBDValueStackData>()
                .Where(value => value.StackDataValueKind == Isa5FBDValueStackData.ValueKind.ConstantHiddenParameter)
                .Cast<Isa5FBDBoxStackData>();
            #endregion

            #region boxes Add Blocks and Statements
            // POU calls are keyed by their top-left corner. If two calls share a point, the first
            // in box order is kept.
            var blocks = new Dictionary<Point, IAcfPouCall>();
            Dictionary<string, int> hiddenArguments = null;
            int hiddenParameterArgumentIndex = 0;
            IAcfPouCall targetedBlock = null;
            
            boxes.ForEach((box) =>
                          {
                              var expression = box.Statement;
                              var pouCall = expression as IAcfPouCall;
                              if (pouCall != null)
                              {
                                  var point = new Point(box.Bounds.X, box.Bounds.Y);
                                  if (!blocks.Keys.Contains(point))
                                  {
                                      blocks.Add(point, expression as IAcfPouCall);
                                  }
                              }

                              if (!hiddenBoxes.Contains(box)) // Normal
                              {
                                  expressions.AddLast(expression);
                              }
                              // A hidden @PAR input is matched to its POU call by top-left
                              // location. That call must already be in blocks, because an earlier
                              // box placed it there; otherwise the indexer throws
                              // KeyNotFoundException.
                              if (expression is Isa5ArgumentInput && hiddenBoxes.Contains(box))
                              {
                                  var location = new Point(box.Bounds.X, box.Bounds.Y);
                                  // When the target call changes, its hidden parameters are looked
                                  // up again and the counter restarts. Consecutive hidden inputs
                                  // for the same call fill that call's hidden parameters in order:
                                  // first input to the first hidden parameter, and so on.
                                  if (targetedBlock != blocks[location])
                                  {
                                      targetedBlock = blocks[location];
                                      hiddenArguments = FindHiddenArgument(targetedBlock);
                                      hiddenParameterArgumentIndex = 0;
                                  }

                                  if (targetedBlock != null && hiddenArguments.Any())
                                  {
                                      // The n-th hidden parameter name is taken by position from
                                      // the dictionary's keys. If the call already has an argument
                                      // with that name, it is reused. Otherwise a new argument is
                                      // created and inserted at the variable's index in the data
                                      // type.
                                      IAcfArgument argument = targetedBlock.Arguments.FirstOrDefault((a) => (a.Reference == hiddenArguments.Keys.ElementAt(hiddenParameterArgumentIndex)));
                                      if (argument == null)
                                      {
                                          argument = Isa5PouBodyFactory.CreateArgument(Context, true, hiddenArguments.Keys.ElementAt(hiddenParameterArgumentIndex), null);
                                          targetedBlock.Arguments.Insert(hiddenArguments.Values.ElementAt(hiddenParameterArgumentIndex), argument);
                                      }
                                      argument.Right = (expression as Isa5ArgumentInput).Right;
                                      hiddenParameterArgumentIndex++;
                                  }
                                  
                              }


                          });
            #endregion
            #region Links Add Statements
            
            // A link's statement is added only when both resolved end boxes produced statements.
            // Both ends are then marked IsUsedByAST. Links with a missing end are dropped from the
            // expression list.
            foreach (var link in links)
            {
                var expression = link.Statement;
                var from = link.FromBox;
                var to = link.ToBox;
                
                if (from.Statement != null && to.Statement != null)
                {
                    if (!from.IsUsedByAST)
                    {
                        from.IsUsedByAST = true;
                    }
                    expressions.AddLast(expression);
                    if (!to.IsUsedByAST)
                    {
                        to.IsUsedByAST = true;
                    }
                }
                
            }
            #endregion
        }



        /// <summary>
        /// Returns a name-to-index map of the in-out variables flagged Hidden in the called POU's
        /// data type, where the index is the variable's position among all variables. The data type
        /// comes from the call itself or, failing that, from a symbol lookup by called POU name. It
        /// returns an empty map when the call, the table or the type is missing, or when the type
        /// does not provide variables.
        /// </summary>
        private Dictionary<string, int> FindHiddenArgument(IAcfPouCall pouCall)
        {
            var hiddenParamIndexPositionList = new Dictionary<string, int>();
            if (pouCall != null && (this.SymbolsTable != null))
            {
                var dataTypeCritery = pouCall.DataType;
                var dataType = dataTypeCritery ?? this.SymbolsTable.Find<IAcfDataType>(pouCall.CalledPouName);
                if (dataType != null)
                {
                    var collProvider = dataType as IAcfVariableCollectionProvider;
                    if (collProvider != null)
                    {
                        var hiddenParameters = collProvider.Variables.Where((variable) => ((variable.Kind == AcfVariableKind.VarInOut) && (variable.Status.HasFlag(AcfStatus.Hidden)))).ToList();

                        hiddenParameters.ForEach(hidden => hiddenParamIndexPositionList.Add(hidden.Name, collProvider.Variables.IndexOf(hidden)));
                    }
                }
            }
            return hiddenParamIndexPositionList;
        }

		private AcfValueStackData<IAcfLanguageContainer> fbd_container_8BC4()
        {
            // Item 3 is the two-element [boxes, links] array built by the element productions. The
            // casts need element 0 to be a box list and element 1 to be a link list.
            var boxesAndLinks = (AcfValueStackData<IList[]>)GetProductionItemData(3);
            var boxes = (List<Isa5FBDBoxStackData>)boxesAndLinks.Value[0];
            var links = (List<Isa5FBDLinkStackData>)boxesAndLinks.Value[1];
            var expressions = new LinkedList<IAcfExpression>();
            LinkBoxes(boxes, links, expressions);
            // This sets _fbdContainer, which the later id-max and extra-settings reductions and
            // Parse write into.
            _fbdContainer = Isa5FBDFactory.CreateLanguageContainer(Context, _cellSize, _coordinateFactor, expressions);
            return new AcfValueStackData<IAcfLanguageContainer>(_fbdContainer);
        }

        /// <summary>
        /// These shared empty lists are returned by several builders. They must never be added to,
        /// which is why fbd_elts_A8EA copies its lists before fbd_elts_3B05 appends to them.
        /// </summary>
        private static readonly IList _emptyLinkList = new List<Isa5FBDLinkStackData>();
        private static readonly IList _emptyBoxList = new List<Isa5FBDBoxStackData>();
        private static readonly IList _emptyLabelList = new List<Isa5FBDLabelStackData>();
        private static readonly LinkEndingPointComparer _linkEndingPointComparer = new LinkEndingPointComparer();
        
		private AcfValueStackData<IList[]> opt_fbd_body_0()
        {
            return new AcfValueStackData<IList[]>(new[] { _emptyBoxList, _emptyLinkList });
        }

		/// <summary>
		/// Starts the element accumulator. Copying the first element's lists into new lists means
		/// later AddRange calls never touch the shared static empty lists or the single-item lists
		/// of another element.
		/// </summary>
		private AcfValueStackData<IList[]> fbd_elts_A8EA()
        {
            if (GetProductionItemData(0) == AcfEmptyStackData.Empty)
            {
                return new AcfValueStackData<IList[]>(new IList[0]);
            }
            var boxesAndLinks = (AcfValueStackData<IList[]>)GetProductionItemData(0);
            var boxes = new List<Isa5FBDBoxStackData>((IList<Isa5FBDBoxStackData>)boxesAndLinks.Value[0]);
            var links = new List<Isa5FBDLinkStackData>((IList<Isa5FBDLinkStackData>)boxesAndLinks.Value[1]);
            return new AcfValueStackData<IList[]>(new IList[] { boxes, links });
        }

		/// <summary>
		/// Left-recursive step. It appends the next element's boxes and links to the accumulator's
		/// lists in place and returns the same stack data. An Empty next element leaves the
		/// accumulator as it is.
		/// </summary>
		private AcfValueStackData<IList[]> fbd_elts_3B05()
        {
            var boxesAndLinks = (AcfValueStackData<IList[]>)GetProductionItemData(0);
            var boxes = (List<Isa5FBDBoxStackData>)boxesAndLinks.Value[0];
            var links = (List<Isa5FBDLinkStackData>)boxesAndLinks.Value[1];
            if (GetProductionItemData(1) == AcfEmptyStackData.Empty)
            {
                return boxesAndLinks;
            }
            var newBoxAndLinks = (AcfValueStackData<IList[]>)GetProductionItemData(1);
            boxes.AddRange((List<Isa5FBDBoxStackData>)newBoxAndLinks.Value[0]);
            links.AddRange((List<Isa5FBDLinkStackData>)newBoxAndLinks.Value[1]);
            return boxesAndLinks;
        }

		/// <summary>
		/// These element forms add neither boxes nor links.
		/// </summary>
		private AcfValueStackData<IList[]> fbd_elt_869A()
        {
            return new AcfValueStackData<IList[]>(new IList[] { _emptyBoxList, _emptyLinkList });
        }

		private AcfValueStackData<IList[]> fbd_elt_224F()
        {
            return new AcfValueStackData<IList[]>(new IList[] { _emptyBoxList, _emptyLinkList });
        }

		/// <summary>
		/// Used for every box-like element kind (productions 28 to 36). Each wraps its single box
		/// in a new one-item list and pairs it with no links.
		/// </summary>
		private AcfValueStackData<IList[]> fbd_elt_xxxx()
        {
            var boxStackData = (Isa5FBDBoxStackData)GetProductionItemData(0);
            var boxes = new List<Isa5FBDBoxStackData> { boxStackData };
            return new AcfValueStackData<IList[]>(new IList[] { boxes, _emptyLinkList });
        }
        
		private AcfValueStackData<IList[]> fbd_elt_C339()
        {
            var link = (Isa5FBDLinkStackData)GetProductionItemData(0);
            var links = new List<Isa5FBDLinkStackData> { link };
            return new AcfValueStackData<IList[]>(new IList[] { _emptyBoxList, links });
        }

		/// <summary>
		/// The identifier text from the first token, with surrounding whitespace removed.
		/// </summary>
		private AcfValueStackData<string> id_xxxx()
        {
            var id = (AcfTokenStackData)GetProductionTokenData(0);
            return new AcfValueStackData<string>(id.Text.Trim());
        }
        
        /// <summary>
        /// Reads the tokens at the given production positions as trimmed ints, using 0 for any that
        /// fails to parse. Example: tokens "(", " 3", ",", "x" with indexes 1, 3 give [3, 0].
        /// </summary>
        private AcfValueStackData<int[]> CreateIntegerValues(params int[] indexes)
        {
            var list = new List<int>(indexes.Length);
            foreach (var index in indexes)
            {
                var itData = (AcfTokenStackData)GetProductionTokenData(index);
                int value;
                if (!int.TryParse(itData.Text.Trim(), out value))
                {
                    value = 0;
                }
                list.Add(value);
            }
            return new AcfValueStackData<int[]>(list.ToArray());
        }
        

		/// <summary>
		/// For a pair, the numbers sit at positions 1 and 3, between the separator tokens.
		/// </summary>
		private AcfValueStackData<int[]> fbd_xxxx_integer_pair_xxxx()
        {
            return CreateIntegerValues(1, 3);
        }

		/// <summary>
		/// For four numbers, the values sit at the odd positions 1, 3, 5 and 7.
		/// </summary>
		private AcfValueStackData<int[]> fbd_integer_quattro_A21D()
        {
            return CreateIntegerValues(1, 3, 5, 7);
        }

		/// <summary>
		/// Builds a point from the pair found at item 2.
		/// </summary>
		private AcfValueStackData<Point> fbd_box_point_6FBA()
        {
            var point2D = (AcfValueStackData<int[]>)GetProductionItemData(2);
            return new AcfValueStackData<Point>(new Point(point2D.Value[0], point2D.Value[1]));
        }

		/// <summary>
		/// Builds a size from the pair found at item 2, width first.
		/// </summary>
		private AcfValueStackData<Size> fbd_box_size_4B2C()
        {
            var point2D = (AcfValueStackData<int[]>)GetProductionItemData(2);
            return new AcfValueStackData<Size>(new Size(point2D.Value[0], point2D.Value[1]));
        }

		/// <summary>
		/// Builds a rectangle from the point at item 0 and the size at item 2.
		/// </summary>
		private AcfValueStackData<Rectangle> fbd_box_rect_803B()
        {
            var location = (AcfValueStackData<Point>)GetProductionItemData(0);
            var dimention = (AcfValueStackData<Size>)GetProductionItemData(2);
            return new AcfValueStackData<Rectangle>(new Rectangle(location.Value, dimention.Value));
        }
        
		/// <summary>
		/// Port counts may be a pair or a quartet; fbd_box_spec_8F4B handles both lengths.
		/// </summary>
		private AcfValueStackData<int[]> fbd_box_port_count_xxxx()
        {
            return ((AcfValueStackData<int[]>)(GetProductionItemData(2)));
        }

		private AcfValueStackData<string> fbd_box_name_C879()
        {
            var name = (AcfTokenStackData)GetProductionTokenData(3);
            return new AcfValueStackData<string>(name.Text.Trim());
        }

		private AcfValueStackData<string> fbd_box_name_E8B5()
        {
            return new AcfValueStackData<string>(String.Empty);
        }

		private AcfValueStackData<string> opt_fbd_alt_box_name_0()
        {
            return new AcfValueStackData<string>(String.Empty);
        }

		private AcfValueStackData<string> opt_fbd_alt_box_name_A620()
        {
            return ((AcfValueStackData<string>)(GetProductionItemData(2)));
        }

		private AcfValueStackData<string> opt_fbd_alt_box_name_81D9()
        {
            var name = (AcfTokenStackData)GetProductionTokenData(2);
            return new AcfValueStackData<string>(name.Text.Trim());
        }

		/// <summary>
		/// Without a resource clause, both the POU name and the resource name are empty strings.
		/// Slot 0 is always the POU name and slot 1 the resource name.
		/// </summary>
		private AcfValueStackData<string[]> opt_fbd_box_resname_0()
        {
            return new AcfValueStackData<string[]>(new[] { String.Empty, String.Empty });
        }

		/// <summary>
		/// Only the resource name is given, so the POU-name slot stays empty.
		/// </summary>
		private AcfValueStackData<string[]> opt_fbd_box_resname_AEA()
        {
            var resName = (AcfTokenStackData)(GetProductionTokenData(2));
            return new AcfValueStackData<string[]>(new[] { String.Empty, resName.Text.Trim() });
        }

		private AcfValueStackData<string[]> opt_fbd_box_resname_119()
        {
            var pouName = (AcfTokenStackData)(GetProductionTokenData(2));
            var resName = (AcfTokenStackData)(GetProductionTokenData(4));
            return new AcfValueStackData<string[]>(new[] { pouName.Text.Trim(), resName.Text.Trim() });
        }

		/// <summary>
		/// Builds a box from its number token (0 if unreadable), its rectangle at item 4 and its
		/// port counts at item 6. fbd_elt_xxxx, LinkBoxes and the execution-order step all use this
		/// box.
		/// </summary>
		private Isa5FBDBoxStackData fbd_box_spec_8F4B()
        {
            var boxNumberToken = (AcfTokenStackData)GetProductionTokenData(1);
            int boxNumber;
            if (!int.TryParse(boxNumberToken.Text.Trim(), out boxNumber))
            {
                boxNumber = 0;
            }
            var boxRect = (AcfValueStackData<Rectangle>)GetProductionItemData(4);
            var boxportCount = (AcfValueStackData<int[]>)GetProductionItemData(6);
            int[] pc= boxportCount.Value;
            int pcc = pc.Length;

            // Port counts are mapped by how many values are present. With [a,b]: in=a, out=b,
            // con=0, macro=0. With [a,b,c,d]: con=a, macro=b, in=c, out=d. With three values, con
            // repeats pc[0]. With none, all four are 0.
            int inport = pcc < 1 ? 0 : (pcc == 4 ? pc[2] : pc[0]);
            int outport = pcc < 2 ? 0 : (pcc == 4 ? pc[3] : pc[1]);
            int conport = pcc < 3 ? 0 : pc[0];
            int macro = pcc < 4 ? 0 : pc[1];

            return new Isa5FBDBoxStackData(this, boxNumber, boxRect.Value, inport, outport, conport, macro);
        }
        
		/// <summary>
		/// Wraps a box with its name. The extra steps below apply only when the name matches
		/// CornerName or OneGainName, and only while those two names are non-empty and differ from
		/// each other.
		/// </summary>
		private Isa5FBDNamedBoxStackData fbd_named_box_spec_E9F0()
        {
            var boxSpec = (Isa5FBDBoxStackData)GetProductionItemData(0);
            var boxName = (AcfValueStackData<string>)GetProductionItemData(2);

            var result = new Isa5FBDNamedBoxStackData(boxSpec, boxName.Value);
            if (!string.IsNullOrEmpty(CornerName) && boxName.Value.Equals(CornerName) && !string.IsNullOrEmpty(OneGainName) && !OneGainName.Equals(CornerName))
            {
                result.SetCornerDefaultSize();
                
            }
            
            if (!string.IsNullOrEmpty(OneGainName) && boxName.Value.Equals(OneGainName) && !string.IsNullOrEmpty(CornerName) && !OneGainName.Equals(CornerName))
            {
                result.FillOneGainInput();
                
            }
            
            return result;
        }

		/// <summary>
		/// Combines a named box with the called POU name (item 3) and the optional POU and resource
		/// names (item 4) into a POU-call box.
		/// </summary>
		private Isa5FBDPouCallStackData fbd_pou_call_2999()
        {
            var boxSpec = (Isa5FBDNamedBoxStackData)GetProductionItemData(1);
            var pouName = (AcfValueStackData<string>)GetProductionItemData(3);
            var resNameStrings = (AcfValueStackData<string[]>)GetProductionItemData(4);
            return new Isa5FBDPouCallStackData(boxSpec, pouName.Value, resNameStrings.Value[0], resNameStrings.Value[1]);
        }

		private Isa5FBDValueStackData fbd_value_B0E9()
        {
            var boxSpec = (Isa5FBDNamedBoxStackData)GetProductionItemData(1);
            var test = (AcfTokenStackData)GetProductionTokenData(0);
            // The keyword match is exact and case-sensitive. "@PAR" marks a hidden parameter,
            // which LinkBoxes routes into a POU call argument instead of the expression list.
            // "@CST" marks a constant, and any other keyword gives a primary value.
            switch (test.Text)
            {
                case "@PAR":
                    return new Isa5FBDValueStackData(SymbolsTable, boxSpec, Isa5FBDValueStackData.ValueKind.ConstantHiddenParameter);
                case "@CST":
                    return new Isa5FBDValueStackData(SymbolsTable, boxSpec, Isa5FBDValueStackData.ValueKind.Constant);
                default:
                    return new Isa5FBDValueStackData(SymbolsTable, boxSpec, Isa5FBDValueStackData.ValueKind.Primary);
            }
        }

		private Isa5FBDPowerRailStackData fbd_power_rail_728C()
        {
            var lr = (AcfTokenStackData)GetProductionTokenData(0);
            var boxSpec = (Isa5FBDBoxStackData)GetProductionItemData(1);
            // The rail kind comes from the token's second character. L gives a left rail, R a
            // right rail, and anything else an Orr element.
            switch (lr.Text[1])
            {
                case 'L':
                case 'l':
                    return new Isa5FBDPowerRailStackData(boxSpec, Isa5FBDPowerRailStackData.PowerRailKind.Left);
                case 'R':
                case 'r':
                    return new Isa5FBDPowerRailStackData(boxSpec, Isa5FBDPowerRailStackData.PowerRailKind.Right);
                case 'O':
                case 'o':
                default:
                    return new Isa5FBDPowerRailStackData(boxSpec, Isa5FBDPowerRailStackData.PowerRailKind.Orr);
            }

        }

		private Isa5FBDContactStackData fbd_contact_8818()
        {
            var cType = (AcfTokenStackData)GetProductionTokenData(0);
            var boxSpec = (Isa5FBDNamedBoxStackData)GetProductionItemData(1);
            switch (cType.Text[3])
            {
                case 'D':
                case 'd':
                    return new Isa5FBDContactStackData(boxSpec, AcfContactModifier.OpenedContact);
                case 'I':
                case 'i':
                    return new Isa5FBDContactStackData(boxSpec, AcfContactModifier.ClosedContact);
                case 'N':
                case 'n':
                    return new Isa5FBDContactStackData(boxSpec, AcfContactModifier.NegativeTransitionSensingContact);
                case 'O':
                case 'o':
                case 'P':
                case 'p':
                default:
                    return new Isa5FBDContactStackData(boxSpec, AcfContactModifier.OpenedContact);
            }
        }

		private Isa5FBDCoilStackData fbd_coil_2F57()
        {
            var cType = (AcfTokenStackData)GetProductionTokenData(0);
            var boxSpec = (Isa5FBDNamedBoxStackData)GetProductionItemData(1);
            switch (cType.Text[3])
            {
                case 'D':
                case 'd':
                    return new Isa5FBDCoilStackData(boxSpec, AcfCoilModifier.Coil);
                case 'I':
                case 'i':
                    return new Isa5FBDCoilStackData(boxSpec, AcfCoilModifier.NegatedCoil);
                case 'S':
                case 's':
                    return new Isa5FBDCoilStackData(boxSpec, AcfCoilModifier.SetCoil);
                case 'R':
                case 'r':
                default:
                    return new Isa5FBDCoilStackData(boxSpec, AcfCoilModifier.ResetCoil);
            }

        }

		private Isa5FBDJumpStackData fbd_jump_99B9()
        {
            var goto_target = (Isa5FBDNamedBoxStackData)GetProductionItemData(1);
            return new Isa5FBDJumpStackData(goto_target);
        }

		private Isa5FBDLabelStackData fbd_label_9099()
        {
            var goto_target = (Isa5FBDNamedBoxStackData)GetProductionItemData(1);
            return new Isa5FBDLabelStackData(goto_target);
        }

		private Isa5FBDReturnStackData fbd_return_873B()
        {
            var content = (Isa5FBDBoxStackData)GetProductionItemData(1);
            return new Isa5FBDReturnStackData(content);
        }

		/// <summary>
		/// A text box with no text.
		/// </summary>
		private Isa5FBDBoxStackData fbd_text_456()
        {
            var boxSpec = (Isa5FBDBoxStackData)GetProductionItemData(1);
            return new Isa5FBDTextStackData(boxSpec, String.Empty);
        }

		private Isa5FBDTextStackData fbd_text_4DDC()
        {
            // The maximum length is read with int.Parse, not TryParse, so a non-numeric token
            // throws FormatException.
            var maxCharacterCountToken = (AcfTokenStackData)GetProductionTokenData(5);
            var maxCharacterCount = int.Parse(maxCharacterCountToken.Text.Trim());
            var boxSpec = (Isa5FBDBoxStackData)GetProductionItemData(1);
            var title = GetProductionItemData(7) as AcfValueStackData<string>;
            // When item 7 is not a string value, the text is empty. Longer text is cut to the
            // maximum; for example, a maximum of 5 turns "Hello world" into "Hello".
            var text = title == null ? String.Empty : title.Value;
            if (text.Length > maxCharacterCount)
            {
                text = text.Substring(0, maxCharacterCount);
            }
            return new Isa5FBDTextStackData(boxSpec, text);
        }

		private AcfValueStackData<Point> fbd_link_point_CC86()
        {
            // The coordinates are tokens 0 and 2, with the separator between them. An unreadable
            // coordinate becomes 0.
            var sx = (AcfTokenStackData)GetProductionTokenData(0);
            int x;
            if (!int.TryParse(sx.Text.Trim(), out x))
            {
                x = 0;
            }

            var sy = (AcfTokenStackData)GetProductionTokenData(2);
            int y;
            if (!int.TryParse(sy.Text.Trim(), out y))
            {
                y = 0;
            }
            return new AcfValueStackData<Point>(new Point(x, y));
        }

		private AcfValueStackData<IList<Point>> fbd_link_point_list_1F12()
        {
            var p = (AcfValueStackData<Point>)GetProductionItemData(0);
            return new AcfValueStackData<IList<Point>>(new List<Point> { p.Value });
        }
        
		/// <summary>
		/// Left-recursive step. Each new point is added to the first list in place, so the route
		/// keeps the order of the source.
		/// </summary>
		private AcfValueStackData<IList<Point>> fbd_link_point_list_7FE2()
        {
            var pp = (AcfValueStackData<IList<Point>>)GetProductionItemData(0);
            var p = (AcfValueStackData<Point>)GetProductionItemData(2);
            pp.Value.Add(p.Value);
            return pp;
        }
        
		private AcfValueStackData<IList<Point>> fbd_link_stroke_26DD()
        {
            return ((AcfValueStackData<IList<Point>>)(GetProductionItemData(3)));
        }

		/// <summary>
		/// With no stroke, the route is a new empty list, so link builders always receive a list
		/// and never null.
		/// </summary>
		private AcfValueStackData<IList<Point>> opt_fbd_link_stroke_0()
        {
            return new AcfValueStackData<IList<Point>>(new List<Point>());
        }
        
		private AcfValueStackData<IList<Point>> opt_fbd_link_stroke_516A()
        {
            return (AcfValueStackData<IList<Point>>)GetProductionItemData(0);
        }

		private Isa5FBDLinkStackData fbd_link_CE2A()
        {
            var no = (AcfTokenStackData)GetProductionTokenData(0);
            var endinps = (AcfValueStackData<int[]>)GetProductionItemData(14);
            var endouts = (AcfValueStackData<int[]>)GetProductionItemData(18);
            var route = (AcfValueStackData<IList<Point>>)GetProductionItemData(19);
            var bNegate = String.Compare(no.Text.Trim(), "@NOT", StringComparison.OrdinalIgnoreCase) == 0;
            var inps = endinps.Value;
            var outs = endouts.Value;
            var rt = route.Value;

            return new Isa5FBDLinkStackData(this, bNegate, inps[0], inps[1], outs[0], outs[1], rt);
        }

		private AcfValueStackData<string> opt_text_345A()
        {
            // The separators are the literal escape text backslash-r-backslash-n, a real CRLF, a
            // lone CR and a lone LF.
            var newLines = new string[4] { @"\r\n", "\r\n", "\r",  "\n"};
            var wholeText = (AcfTokenStackData)GetProductionTokenData(0);
            bool first = true;
            var lines = wholeText.Text.Split(newLines, Int32.MaxValue, StringSplitOptions.None)
                .SelectMany(line =>
                            {
                                // Any remaining two-character literal escape, backslash-r or
                                // backslash-n, is removed from the piece. Example: the text A,
                                // backslash, n, B is not split (its escape is not a separator) and
                                // becomes "AB".
                                var lineJump = line.IndexOf(@"\r");
                                lineJump = lineJump == -1 ? line.IndexOf(@"\n") : lineJump;

                                while (lineJump != -1)
                                {
                                    line = line.Substring(0, lineJump) + line.Substring(2 + lineJump);
                                    lineJump = line.IndexOf(@"\r");
                                    lineJump = lineJump == -1 ? line.IndexOf(@"\n") : lineJump;
                                }
                                // Every piece after the first is preceded by Environment.NewLine.
                                // So the text A, backslash-r-backslash-n, B becomes "A", a
                                // newline, then "B". The first flag lives in the closure, which
                                // works because the query is enumerated once, by ToArray.
                                var parts = first ? new[] { line } : new[] { Environment.NewLine, line };
                                first = false;
                                return parts;
                            });
            var txt = String.Concat(lines.ToArray());
            // The original token is attached to the result so that the text is linked to its
            // source token.
            return new AcfValueStackData<string>(txt)
                       {
                           Tokens =
                               {
                                   wholeText
                               }
                       };
        }
        
        /// <summary>
        /// Copies the known extra-settings entries into the container and ignores any other key.
        /// Scaling is read before Scaling is set from CoordinateFactor, so a file value takes
        /// effect. Scaling is set even when the key is absent, but only if the dictionary has at
        /// least one entry.
        /// </summary>
        static void FillFbdLanguageContainerWithOtherInfoFields(
            IDictionary<string, IList> otherDictionnary,
            Isa5FBDLanguageContainer languageContainer)
        {
            if (languageContainer == null || otherDictionnary == null || !otherDictionnary.Any())
                return;
            
            if (otherDictionnary.ContainsKey(EXECUTION_ORDER))
            {
                SetAcfExpressionsExecutionOrder(otherDictionnary[EXECUTION_ORDER], languageContainer);
            }

            if (otherDictionnary.ContainsKey(SCALING))
            {
                RetrieveScalingInformation(otherDictionnary[SCALING], languageContainer);
            }
            languageContainer.Scaling = new Size(languageContainer.CoordinateFactor.X, languageContainer.CoordinateFactor.Y);

            if (otherDictionnary.ContainsKey(PARSED_FILE_FORMAT_VERSION))
            {
                RetrieveParsedFileFormatVersion(otherDictionnary[PARSED_FILE_FORMAT_VERSION], languageContainer);
            }

            if (otherDictionnary.ContainsKey(CELLSIZE))
            {
                RetrieveCellSizeInformation(otherDictionnary[CELLSIZE], languageContainer);
            }

        }

        /// <summary>
        /// Turns the ordered list of box numbers into 1-based execution orders. Example: with list
        /// [7,3,9], the box numbered 3 gets order 2. Boxes missing from the list keep their order.
        /// IsManualExecutionOrder is set once the list and the statements are non-empty, even if no
        /// box number matches. Matching uses boxed int equality, so a list of strings or floats
        /// matches nothing.
        /// </summary>
        static void SetAcfExpressionsExecutionOrder(IList orderList, Isa5FBDLanguageContainer languageContainer)
        {
            if (orderList == null
                || orderList.Count == 0
                || languageContainer == null
                || languageContainer.Statements.Count == 0)
            {
                return;
            }

            languageContainer.IsManualExecutionOrder = true;
            foreach (var statement in languageContainer.Statements)
            {
                if (statement is IIsa5BoxNumber)
                {                    
                    var box = statement as IIsa5BoxNumber;
                    int boxNumber = box.BoxNumber;
                    if (orderList.Contains(boxNumber))
                    {                        
                        statement.ExecutionOrder = orderList.IndexOf(boxNumber) + 1;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the first element only when it is a Point. That becomes the container's coordinate
        /// factor, and IsScalingInFile is set, which makes Parse rescale without checking box
        /// sizes.
        /// </summary>
        static void RetrieveScalingInformation(IList orderList, Isa5FBDLanguageContainer languageContainer)
        {
            if (orderList != null && orderList.OfType<Point>().Any() && orderList[0] is Point)
            {
                var point = (Point)orderList[0];                
                languageContainer.CoordinateFactor = point;
                languageContainer.IsScalingInFile = true;                
            }
        }

        /// <summary>
        /// The first element, when it is a Point, becomes the container's cell size, with X as
        /// width and Y as height.
        /// </summary>
        static void RetrieveCellSizeInformation(IList orderList, Isa5FBDLanguageContainer languageContainer)
        {
            if (orderList != null && orderList.OfType<Point>().Any() && orderList[0] is Point)
            {
                var point = (Point)orderList[0];                
                languageContainer.CellSize = new Size(point.X, point.Y);
            }
        }

        /// <summary>
        /// The first element, when it is an int, becomes the container's format version.
        /// </summary>
        static void RetrieveParsedFileFormatVersion(IList orderList, Isa5FBDLanguageContainer languageContainer)
        {
            if (orderList != null && orderList.OfType<int>().Any() && orderList[0] is int)
            {
                var version = (int)orderList[0];
                languageContainer.Version = version;
            }
        }

		private AcfEmptyStackData info_other_0()
        {
            return AcfEmptyStackData.Empty;
        }
        
		/// <summary>
		/// Stores the parsed dictionary and applies it to the container. If the container has not
		/// been built yet, the fill method returns without changes.
		/// </summary>
		private AcfValueStackData<Dictionary<string, IList>> fbd_info_other_E96E()
        {
            var list = (AcfValueStackData<Dictionary<string, IList>>)GetProductionItemData(3);
            if (list != null)
            {
                _otherPartDictionnary = list.Value;

                FillFbdLanguageContainerWithOtherInfoFields(_otherPartDictionnary, _fbdContainer);
            }
            return null;
        }

		/// <summary>
		/// The first key/value pair starts a new dictionary. A pair with a null key or value gives
		/// no dictionary.
		/// </summary>
		private AcfValueStackData<Dictionary<string, IList>> other_part_list_DE3E()
        {
            var content = (AcfValueStackData<KeyValuePair<string, IList>>)GetProductionItemData(0);
            if (content != null)
            {
                var key = content.Value.Key;
                var value = content.Value.Value;
                if (key != null && value != null)
                {
                    return new AcfValueStackData<Dictionary<string, IList>>(new Dictionary<string, IList> { { key, value } });
                }
            }
            return null;
        }

		/// <summary>
		/// Pairs the name at item 0 with the value list at item 2, across the separator.
		/// </summary>
		private AcfValueStackData<KeyValuePair<string, IList>> other_part_2821()
        {
            var key = (AcfValueStackData<string>)GetProductionItemData(0);
            var value = (AcfValueStackData<IList>)GetProductionItemData(2);

            if (key != null && value != null)
            {
                var pair = new KeyValuePair<string, IList>(key.Value, value.Value);
                return new AcfValueStackData<KeyValuePair<string, IList>>(pair);
            }
            return null;
        }

		/// <summary>
		/// Adds each later pair to the dictionary that the first pair started. A repeated key makes
		/// Dictionary.Add throw ArgumentException.
		/// </summary>
		private AcfValueStackData<Dictionary<string, IList>> other_part_list_2DC1()
        {
            var dic = (AcfValueStackData<Dictionary<string, IList>>)GetProductionItemData(0);
            var content = (AcfValueStackData<KeyValuePair<string, IList>>)GetProductionItemData(1);
            if (content != null)
            {
                var key = content.Value.Key;
                var value = content.Value.Value;
                if (key != null && value != null)
                {
                    dic.Value.Add(key, value);
                }
            }
            return dic;
        }

		private AcfValueStackData<string> other_part_name_259F()
        {
            var tmp = (AcfTokenStackData)GetProductionTokenData(0);
            return new AcfValueStackData<string>(tmp.Text.Trim());
        }

		/// <summary>
		/// Each single value is wrapped in a one-item typed list, so every setting is an IList. The
		/// Retrieve helpers then test the type of element 0 (int, string, Point, PointF or float).
		/// </summary>
		private AcfValueStackData<IList> other_part_value_82E4()
        {
            var content = (AcfValueStackData<int>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<int> { content.Value });
        }

		private AcfValueStackData<IList> other_part_value_31AB()
        {
            var content = (AcfValueStackData<string>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<string> { content.Value });
        }

		private AcfValueStackData<IList> other_part_value_AED7()
        {
            var content = (AcfValueStackData<Point>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<Point> { content.Value });
        }

		private AcfValueStackData<IList> other_part_value_FB13()
        {
            var content = (AcfValueStackData<PointF>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<PointF> { content.Value });
        }

		private AcfValueStackData<IList> other_part_value_8E94()
        {
            var content = (AcfValueStackData<IList>)GetProductionItemData(0);
            return content;
        }

		private AcfValueStackData<IList> other_part_value_5B3D()
        {
            var content = (AcfValueStackData<IList>)GetProductionItemData(0);
            return content;
        }

		private AcfValueStackData<IList> other_part_value_CF20()
        {
            var startToken = (AcfTokenStackData)GetProductionTokenData(0);
            var content = (AcfValueStackData<float>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<float> { content.Value });
        }

		private AcfValueStackData<IList> other_part_value_C737()
        {
            var content = (AcfValueStackData<IList>)GetProductionItemData(0);
            return content;
        }

		private AcfValueStackData<int> integer_value_1EF8()
        {
            return ((AcfValueStackData<int>)(GetProductionItemData(2)));
        }

		private AcfValueStackData<string> text_value_C80D()
        {
            return ((AcfValueStackData<string>)(GetProductionItemData(2)));
        }

		private AcfValueStackData<float> real_value_ACD2()
        {
            return ((AcfValueStackData<float>)(GetProductionItemData(2)));
        }

		/// <summary>
		/// Builds an integer point from items 2 and 4; the outer items are delimiters.
		/// </summary>
		private AcfValueStackData<Point> integer_point_7B2E()
        {
            var left = (AcfValueStackData<int>)GetProductionItemData(2);
            var right = (AcfValueStackData<int>)GetProductionItemData(4);
            var result = new Point(left.Value, right.Value);
            return new AcfValueStackData<Point>(result);
        }
        
		/// <summary>
		/// Builds a real point from items 2 and 4 in the same way.
		/// </summary>
		private AcfValueStackData<PointF> real_point_DD43()
        {
            var left = (AcfValueStackData<float>)GetProductionItemData(2);
            var right = (AcfValueStackData<float>)GetProductionItemData(4);
            var result = new PointF(left.Value, right.Value);
            return new AcfValueStackData<PointF>(result);
        }

		private AcfValueStackData<IList> numeric_list_3450()
        {
            return ((AcfValueStackData<IList>)(GetProductionItemData(2)));
        }

		private AcfValueStackData<IList> real_list_6582()
        {
            return ((AcfValueStackData<IList>)(GetProductionItemData(2)));
        }

		private AcfValueStackData<IList> alpha_numeric_list_35D7()
        {
            return ((AcfValueStackData<IList>)(GetProductionItemData(2)));
        }

		private AcfValueStackData<IList> alpha_numeric_part_list_3A04()
        {
            var part = (AcfValueStackData<string>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<string> { part.Value });
        }

		/// <summary>
		/// Left-recursive step. Each new part is added to the first list in place.
		/// </summary>
		private AcfValueStackData<IList> alpha_numeric_part_list_C19B()
        {
            var list = (AcfValueStackData<IList>)GetProductionItemData(0);
            var part = (AcfValueStackData<string>)GetProductionItemData(2);
            list.Value.Add(part.Value);
            return list;
        }

		private AcfValueStackData<IList> real_part_list_33A2()
        {
            var part = (AcfValueStackData<float>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<float> { part.Value });
        }

		private AcfValueStackData<IList> real_part_list_8EE9()
        {
            var list = (AcfValueStackData<IList>)GetProductionItemData(0);
            var part = (AcfValueStackData<float>)GetProductionItemData(2);
            list.Value.Add(part.Value);
            return list;
        }

		private AcfValueStackData<IList> numeric_part_list_C191()
        {
            var part = (AcfValueStackData<int>)GetProductionItemData(0);
            return new AcfValueStackData<IList>(new List<int> { part.Value });
        }

		private AcfValueStackData<IList> numeric_part_list_6DB5()
        {
            var list = (AcfValueStackData<IList>)GetProductionItemData(0);
            var part = (AcfValueStackData<int>)GetProductionItemData(2);
            list.Value.Add(part.Value);
            return list;
        }

		/// <summary>
		/// float.TryParse without a format provider uses the current culture. Text that cannot be
		/// read gives 0.
		/// </summary>
		private AcfValueStackData<float> real_EA2()
        {
            var sText = (AcfTokenStackData)GetProductionTokenData(0);
            float value;
            if (!float.TryParse(sText.Text, out value))
            {
                value = 0f;
            }
            return new AcfValueStackData<float>(value);
        }

		/// <summary>
		/// int.TryParse is applied to the untrimmed token text. Unreadable text gives 0.
		/// </summary>
		private AcfValueStackData<int> numeric_322B()
        {
            var sText = (AcfTokenStackData)GetProductionTokenData(0);
            int value;
            if (!int.TryParse(sText.Text, out value))
            {
                value = 0;
            }
            return new AcfValueStackData<int>(value);
        }
        
		/// <summary>
		/// The token text is returned as it stands, without trimming.
		/// </summary>
		private AcfValueStackData<string> alpha_numeric_125B()
        {
            var text = (AcfTokenStackData)GetProductionTokenData(0);
            var value = text.Text;
            return new AcfValueStackData<string>(value);
        }

        #endregion
    }
}

#pragma warning restore 1591
