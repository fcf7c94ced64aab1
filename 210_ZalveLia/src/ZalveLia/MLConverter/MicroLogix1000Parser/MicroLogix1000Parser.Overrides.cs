/*
 * Runs a generated table-driven parser for MicroLogix program text on top of
 * Oblelin.Parser.ParserBase and turns each grammar reduction into a UserStackData item on the
 * parser stack. The constructor loads the generated DFA and lexer tables. The base class then
 * reports each reduced production number to OnReduce. OnReduce maps that number to a builder in
 * the companion partial file and stores the builder's result in one field of a fresh
 * UserStackData, which later builders read back by position. Production 1 writes the finished tree
 * to StartProduction. OnErrorStop sets ParserErrorDetected and logs a localized message; after
 * that, reductions build nothing and Parse returns false.
 */
using System;
using System.Collections.Generic;
using ZalveLia.MLConverter.Globalization;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
    public partial class MicroLogix1000Parser:Oblelin.Parser.ParserBase
    {
        /// <summary>
        /// Loads both generated tables from MicroLogix1000ParserDataTable, so every new instance
        /// can call Parse without further setup.
        /// </summary>
        public MicroLogix1000Parser()
        {
            InitDfaTable(MicroLogix1000ParserDataTable.GetDfaTable());
            InitLexer(MicroLogix1000ParserDataTable.GetLexTable());
        }

        /// <summary>
        /// Set to true by OnErrorStop. Nothing in this class clears it, so once it is set, every
        /// later reduction on this instance returns null and Parse returns false.
        /// </summary>
        public bool ParserErrorDetected;

        /// <summary>
        /// Root of the parse result. Only Start_E5F8 assigns it, when production 1 is reduced. If
        /// an error was recorded first, that reduction builds nothing and the field keeps its
        /// previous value, which is null on a new instance.
        /// </summary>
        public StartProduction StartProduction;

        public override bool Parse()
        {
            // The non-short-circuit & always runs the base parse. The result is true only when the
            // base parse succeeds and no error was recorded. For example, when OnErrorStop lets
            // the base parser recover and finish, base.Parse() may return true while the flag is
            // true, and the method returns false.
            return (base.Parse() & !ParserErrorDetected);
        }

        protected override bool UserAbort()
        {
            //
            //Return TRUE to stop the parser process or to return FALSE to continue
            //
            //
            return false;
        }
       
        /// <summary>
        /// Called once per reduction with the production number. The builders read the reduced
        /// right-hand-side items through GetProductionItemData by position, so every case must
        /// match the grammar rule's item order. The method returns a new UserStackData even for
        /// productions whose builder is void or that have no builder. A parent reading such a child
        /// therefore gets an object whose fields are left at their defaults.
        /// </summary>
        protected override Oblelin.Parser.StackData OnReduce(int nProductionIndex)
        {
            UserStackData posd = new UserStackData();

           // After an error has been recorded, no builder runs. This stops builders from reading
           // children of a tree that is already known to be broken.
           if (ParserErrorDetected)
            {
                return null;
            }

            switch (nProductionIndex)
            {
                // Production 1 is the start rule. Its builder stores the whole tree in
                // StartProduction instead of in posd, so its stack item stays empty.
                case 1:
                    Start_E5F8();
                    break;
                case 2:
                    BOM_opt_710C();
                    break;
                case 3:
                    BOM_opt_0();
                    break;
                case 4:
                    posd.Heading = Heading_Prod_B291();
                    break;
                // Cases 5 to 8 each add one top-level section in front of the list built by the
                // rest of the body. Case 9 is the empty ending that creates that list.
                case 5:
                    posd.BodyProds = Body_Prod_EE96();
                    break;
                case 6:
                    posd.BodyProds = Body_Prod_21C9(); 
                    break;
                case 7:
                    posd.BodyProds = Body_Prod_FDE4();
                    break;
                case 8:
                    posd.BodyProds = Body_Prod_61C2();
                    break;
                case 9:
                    posd.BodyProds = Body_Prod_0();
                    break;
                case 10:
                    posd.LadderDebug = Debug_prod_96DA();
                    break;
                case 11:
                    Debug_prod_0();
                    break;
                case 12:
                    posd.ProgramHeader = Program_Header_50A4();
                    break;
                case 13:
                    posd.Token = BulletinNumber_2911();
                    break;
                case 14:
                    posd.Token = Lib_Comment_Opt_B36E();
                    break;
                case 15:
                    Lib_comment_opt_0();
                    break;
                case 16:
                    posd.Token = comment_text_or_empty_2911();
                    break;
                case 17:
                    posd.Token = comment_text_or_empty_0();
                    break;
                case 18:
                    posd.Token = comment_opt_FF7F();
                    break;
                case 19:
                    comment_opt_0();
                    break;
                case 20:
                    posd.Tokens = Comment_Variable_8A3();
                    break;
                case 21:
                    posd.Token = Force_opt_686B();
                    break;
                case 22:
                    Force_opt_0();
                    break;
                case 23:
                    posd.Racks = Rack_Configuration_93B5();
                    break;
                case 24:
                    posd.Racks = Racks_D115();
                    break;
                case 25:
                    posd.Racks = Racks_0();
                    break;
                case 26:
                    posd.Rack = Rack_662B();
                    break;
                case 27:
                    posd.ModuleConfiguration = Module_configuration_4119();
                    break;
                case 28:
                    Module_configuration_0();
                    break;
                case 29:
                    posd.Slots = Slots_8167();
                    break;
                case 30:
                    posd.Slots = Slots_0();
                    break;
                // Card rules: case 32 puts the IOCARD keyword in front of the following tokens,
                // and case 33 starts an empty token list.
                case 32:
                    posd.Tokens = IOCARD_prod_2F1B();
                    break;
                case 33:
                    posd.Tokens = IOcardProd_0();
                    break;
                // A project is built in two steps: case 38 creates the ParseProject, and case 36
                // then attaches the program name list from cases 39 to 41.
                case 36:
                    posd.ParseProject = Projects_95A0();
                    break;
                case 37:
                    posd.ParseProject = Projects_4F85();
                    break;
                case 38:
                    posd.ParseProject = Project_Name_5C26();
                    break;
                case 39:
                    posd.PouNames = Program_Names_D0CB();
                    break;
                case 40:
                    posd.PouNames = Program_Names_F75A();
                    break;
                case 41:
                    posd.PouName = Program_Name_3517();
                    break;
                case 42:
                    posd.Token = ID_Names_Quoted_DBD6();
                    break;
                case 43:
                    posd.Ladder = Ladder_prod_D1D5();
                    break;
                case 44:
                    posd.RungSequences = Rung_Opt_EAEA();
                    break;
                case 45:
                    posd.RungSequences = RungSequences_BFF1();
                    break;
                case 46:
                    posd.RungSequences = RungSequences_0();
                    break;
                // A rung is assembled from its identifier tokens (case 48), its instruction list
                // (cases 62 to 66) and its comment (cases 49 and 50).
                case 47:
                    posd.Rung = RungSequence_898A();
                    break;
                case 48:
                    posd.Tokens = Rung_Identifier_F90E();
                    break;
                case 49:
                    posd.RungComment = rungComment_D670();
                    break;
                case 50:
                    posd.RungComment = rungComment_0();
                    break;
                case 51:
                    posd.Token = rungComment_1_F496();
                    break;
                case 53:
                    posd.Token = rungComment_2_87F2();
                    break;
                case 54:
                    posd.Token = Text_In_Title_CDE0();
                    break;
                case 55:
                    posd.Token = Text_In_Title_861F();
                    break;
                case 56:
                    posd.Token = Text_In_Title_0();
                    break;
                case 57:
                    posd.Token = rungComment_3_D84B();
                    break;
                // Several production numbers share one builder when their action is the same: 59
                // and 96 here, and also 84, 86 and 88 (Integer variables), 85, 94 and 95 (Float
                // variables), 99 and 100, and 121 and 122.
                case 59:
                    posd.Token = comment_text_opt_2911();
                    break;
                case 96:
                    posd.Token = comment_text_opt_2911();
                    break;
                case 60:
                    posd.Token = comment_text_opt_861F();
                    break;
                case 61:
                    posd.Token = comment_text_opt_0();
                    break;
                case 62:
                    posd.RungInstructions = instSeq_2547();
                    break;
                case 63:
                    posd.RungInstructions = instSeq_3CF7();
                    break;
                case 64:
                    posd.RungInstructions = instSeq_0();
                    break;
                case 65:
                    posd.RungInstructions = nxtBranch_6631();
                    break;
                case 66:
                    posd.RungInstructions = nxtBranch_0();
                    break;
                case 67:
                    posd.Instruction = instruction_9FC6();
                    break;
                case 68:
                    posd.Tokens = argList_AE33();
                    break;
                case 69:
                    posd.Tokens = argList_0();
                    break;
                case 70:
                    posd.Tokens = listConstantLiteral_0();
                    break;
                case 71:
                    posd.Tokens = listConstantLiteral_74FA();
                    break;
                case 72:
                    posd.Token = argument_DF56();
                    break;
                case 73:
                    posd.Token = argument_3B90();
                    break;
                case 74:
                    posd.Token = argument_3EAB();
                    break;
                // The builder for case 75 returns nothing, so this item's Token stays unset.
                // argList_AE33 checks for that and leaves such an argument out of the list.
                case 75:
                    argument_77DB();
                    break;
                case 76:
                    posd.Token = literalParam_3B55();
                    break;
                case 77:
                    posd.Token = variable_OIS_7CB5();
                    break;
                case 78:
                    posd.Token = variable_OIS_7CAF();
                    break;
                case 79:
                    posd.Token = variable_OIS_7CB9();
                    break;
                case 80:
                    posd.Token = variable_BTCRN_7CA8();
                    break;
                case 81:
                    posd.Token = variable_BTCRN_7CBA();
                    break;
                case 90:
                    posd.Token = variable_NewLogix_D166();
                    break;
                case 91:
                    posd.Token = variable_NewLogix_2B9D();
                    break;
                case 89:
                    posd.Token = variable_NewLogix_CFE0();
                    break;
                case 92:
                    posd.Token = variable_NewLogix_B02B();
                    break;
                case 93:
                    posd.Token = variable_NewLogix_D271();
                    break;
                case 97:
                    posd.Token = variable_NewLogix_A987();
                    break;
                case 87:
                    posd.Token = variable_NewLogix_D2FF();
                    break;
                case 82:
                    posd.Token = variable_BTCRN_7CA9();
                    break;
                case 83:
                    posd.Token = variable_BTCRN_7CB8();
                    break;
                case 84:
                    posd.Token = variable_BTCRN_7CB4();
                    break;
                case 98:
                    posd.Token = variable_DA8A();
                    break;
                case 99:
                    posd.Token = variable_DA1A();
                    break;
                case 85:
                    posd.Token = variable_NewLogix_7CAC();
                    break;
                case 88:
                    posd.Token = variable_BTCRN_7CB4();
                    break;
                case 86:
                    posd.Token = variable_BTCRN_7CB4();
                    break;
                case 100:
                    posd.Token = variable_DA1A();
                    break;
                case 94:
                    posd.Token = variable_NewLogix_7CAC();
                    break;
                case 95:
                    posd.Token = variable_NewLogix_7CAC();
                    break;
                case 103:
                    posd.Token = constant_literal_1B5E();
                    break;
                case 104:
                    posd.Token = constant_literal_FCB6();
                    break;
                case 105:
                    posd.Token = constant_literal_BB39();
                    break;
                case 106:
                    posd.Token = literalConstant_A8C0();
                    break;
                case 107:
                    posd.Token = literalConstant_A64B();
                    break;
                case 108:
                    posd.Token = literalConstant_7A57();
                    break;
                case 109:
                    posd.Token = literalConstant_51B3();
                    break;
                // Branch keyword rules: each of cases 110 to 112 wraps its keyword as an
                // instruction with no arguments, so it sits inline in the rung's instruction list.
                case 110:
                    posd.Instruction = bstInst_731F();
                    break;
                case 111:
                    posd.Instruction = bndInst_7080();
                    break;
                case 112:
                    posd.Instruction = nxbInst_9A08();
                    break;
                case 113:
                    posd.Section = dataSection_6ED4();
                    break;
                case 114:
                    posd.Statement = dataStmt_917A();
                    break;
                case 115:
                    posd.Statement = dataStmt_3B90();
                    break;
                case 116:
                    posd.Statement = dataStmt_C5A1();
                    break;
                case 117:
                    posd.Statement = dataStmt_B5E1();
                    break;
                case 118:
                    posd.Statement = dataStmt_860D();
                    break;
                case 119:
                    posd.Statement = dataStmt_1CA7();
                    break;
                case 120:
                    posd.Token = variable_SKIP_DELETE_DA8A();
                    break;
                case 121:
                    posd.Token = variable_SKIP_DELETE_E33D();
                    break;
                case 122:
                    posd.Token = variable_SKIP_DELETE_E33D();
                    break;
                case 123:
                    posd.Tokens = Comment_Structure_1F0D();
                    break;
                case 124:
                    posd.Tokens = Comment_Structure_FC5C();
                    break;
                case 125:
                    posd.Tokens = comment_force_C6CA();
                    break;
                case 126:
                    posd.DataRows = dataRows_A_42EC();
                    break;
                case 127:
                    posd.DataRows = dataRows_A_A787();
                    break;
                case 129:
                    posd.DataRows = dataRows_B_8D52();
                    break;
                case 130:
                    posd.DataRows = dataRows_B_B3E4();
                    break;
                case 132:
                    posd.Tokens = valueList_8A08();
                    break;
                case 133:
                    posd.Tokens = listValues_4EB9();
                    break;
                case 134:
                    posd.Tokens = listValues_F521();
                    break;
                // Case 135 slices the raw value text as an Identifier token, and case 136 passes
                // up a token already built by a child rule.
                case 135:
                    posd.Token = value_FB7D();
                    break;
                case 136:
                    posd.Token = value_3EAB();
                    break;
                case 137:
                    posd.Section = ForceSection_3E7C();
                    break;
                case 138:
                    posd.DataRows = dataRow_C_7FF9();
                    break;
                case 139:
                    posd.DataRows = dataRow_C_730F();
                    break;
                // These productions carry no semantic value. They return an empty UserStackData so
                // the stack still holds one item per reduced symbol.
                case 31:
                case 34:
                case 35:
                case 52:
                case 58:
                case 101:
                case 102:
                case 128:
                case 131:
                    break;
                default:
                    // Any production number not listed above throws here, and the message includes
                    // the number. A grammar rule without a case therefore stops the parse instead
                    // of leaving a silent empty item.
                    throw new System.ComponentModel.InvalidEnumArgumentException(string.Format("Internal error: parsed production number ->{0}<- not found, ..., Aborting...", nProductionIndex));
            }
            return posd;
        }

        /// <summary>
        /// Nothing is recorded per token. Token text is read again from Text during reductions by
        /// GetTokenDataFunction, using each item's offset and length.
        /// </summary>
        protected override void OnAcceptToken(int nTokenIndex, Oblelin.Parser.TextInfo ti)
        {
            //----------------------
            // Remarks :
            //     - this callback is called when a token is accepted simply after the lexical analysis
            //        you should not modify the stack from this callback
            //
        }
        List<string> strListOfExpectedTokensWhenInError = new List<string>();

        /// <summary>
        /// Records the error and reports it, then hands the recovery choice back to the base parser
        /// by returning bCanRecover. Even if parsing continues, the flag set here makes later
        /// reductions return null and makes Parse return false.
        /// </summary>
        protected override bool OnErrorStop(Oblelin.Parser.TErrorInfo ei, bool bCanRecover)
        {
            strListOfExpectedTokensWhenInError.Clear();

            ParserErrorDetected = true;

            // The resource format string receives the line as argument 0 and the column as
            // argument 1.
            string strMessage = string.Format(ConversionReportResource.ErrorParseMsg, ei.errorPos.nLine, ei.errorPos.nCol);

            // The log entry holds the position, the length of the offending token and the
            // ErrorParserExpected resource text, so a reader can highlight the exact span.
            ParserMessage.Write(ParserLog.Error, null, strMessage, ei.errorPos.nLine, ei.errorPos.nCol, ei.errorTokenInfo.nLength, ConversionReportResource.ErrorParserExpected);
            return bCanRecover;
        }

        /// <summary>
        /// Gives a display name for a token, wrapped in double quotes. An alias ending in "_resx"
        /// is a key into ParserMessageResource and is looked up in that resource's Culture; any
        /// other token uses its raw sName. For example, an sName of SEMI gives "SEMI" with its
        /// quotes. If the resource key is missing, GetString returns null and the result is an
        /// empty pair of quotes.
        /// </summary>
        string GetExpectedToken(Oblelin.Parser.TOKNAME tn )
        {
            string sIsc;
            if (tn.sAlias.EndsWith("_resx") == true)
            {
                sIsc = ZalveLia.MLConverter.Globalization.ParserMessageResource.ResourceManager.GetString(tn.sAlias, ZalveLia.MLConverter.Globalization.ParserMessageResource.Culture);
            }
            else
            {
                sIsc = tn.sName;
            }

            return string.Format("\"{0}\"", sIsc);
        }
    }
}
