/*
 * Builds an SFC language container from text with a table-driven parser: the tables load first,
 * then the base parser calls OnReduce with a production index, and a handler per production builds
 * stack data from that production's items and tokens. Lists, qualifiers, code infos and graphical
 * infos pass upward until a step, transition or action element is reduced and its statement is
 * added to the shared container, except a transition named __GT0, which is held aside. After a
 * successful base parse, Parse adds actions that steps reference but the container lacks, updates
 * references from a fresh symbol table, then post-initializes the held transition.
 */
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class SfcLanguageContainerParser : AcfLanguageParser
    {
        /// <summary>
        /// Transition name that sfc_element_6C01 keeps out of the statement list and turns into
        /// _transitionGt0 instead.
        /// </summary>
        private const string TransitionGt0Name = "__GT0";
        /// <summary>
        /// Receives every reduced step, transition and action statement; only the symbol-table
        /// constructor creates it, so the parameterless constructor alone leaves it null.
        /// </summary>
        private readonly Isa5SfcLanguageContainer _sfcContainer;
        /// <summary>
        /// Stays null unless a transition named __GT0 is reduced; a later such transition replaces
        /// an earlier one, and Parse post-initializes whichever is held last.
        /// </summary>
        private Isa5SfcTransitionGt0StackData _transitionGt0;
        /// <summary>
        /// Passed to the action body and Boolean info stack data, and the source from which Context
        /// picks its element.
        /// </summary>
        private readonly IAcfSymbolicElementTable _symbolTable;
        /// <summary>
        /// Cache behind Context; filled on first successful lookup.
        /// </summary>
        private IAcfElement _context;


        /// <summary>
        /// Loads the DFA and lexer tables; every other constructor chains here first so the tables
        /// exist before any parse.
        /// </summary>
        public SfcLanguageContainerParser()
        {
            // Initialize the inherited Tables.
            InitDfaTable(SfcLanguageContainerParserDataTable.GetDfaTable());
            InitLexer(SfcLanguageContainerParserDataTable.GetLexTable());
        }

        /// <summary>
        /// Never asks the base parser to abort.
        /// </summary>
        protected override bool UserAbort()
        { return false; }

        /// <summary>
        /// Maps each production index reported at a reduction to its handler; the handler reads the
        /// production's items, so it must run while that production is current. An index without a
        /// case yields AcfEmptyStackData.Empty, which is also what the placeholder productions
        /// return.
        /// </summary>
        protected override StackData OnReduce(int nProductionIndex)
        {
            StackData NewNTData = AcfEmptyStackData.Empty;

            switch (nProductionIndex)
            {
                case 1:
                    NewNTData = Start_94AF();
                    break;
                case 2:
                    NewNTData = bom_opt_0();
                    break;
                case 3:
                    NewNTData = bom_opt_710C();
                    break;
                case 4:
                    NewNTData = sfc_network_AF15();
                    break;
                case 5:
                    NewNTData = sfc_network_AFEE();
                    break;
                // Indices 6 to 9 reduce network elements; these are the only reductions that add
                // statements to the container.
                case 6:
                    NewNTData = sfc_element_1BC3();
                    break;
                case 7:
                    NewNTData = sfc_element_70D4();
                    break;
                case 8:
                    NewNTData = sfc_element_6C01();
                    break;
                case 9:
                    NewNTData = sfc_element_FA0E();
                    break;
                case 10:
                    NewNTData = initial_step_F943();
                    break;
                case 11:
                    NewNTData = step_A395();
                    break;
                case 12:
                    NewNTData = transition_786B();
                    break;
                case 13:
                    NewNTData = action_associations_opt_0();
                    break;
                case 14:
                    NewNTData = action_associations_opt_1B87();
                    break;
                case 15:
                    NewNTData = action_associations_A45C();
                    break;
                case 16:
                    NewNTData = action_associations_31DB();
                    break;
                case 17:
                    NewNTData = action_association_B03D();
                    break;
                case 18:
                    NewNTData = feedback_names_opt_0();
                    break;
                case 19:
                    NewNTData = feedback_names_opt_BBBA();
                    break;
                case 20:
                    NewNTData = feedback_names_BD31();
                    break;
                case 21:
                    NewNTData = feedback_names_781B();
                    break;
                case 22:
                    NewNTData = action_93D1();
                    break;
                case 23:
                    NewNTData = action_body_opt_0();
                    break;
                case 24:
                    NewNTData = action_body_opt_103B();
                    break;
                case 25:
                    NewNTData = action_body_2957();
                    break;
                case 26:
                    NewNTData = action_body_345A();
                    break;
                case 27:
                    NewNTData = action_body_E9F1();
                    break;
                case 28:
                    NewNTData = code_infos_564C();
                    break;
                case 29:
                    NewNTData = code_infos_9F1();
                    break;
                case 30:
                    NewNTData = code_info_7A5E();
                    break;
                case 31:
                    NewNTData = code_info_F6A2();
                    break;
                case 32:
                    NewNTData = code_info_9149();
                    break;
                case 33:
                    NewNTData = code_info_F2AD();
                    break;
                case 34:
                    NewNTData = code_info_9379();
                    break;
                case 35:
                    NewNTData = transition_condition_11A1();
                    break;
                case 36:
                    NewNTData = transition_condition_3A();
                    break;
                case 37:
                    NewNTData = action_qualifier_4E();
                    break;
                case 38:
                    NewNTData = action_qualifier_52();
                    break;
                case 39:
                    NewNTData = action_qualifier_53();
                    break;
                case 40:
                    NewNTData = action_qualifier_50();
                    break;
                case 41:
                    NewNTData = action_qualifier_2920();
                    break;
                case 42:
                    NewNTData = action_qualifier_2921();
                    break;
                case 43:
                    NewNTData = action_qualifier_4C9C();
                    break;
                case 44:
                    NewNTData = timed_qualifier_4C();
                    break;
                case 45:
                    NewNTData = timed_qualifier_44();
                    break;
                case 46:
                    NewNTData = timed_qualifier_2ABD();
                    break;
                case 47:
                    NewNTData = timed_qualifier_231F();
                    break;
                case 48:
                    NewNTData = timed_qualifier_2AC5();
                    break;
                case 49:
                    NewNTData = feedback_name_90EE();
                    break;
                case 50:
                    NewNTData = action_time_B7EC();
                    break;
                case 51:
                    NewNTData = action_time_90EE();
                    break;
                case 52:
                    NewNTData = step_names_opt_0();
                    break;
                case 53:
                    NewNTData = step_names_opt_6A7A();
                    break;
                case 54:
                    NewNTData = step_names_opt_55EA();
                    break;
                case 55:
                    NewNTData = step_name_or_group_6A7A();
                    break;
                case 56:
                    NewNTData = step_name_or_group_55EA();
                    break;
                case 57:
                    NewNTData = step_name_group_2774();
                    break;
                case 58:
                    NewNTData = step_name_or_group_comma_C9A8();
                    break;
                case 59:
                    NewNTData = step_name_or_group_commas_C0E6();
                    break;
                case 60:
                    NewNTData = step_name_or_group_commas_836B();
                    break;
                case 61:
                    NewNTData = step_name_opt_3A26();
                    break;
                case 62:
                    NewNTData = step_name_opt_6A7A();
                    break;
                case 63:
                    NewNTData = step_name_FB7D();
                    break;
                case 64:
                    NewNTData = action_name_FB7D();
                    break;
                case 65:
                    NewNTData = variable_name_FB7D();
                    break;
                case 66:
                    NewNTData = coord_42F8();
                    break;
                case 67:
                    NewNTData = coords_7329();
                    break;
                case 68:
                    NewNTData = coords_C893();
                    break;
                case 69:
                    NewNTData = from_47DE();
                    break;
                case 70:
                    NewNTData = to_6505();
                    break;
                case 71:
                    NewNTData = from_opt_0();
                    break;
                case 72:
                    NewNTData = from_opt_FEFE();
                    break;
                case 73:
                    NewNTData = from_opt_D9FE();
                    break;
                case 74:
                    NewNTData = to_opt_0();
                    break;
                case 75:
                    NewNTData = to_opt_3BCB();
                    break;
                case 76:
                    NewNTData = boo_info_C169();
                    break;
                case 77:
                    NewNTData = coord_info_5FA4();
                    break;
                case 78:
                    NewNTData = jump_info_8EC4();
                    break;
                case 79:
                    NewNTData = link_info_891C();
                    break;
                case 80:
                    NewNTData = or_div_info_11D9();
                    break;
                case 81:
                    NewNTData = or_conv_info_1060();
                    break;
                case 82:
                    NewNTData = or_conv_connect_info_9388();
                    break;
                case 83:
                    NewNTData = and_div_info_E829();
                    break;
                case 84:
                    NewNTData = and_conv_info_BB50();
                    break;
                case 85:
                    NewNTData = il_info_B94B();
                    break;
                case 86:
                    NewNTData = st_info_D001();
                    break;
                case 87:
                    NewNTData = qld_info_CC6D();
                    break;
                case 88:
                    NewNTData = sfc_info_54BB();
                    break;
                case 89:
                    NewNTData = comment_info_8074();
                    break;
                case 90:
                    NewNTData = priority_info_1AAC();
                    break;
                case 91:
                    NewNTData = comment_body_E9F1();
                    break;
                case 92:
                    NewNTData = comment_body_767E();
                    break;
                case 93:
                    NewNTData = comment_opt_0();
                    break;
                case 94:
                    NewNTData = comment_opt_E9F1();
                    break;
                case 95:
                    NewNTData = comment_opt_345A();
                    break;
                case 97:
                    NewNTData = language_body_345A();
                    break;
                case 98:
                    NewNTData = graphical_info_3D8C();
                    break;
                case 99:
                    NewNTData = graphical_info_7687();
                    break;
                case 100:
                    NewNTData = graphical_info_23DF();
                    break;
                case 101:
                    NewNTData = graphical_info_CF8C();
                    break;
                case 102:
                    NewNTData = graphical_info_C8BD();
                    break;
                case 103:
                    NewNTData = graphical_info_C29A();
                    break;
                case 104:
                    NewNTData = graphical_info_A14();
                    break;
                case 105:
                    NewNTData = graphical_info_BC55();
                    break;
                case 106:
                    NewNTData = language_info_4D4B();
                    break;
                case 107:
                    NewNTData = language_info_3FA6();
                    break;
                case 108:
                    NewNTData = language_info_B1B8();
                    break;
                case 109:
                    NewNTData = language_info_7C74();
                    break;
                case 110:
                    NewNTData = language_info_A01();
                    break;
                case 111:
                    NewNTData = id_max_info_151F();
                    break;
            } // switch
            return NewNTData;
        }

        /// <summary>
        /// Tokens need nothing on acceptance, because handlers read token text at reduction time
        /// through GetProductionTokenData.
        /// </summary>
        protected override void OnAcceptToken(int nTokenIndex, TextInfo ti)
        { }

        /// <summary>
        /// Keeps the error for callers and returns true only when the base parser reports that
        /// recovery isn't possible.
        /// </summary>
        protected override bool OnErrorStop(TErrorInfo ei, bool bCanRecover)
        {
            Error = ei;
            return !bCanRecover;
        }

        /// <summary>Where the last parse stopped on a syntax error.</summary>
        public TErrorInfo Error { get; private set; }

        /// <summary>
        /// First AcfPou among the symbol table's symbols, cached once found; with no table, or no
        /// such element, it returns null and repeats the lookup on the next read.
        /// </summary>
        public IAcfElement Context
        {
            get
            {
                if (_context == null && _symbolTable != null)
                    _context = (_symbolTable as AcfSymbolicElementTable)
                                   .Symbols.OfType<AcfPou>().FirstOrDefault();
                return _context;
            }
        }

        /// <summary>
        /// _symbolTable must be set before the container is built, because the container receives
        /// Context, which reads the table.
        /// </summary>
        public SfcLanguageContainerParser(IAcfSymbolicElementTable symbolsTable)
            : this()
        {
            _symbolTable = symbolsTable;
            _sfcContainer = new Isa5SfcLanguageContainer(Context);
        }

        public IAcfLanguageContainer SfcContainer
        { get { return _sfcContainer; } }

        /// <summary>
        /// Returns false at once on a failed base parse, leaving the container as the reductions
        /// left it. On success the order matters: missing actions are added first, then the symbol
        /// table is built from the corrected container and references are updated, and only then is
        /// the held __GT0 transition post-initialized.
        /// </summary>
        public override bool Parse()
        {
            if (!base.Parse())
                return false;

            ApplyPostParsingCorrections(_sfcContainer);

            var table = ((ZalveLia.Acf.AcfElement)_sfcContainer).CreateSymbolicElementTable();
            _sfcContainer.UpdateReferences(table);

            if (_transitionGt0 != null)
                _transitionGt0.PostInitialize();

            return true;
        }

        /// <summary>
        /// Two passes over the same lazy sequence of action references from all steps; the second
        /// pass re-enumerates it after the first pass has added actions.
        /// </summary>
        private void ApplyPostParsingCorrections(IAcfSfcStatementCollectionProvider container)
        {
            // standardization dictates that an action defined in a body, which has no definition nor associations in the network
            // should be associated with every step that references it. Since all actions are gathered before the network
            // AND the actions are not specific to the network (no grid split), this correction can be done afterwards.
            var actionCount =
                container.SfcStatements.OfType<Isa5SfcStep>()
                         .SelectMany(step => step.GetActionReferences(), (step, reference) => reference);

            // Names referenced more than once may get extra copies of an existing Boolean action,
            // one per reference beyond those already defined.
            foreach (var group in actionCount.GroupBy(reference => reference.Name).Where(g => g.Count() > 1))
                AddMissingSfcActions(container, group.Key, group.Count());

            // A reference counts as missing when no statement of any kind, step, transition or
            // action, has that name; each missing name gets one new action per reference. Example:
            // steps S1 and S2 both reference X and nothing is named X, so two actions named X are
            // added.
            foreach (var group in actionCount
                                       .Where(reference => container.SfcStatements.FirstOrDefault(s => s.Name.Equals(reference.Name)) == null)
                                       .GroupBy(reference => reference.Name)
                                       .Select(g => g))
            {
                AddMissingBooActions(container, group.Key, group.Count());
            }
        }

        /// <summary>
        /// Appends number new actions named actionName to _sfcContainer without any language
        /// container part; the post-decrement loop runs exactly number times and not at all for
        /// zero or less.
        /// </summary>
        private void AddMissingBooActions(IAcfSfcStatementCollectionProvider container, string actionName, int number)
        {
            while (number-- > 0)
            {
                var action = Isa5SfcLanguageContainerFactory.CreateAction(Context);
                action.Name = actionName;             
                _sfcContainer.SfcStatements.Add(action);
            }
        }

        /// <summary>
        /// Copies a Boolean action until there are as many definitions as references. Example:
        /// action A referenced by three steps and defined once with a Boolean first container gives
        /// missingcount 3 - 1 = 2, so two new actions named A, each with a fresh Boolean part, are
        /// added.
        /// </summary>
        private void AddMissingSfcActions(IAcfSfcStatementCollectionProvider container, string actionName, int number)
        {

            // Ordinal comparison, so names differing only in case are separate actions.
            var definedActions = container.SfcStatements.OfType<Isa5SfcAction>()
                                                        .Where(action => action.Name.Equals(actionName, System.StringComparison.Ordinal));
            // Nothing is created for a name that has no definition at all; the second pass in
            // ApplyPostParsingCorrections handles names with no statement.
            if (!definedActions.Any())
                return;

            var definedCount = definedActions.Count();
            // Enough definitions already exist, so no copies are needed.
            if (definedCount >= number)
                return;

            var missingcount = number - definedCount;
            var defaultLanguageContainer = definedActions.First();

            // Only the first definition decides: it must have at least one language container and
            // the first one must be Boolean, otherwise no copies are made.
            if (!defaultLanguageContainer.LangageContainers.Any() || (defaultLanguageContainer.LangageContainers.First().Kind !=  AcfLanguageContainerKind.Boolean))
                return;

            while (missingcount-- > 0)
            {
                var action = Isa5SfcLanguageContainerFactory.CreateAction(Context);
                action.Name = defaultLanguageContainer.Name;
                // Each copy gets its own new Boolean part rather than sharing the original's
                // container.
                var booleanActionContainer = action.CreatePart(AcfLanguageContainerKind.Boolean);
                action.LangageContainers.Add(booleanActionContainer);
                _sfcContainer.SfcStatements.Add(action);
            }
        }

        private StackData Start_94AF()
        {
            return AcfEmptyStackData.Empty;
        }

        private StackData bom_opt_0()
        {
            return AcfEmptyStackData.Empty;
        }

        private StackData bom_opt_710C()
        {
            return AcfEmptyStackData.Empty;
        }

        private StackData sfc_network_AF15()
        {
            return AcfEmptyStackData.Empty;
        }

        private StackData sfc_network_AFEE()
        {
            return AcfEmptyStackData.Empty;
        }

        /// <summary>
        /// Normal step element: its statement joins the container in source order.
        /// </summary>
        private StackData sfc_element_1BC3()
        {
            var stepStackData = (Isa5SfcStepStackData)GetProductionItemData(0);
            _sfcContainer.SfcStatements.Add(stepStackData.Statement);
            return stepStackData;
        }

        /// <summary>
        /// Second step alternative, handled the same way as the first.
        /// </summary>
        private StackData sfc_element_70D4()
        {
            var stepStackData = (Isa5SfcStepStackData)GetProductionItemData(0);
            _sfcContainer.SfcStatements.Add(stepStackData.Statement);
            return stepStackData;
        }

        /// <summary>
        /// A transition named __GT0 is not added as a statement; its code infos are wrapped in
        /// Isa5SfcTransitionGt0StackData, which Parse post-initializes after references are
        /// updated. Any other transition is added normally.
        /// </summary>
        private StackData sfc_element_6C01()
        {
            var transStackData = (Isa5SfcTransitionStackData)GetProductionItemData(0);
            if (transStackData.Statement.Name == TransitionGt0Name)
            {
                _transitionGt0 = new Isa5SfcTransitionGt0StackData(Context, _sfcContainer, ((Isa5SfcTransitionStackData)GetProductionItemData(0)).CodeInfosStackData);
            }
            else
            {
                _sfcContainer.SfcStatements.Add(transStackData.Statement);
            }
            return transStackData;
        }

        /// <summary>
        /// Action element: the statement built by action_93D1 joins the container.
        /// </summary>
        private StackData sfc_element_FA0E()
        {
            var actionStackData = (Isa5SfcActionStackData)GetProductionItemData(0);
            _sfcContainer.SfcStatements.Add(actionStackData.Statement);
            return actionStackData;
        }

        /// <summary>
        /// The name token is item 1, the action associations list item 3 and the code infos list
        /// item 4; the statement is marked initial.
        /// </summary>
        private StackData initial_step_F943()
        {
            var stepStackData = new Isa5SfcStepStackData(Context, (Isa5SfcListStackData<Isa5SfcActionAssociationStackData>)GetProductionItemData(3), (Isa5SfcListStackData<Isa5SfcCodeInfoStackData>)GetProductionItemData(4));
            stepStackData.Statement.IsInitial = true;
            stepStackData.Statement.SetInitialName(((AcfTokenStackData)GetProductionItemData(1)).Text);
            return stepStackData;
        }

        /// <summary>
        /// Same layout as initial_step_F943, but the statement is marked as not initial.
        /// </summary>
        private StackData step_A395()
        {
            var stepStackData = new Isa5SfcStepStackData(Context,
                                                         (Isa5SfcListStackData<Isa5SfcActionAssociationStackData>)
                                                         GetProductionItemData(3),
                                                         (Isa5SfcListStackData<Isa5SfcCodeInfoStackData>)
                                                         GetProductionItemData(4));
            stepStackData.Statement.IsInitial = false;
            stepStackData.Statement.SetInitialName(((AcfTokenStackData)GetProductionItemData(1)).Text);
            return stepStackData;
        }

        /// <summary>
        /// Name token at 1, source step names at 3, target step names at 6 and code infos at 7; the
        /// lists come from the step name productions, so a group contributes all its names.
        /// </summary>
        private StackData transition_786B()
        {
            var from = (Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(3);
            var to = (Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(6);
            var infos = (Isa5SfcListStackData<Isa5SfcCodeInfoStackData>)GetProductionItemData(7);
            var transitionStackData = new Isa5SfcTransitionStackData(Context, from, to, infos);
            transitionStackData.Statement.SetInitialName(GetProductionTokenData(1).Text);
            return transitionStackData;
        }

        /// <summary>
        /// An absent association list becomes an empty list, so step constructors never receive
        /// null.
        /// </summary>
        private StackData action_associations_opt_0()
        {
            return new Isa5SfcListStackData<Isa5SfcActionAssociationStackData>();
        }

        private StackData action_associations_opt_1B87()
        {
            return (Isa5SfcListStackData<Isa5SfcActionAssociationStackData>)GetProductionItemData(0);
        }

        /// <summary>
        /// Starts the association list with its first element.
        /// </summary>
        private StackData action_associations_A45C()
        {
            var action = (Isa5SfcActionAssociationStackData)GetProductionItemData(0);
            return new Isa5SfcListStackData<Isa5SfcActionAssociationStackData> { Value = { action } };
        }

        /// <summary>
        /// Left-recursive growth: appends to the same list object and returns it, so associations
        /// stay in source order.
        /// </summary>
        private StackData action_associations_31DB()
        {
            var action = (Isa5SfcListStackData<Isa5SfcActionAssociationStackData>)GetProductionItemData(0);
            action.Value.Add((Isa5SfcActionAssociationStackData)GetProductionItemData(1));
            return action;
        }

        /// <summary>
        /// Action name token at 0, qualifier at 2 and feedback names at 3.
        /// </summary>
        private StackData action_association_B03D()
        {
            var association = new Isa5SfcActionAssociationStackData(Context, GetProductionTokenData(0), (Isa5SfcActionQualifierStackData)GetProductionItemData(2), (Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(3));
            return association;
        }

        /// <summary>
        /// No feedback names gives an empty list rather than null.
        /// </summary>
        private StackData feedback_names_opt_0()
        {
            return new Isa5SfcListStackData<AcfTokenStackData>();
        }

        private StackData feedback_names_opt_BBBA()
        {
            return (Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(0);
        }

        /// <summary>
        /// Starts the list from item 1, skipping the token at item 0.
        /// </summary>
        private StackData feedback_names_BD31()
        {
            return new Isa5SfcListStackData<AcfTokenStackData>() { Value = { (AcfTokenStackData)GetProductionItemData(1) } };
        }

        /// <summary>
        /// Appends item 2 to the list at item 0, skipping item 1; the same list object grows and is
        /// returned.
        /// </summary>
        private StackData feedback_names_781B()
        {
            var feedback = (Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(0);
            feedback.Value.Add((AcfTokenStackData)GetProductionItemData(2));
            return feedback;
        }

        /// <summary>
        /// Name token at 1 and body at 3; action_body_opt_0 guarantees a body object even when none
        /// is written.
        /// </summary>
        private StackData action_93D1()
        {
            var action = new Isa5SfcActionStackData(Context, (Isa5SfcActionBodyStackData)GetProductionItemData(3));
            action.Statement.SetInitialName(GetProductionTokenData(1).Text);
            return action;
        }

        private StackData action_body_opt_0()
        {
            return new Isa5SfcActionBodyStackData(_symbolTable, new AcfTokenStackData(0, 0, 0, null));
        }

        private StackData action_body_opt_103B()
        {
            return GetProductionItemData(0);
        }

        /// <summary>
        /// Body made of a code info list instead of a single token.
        /// </summary>
        private StackData action_body_2957()
        {
            var stackData = new Isa5SfcActionBodyStackData(_symbolTable, (Isa5SfcListStackData<Isa5SfcCodeInfoStackData>)GetProductionItemData(0));
            return stackData;
        }

        /// <summary>
        /// Two token alternatives of the body take the same constructor; the grammar decides which
        /// token it is.
        /// </summary>
        private StackData action_body_345A()
        {
            return new Isa5SfcActionBodyStackData(_symbolTable, GetProductionTokenData(0));
        }

        private StackData action_body_E9F1()
        {
            return new Isa5SfcActionBodyStackData(_symbolTable, GetProductionTokenData(0));
        }

        /// <summary>
        /// Starts a code info list with one element.
        /// </summary>
        private StackData code_infos_564C()
        {
            return new Isa5SfcListStackData<Isa5SfcCodeInfoStackData>() { Value = { (Isa5SfcCodeInfoStackData)GetProductionItemData(0) } };
        }

        /// <summary>
        /// Appends to the existing list and returns it, keeping source order.
        /// </summary>
        private StackData code_infos_9F1()
        {
            var stackData = (Isa5SfcListStackData<Isa5SfcCodeInfoStackData>)GetProductionItemData(0);
            stackData.Value.Add((Isa5SfcCodeInfoStackData)GetProductionItemData(1));
            return stackData;
        }

        /// <summary>
        /// Code info alternatives pass the item through unchanged so every alternative reduces to
        /// the same type.
        /// </summary>
        private StackData code_info_7A5E()
        {
            return (Isa5SfcCodeInfoStackData)GetProductionItemData(0);
        }

        private StackData code_info_F6A2()
        {
            return (Isa5SfcCodeInfoStackData)GetProductionItemData(0);
        }

        private StackData code_info_9149()
        {
            return (Isa5SfcCodeInfoStackData)GetProductionItemData(0);
        }

        private StackData code_info_F2AD()
        {
            return (Isa5SfcCodeInfoStackData)GetProductionItemData(0);
        }

        private StackData code_info_9379()
        {
            return (Isa5SfcCodeInfoStackData)GetProductionItemData(0);
        }

        /// <summary>
        /// Returns the inner item at 1 unchanged.
        /// </summary>
        private StackData transition_condition_11A1()
        {
            return GetProductionItemData(1);
        }

        /// <summary>
        /// This alternative yields an empty code info list, matching the type the other alternative
        /// passes on.
        /// </summary>
        private StackData transition_condition_3A()
        {
            return new Isa5SfcListStackData<Isa5SfcCodeInfoStackData>();
        }

        /// <summary>
        /// Each plain qualifier production maps to one AcfActionQualifier value with no action
        /// time.
        /// </summary>
        private StackData action_qualifier_4E()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.N);
        }

        private StackData action_qualifier_52()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.R);
        }

        private StackData action_qualifier_53()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.S);
        }

        private StackData action_qualifier_50()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.P);
        }

        private StackData action_qualifier_2920()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.P1);
        }

        private StackData action_qualifier_2921()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.P0);
        }

        /// <summary>
        /// Takes the timed qualifier at item 0 and sets its action time from item 2 on that same
        /// object before passing it on.
        /// </summary>
        private StackData action_qualifier_4C9C()
        {
            var transitionactionqualifier = (Isa5SfcActionQualifierStackData)GetProductionItemData(0);
            transitionactionqualifier.ActionTime = (AcfTokenStackData)GetProductionItemData(2);
            return transitionactionqualifier;
        }

        /// <summary>
        /// Timed qualifiers also start without an action time; action_qualifier_4C9C supplies it.
        /// </summary>
        private StackData timed_qualifier_4C()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.L);
        }

        private StackData timed_qualifier_44()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.D);
        }

        private StackData timed_qualifier_2ABD()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.SD);
        }

        private StackData timed_qualifier_231F()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.DS);
        }

        private StackData timed_qualifier_2AC5()
        {
            return new Isa5SfcActionQualifierStackData(AcfActionQualifier.SL);
        }

        /// <summary>
        /// Name and time productions pass their single token up unchanged.
        /// </summary>
        private AcfTokenStackData feedback_name_90EE()
        {
            return GetProductionTokenData(0);
        }

        private AcfTokenStackData action_time_B7EC()
        {
            return GetProductionTokenData(0);
        }

        private AcfTokenStackData action_time_90EE()
        {
            return GetProductionTokenData(0);
        }
        /// <summary>
        /// No step names gives an empty list.
        /// </summary>
        private Isa5SfcListStackData<AcfTokenStackData> step_names_opt_0()
        {
            return new Isa5SfcListStackData<AcfTokenStackData>();
        }

        /// <summary>
        /// A single step name becomes a one-element list so names and groups share one list type.
        /// </summary>
        private StackData step_names_opt_6A7A()
        {
            return new Isa5SfcListStackData<AcfTokenStackData> { Value = { GetProductionTokenData(0) } };
        }

        private StackData step_names_opt_55EA()
        {
            return GetProductionItemData(0);
        }

        /// <summary>
        /// Delegates to the step_names helpers, which read the current production's item 0, so they
        /// work for this production too.
        /// </summary>
        private StackData step_name_or_group_6A7A()
        {
            return step_names_opt_6A7A();
        }

        private StackData step_name_or_group_55EA()
        {
            return step_names_opt_55EA();
        }

        /// <summary>
        /// Joins the list at item 1 with the list at item 2 into the first list, which is returned;
        /// item 0 is skipped.
        /// </summary>
        private StackData step_name_group_2774()
        {
            var result = (Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(1);
            result.Value.AddRange(((Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(2)).Value);
            return result;
        }

        private StackData step_name_or_group_comma_C9A8()
        {
            return step_names_opt_55EA();
        }

        private StackData step_name_or_group_commas_C0E6()
        {
            return step_names_opt_55EA();
        }

        /// <summary>
        /// Merges the list at item 1 into the list at item 0, so a chain of names and groups
        /// flattens into one list.
        /// </summary>
        private StackData step_name_or_group_commas_836B()
        {
            var result = (Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(0);
            result.Value.AddRange(((Isa5SfcListStackData<AcfTokenStackData>)GetProductionItemData(1)).Value);
            return result;
        }

        /// <summary>
        /// This alternative carries no name.
        /// </summary>
        private StackData step_name_opt_3A26()
        {
            return AcfEmptyStackData.Empty;
        }

        private AcfTokenStackData step_name_opt_6A7A()
        {
            return GetProductionTokenData(0);
        }

        private AcfTokenStackData step_name_FB7D()
        {
            return GetProductionTokenData(0);
        }

        private AcfTokenStackData action_name_FB7D()
        {
            return GetProductionTokenData(0);
        }

        private AcfTokenStackData variable_name_FB7D()
        {
            return GetProductionTokenData(0);
        }

        /// <summary>
        /// Coordinate built from tokens 1 and 2.
        /// </summary>
        private StackData coord_42F8()
        {
            return new Isa5SfcCoordStackData(GetProductionTokenData(1), GetProductionTokenData(2));
        }

        /// <summary>
        /// Starts a coordinate list with one coordinate.
        /// </summary>
        private StackData coords_7329()
        {
            return new Isa5SfcListStackData<Isa5SfcCoordStackData> { Value = { (Isa5SfcCoordStackData)GetProductionItemData(0) } };
        }

        /// <summary>
        /// Appends the next coordinate to the same list object.
        /// </summary>
        private StackData coords_C893()
        {
            var listData = (Isa5SfcListStackData<Isa5SfcCoordStackData>)GetProductionItemData(0);
            listData.Value.Add((Isa5SfcCoordStackData)GetProductionItemData(1));
            return listData;
        }

        /// <summary>
        /// from and to share one layout: tokens 1 and 2.
        /// </summary>
        private StackData from_47DE()
        {
            var fromToStackData = new Isa5SfcFromToStackData(GetProductionTokenData(1), GetProductionTokenData(2));
            return fromToStackData;
        }

        private StackData to_6505()
        {
            var fromToStackData = new Isa5SfcFromToStackData(GetProductionTokenData(1), GetProductionTokenData(2));
            return fromToStackData;
        }

        /// <summary>
        /// Both absent alternatives yield an empty from/to object, so jump_info_8EC4 receives an
        /// object of the expected type.
        /// </summary>
        private StackData from_opt_0()
        {
            return new Isa5SfcFromToStackData();
        }

        /// <summary>
        /// Present from and to parts pass through unchanged.
        /// </summary>
        private StackData from_opt_FEFE()
        {
            return GetProductionItemData(0);
        }

        private StackData from_opt_D9FE()
        {
            return new Isa5SfcFromToStackData();
        }

        private StackData to_opt_0()
        {
            return new Isa5SfcFromToStackData();
        }

        private StackData to_opt_3BCB()
        {
            return GetProductionItemData(0);
        }

        /// <summary>
        /// Uses the symbol table constructor with token 1, unlike the other language infos, which
        /// also take a body item.
        /// </summary>
        private StackData boo_info_C169()
        {
            return new Isa5SfcLanguageInfoStackData(_symbolTable, GetProductionTokenData(1));
        }

        /// <summary>
        /// Token 1 plus a coordinate from tokens 3 and 5.
        /// </summary>
        private StackData coord_info_5FA4()
        {
            return new Isa5SfcCodeInfoStackData(GetProductionTokenData(1), new Isa5SfcCoordStackData(GetProductionTokenData(3), GetProductionTokenData(5)));
        }

        /// <summary>
        /// Name token 1, coordinates at 2, from at 3 and to at 4; the as casts give null when those
        /// items aren't Isa5SfcFromToStackData.
        /// </summary>
        private StackData jump_info_8EC4()
        {
            var stepFrom = GetProductionItemData(3) as Isa5SfcFromToStackData;
            var stepTo = GetProductionItemData(4) as Isa5SfcFromToStackData;
            var graphicalInfoStackData = new Isa5SfcGraphicalInfoStackData(Context, GetProductionTokenData(1),
                                                                           (Isa5SfcListStackData<
                                                                               Isa5SfcCoordStackData>)
                                                                           GetProductionItemData(2), stepFrom, stepTo);
            return graphicalInfoStackData;
        }

        /// <summary>
        /// Same item layout as a jump, so the jump handler builds it.
        /// </summary>
        private StackData link_info_891C()
        {
            return jump_info_8EC4();
        }

        /// <summary>
        /// Divergence and convergence infos all take token 1 and the coordinate list at 2, without
        /// from or to parts.
        /// </summary>
        private StackData or_div_info_11D9()
        {
            var graphicalInfoStackData = new Isa5SfcGraphicalInfoStackData(Context, GetProductionTokenData(1), (Isa5SfcListStackData<Isa5SfcCoordStackData>)GetProductionItemData(2));
            return graphicalInfoStackData;
        }

        private StackData or_conv_info_1060()
        {
            var graphicalInfoStackData = new Isa5SfcGraphicalInfoStackData(Context, GetProductionTokenData(1),
                                                                           (Isa5SfcListStackData<Isa5SfcCoordStackData>)
                                                                           GetProductionItemData(2));
            return graphicalInfoStackData;
        }

        private StackData or_conv_connect_info_9388()
        {
            var graphicalInfoStackData = new Isa5SfcGraphicalInfoStackData(Context, GetProductionTokenData(1),
                                                                           (Isa5SfcListStackData<Isa5SfcCoordStackData>)
                                                                           GetProductionItemData(2));
            return graphicalInfoStackData;
        }

        private StackData and_div_info_E829()
        {
            var graphicalInfoStackData = new Isa5SfcGraphicalInfoStackData(Context, GetProductionTokenData(1),
                                                                           (Isa5SfcListStackData<Isa5SfcCoordStackData>)
                                                                           GetProductionItemData(2));
            return graphicalInfoStackData;
        }

        private StackData and_conv_info_BB50()
        {
            var graphicalInfoStackData = new Isa5SfcGraphicalInfoStackData(Context, GetProductionTokenData(1),
                                                                           (Isa5SfcListStackData<Isa5SfcCoordStackData>)
                                                                           GetProductionItemData(2));
            return graphicalInfoStackData;
        }

        /// <summary>
        /// Language infos take token 1 and the body item at 2, which language_body_345A supplies as
        /// a raw token.
        /// </summary>
        private StackData il_info_B94B()
        {
            var graphicalInfoStackData = new Isa5SfcLanguageInfoStackData(
                GetProductionTokenData(1),
                GetProductionItemData(2));

            return graphicalInfoStackData;
        }

        private StackData st_info_D001()
        {
            var graphicalInfoStackData = new Isa5SfcLanguageInfoStackData(
                GetProductionTokenData(1),
                GetProductionItemData(2));

            return graphicalInfoStackData;
        }

        private StackData qld_info_CC6D()
        {
            var graphicalInfoStackData = new Isa5SfcLanguageInfoStackData(
                GetProductionTokenData(1),
                GetProductionItemData(2));

            return graphicalInfoStackData;
        }

        private StackData sfc_info_54BB()
        {
            var graphicalInfoStackData = new Isa5SfcLanguageInfoStackData(
                GetProductionTokenData(1),
                GetProductionItemData(2));

            return graphicalInfoStackData;
        }

        /// <summary>
        /// Token 1 and the comment item at 3.
        /// </summary>
        private StackData comment_info_8074()
        {
            var graphicalInfoStackData = new Isa5SfcCodeInfoStackData(
                GetProductionTokenData(1),
                GetProductionItemData(3));

            return graphicalInfoStackData;
        }

        /// <summary>
        /// Token 1 and token 3; token 3 is stored as the value.
        /// </summary>
        private StackData priority_info_1AAC()
        {
            var graphicalInfoStackData = new Isa5SfcCodeInfoStackData(GetProductionTokenData(1), GetProductionTokenData(3));
            return graphicalInfoStackData;
        }

        /// <summary>
        /// The flag separates the two comment token forms; both alternatives that read a token at 0
        /// here pass true.
        /// </summary>
        private StackData comment_body_E9F1()
        {
            return new Isa5SfcCommentStackData(GetProductionTokenData(0), true);
        }

        /// <summary>
        /// Passes on the inner comment at item 1.
        /// </summary>
        private StackData comment_body_767E()
        {
            return GetProductionItemData(1);
        }

        /// <summary>
        /// A missing comment becomes an empty comment object rather than null.
        /// </summary>
        private StackData comment_opt_0()
        {
            return new Isa5SfcCommentStackData();
        }

        private StackData comment_opt_E9F1()
        {
            return new Isa5SfcCommentStackData(GetProductionTokenData(0), true);
        }

        /// <summary>
        /// Same as the alternative above, but the flag is false for this token form.
        /// </summary>
        private StackData comment_opt_345A()
        {
            return new Isa5SfcCommentStackData(GetProductionTokenData(0), false);
        }

        /// <summary>
        /// The body is returned as the raw token, not wrapped.
        /// </summary>
        private StackData language_body_345A()
        {
            return GetProductionTokenData(0);
        }

        /// <summary>
        /// Each graphical and language info alternative passes its item up unchanged so the code
        /// info list can hold them all.
        /// </summary>
        private StackData graphical_info_3D8C()
        {
            return GetProductionItemData(0);
        }

        private StackData graphical_info_7687()
        {
            return GetProductionItemData(0);
        }

        private StackData graphical_info_23DF()
        {
            return GetProductionItemData(0);
        }

        private StackData graphical_info_CF8C()
        {
            return GetProductionItemData(0);
        }

        private StackData graphical_info_C8BD()
        {
            return GetProductionItemData(0);
        }

        private StackData graphical_info_C29A()
        {
            return GetProductionItemData(0);
        }

        private StackData graphical_info_A14()
        {
            return GetProductionItemData(0);
        }

        private StackData graphical_info_BC55()
        {
            return GetProductionItemData(0);
        }

        private StackData language_info_4D4B()
        {
            return GetProductionItemData(0);
        }

        private StackData language_info_3FA6()
        {
            return GetProductionItemData(0);
        }

        private StackData language_info_B1B8()
        {
            return GetProductionItemData(0);
        }

        private StackData language_info_7C74()
        {
            return GetProductionItemData(0);
        }

        private StackData language_info_A01()
        {
            return GetProductionItemData(0);
        }

        /// <summary>
        /// Built from tokens 1 and 4.
        /// </summary>
        private StackData id_max_info_151F()
        {
            return new Isa5SfcIdMaxInfoStackData(GetProductionTokenData(1), GetProductionTokenData(4));
        }
    } // class
} // namespace
