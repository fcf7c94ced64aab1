/*
 * Holds the reduction builders that OnReduce calls. Each builder reads the current rule's items by
 * position. A raw token comes from GetTokenData, which slices the source Text at the item's offset
 * and length. A value already built by an earlier reduction comes from GetProdData as
 * UserStackData. From these the builders assemble tokens, instructions, rungs, data sections and
 * finally StartProduction. Right-recursive list rules create a list in their empty alternative and
 * insert each new element at index 0, while left-recursive ones append. Either way, elements keep
 * their source order and one list object is passed upward. Variable rules also attach a
 * MicroLogixVariable, and literal rules normalize their text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ZalveLia.MLConverter.Globalization;
using System.Text.RegularExpressions;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
    public partial class MicroLogix1000Parser
    {
        /// <summary>
        /// Casts item i of the current reduction to the UserStackData that OnReduce returned for
        /// it. The index counts every right-hand-side symbol, so it must match the rule's item
        /// order.
        /// </summary>
        private UserStackData GetProdData(int i)
        {
            return (UserStackData)GetProductionItemData(i);
        }

        /// <summary>
        /// Turns a single keyword token into an Instruction with a null argument list and also
        /// stores the token as TokOptCode. Branch markers and the begin and end of a rung use this.
        /// </summary>
        private Instruction GetInstructionFromToken(MicroLogixTokenData tok)
        {
            Instruction inst = new Instruction(tok, null);
            inst.TokOptCode = tok;
            return inst;
        }

        /// <summary>
        /// Gets the start position and length of item productionSec, creates a token at that line
        /// and column with the given type, and copies the matched characters from Text. For
        /// example, an item at offset 10 with length 4 gets characters 10 to 13.
        /// </summary>
        private MicroLogixTokenData GetTokenDataFunction(int productionSec, MicroLogixTokenType tokType)
        {
            Oblelin.Parser.TextInfo ti = new Oblelin.Parser.TextInfo();
            GetProductionItemInfo(productionSec, ti);
            MicroLogixTokenData tok = new MicroLogixTokenData(ti.startPos.nLine,
                ti.startPos.nCol, tokType);
            tok.TokValue = Text.Substring(ti.startPos.nOffs, ti.nLength);
            return tok;
        }

        private MicroLogixTokenData GetTokenData(int production, MicroLogixTokenType tokType)
        {
            return GetTokenDataFunction(production, tokType);
        }

        /// <summary>
        /// Variable form of GetTokenData. A String variable loses its leading '#' characters. If
        /// the rest matches VariableMlDoc, it is rewritten from a one-based "name.n" to a
        /// zero-based "name.DATA[n-1]", so "ABC.3" would become "ABC.DATA[2]". uint.Parse throws if
        /// the part after the dot is not an unsigned number.
        /// </summary>
        private MicroLogixTokenData GetTokenData(int production, MicroLogixTokenType tokType, MicroLogixVariableType variableType)
        {
            MicroLogixTokenData tok = GetTokenDataFunction(production, tokType);

            if (variableType == MicroLogixVariableType.String)
            {
                string strVar = tok.TokValue.TrimStart('#');

                if (MicroLogixConverterRegularExpressions.VariableMlDoc.IsMatch(strVar))
                {
                    var name = strVar.Split('.')[0];
                    var index = (uint.Parse(strVar.Split('.')[1]) - 1).ToString();
                    strVar = string.Format("{0}.DATA[{1}]", name, index);
                }
                tok.TokValue = strVar;
            }

            // Every variable token gets a MicroLogixVariable built from its final value, which may
            // have been rewritten above, and from its source position.
            tok.VariableStd = new MicroLogixVariable(tok.TokValue, tok.Line, tok.Column) { VariableType = variableType };

            return tok;
        }

        #region slot rules

        /// <summary>
        /// Builds a Slot from nine items. Items 3 and 8 are optional subrules read as
        /// UserStackData; the rest are sliced tokens. ListTokens keeps them in source order:
        /// description, slot number, catalog number, catalog comment, major revision keyword and
        /// value, minor revision keyword and value, then the slot comment tokens appended at the
        /// end.
        /// </summary>
        private Slot Slot_25A9()
        {
            var description = GetTokenData(0, MicroLogixTokenType.KeyWord);
            var slot = GetTokenData(1, MicroLogixTokenType.Int16);
            var catalogNumber = GetTokenData(2, MicroLogixTokenType.Catalog);

            var catalogComment = (UserStackData)GetProductionItemData(3); // optionel
            var majorRevision = GetTokenData(4, MicroLogixTokenType.KeyWord);
            var majorRevisionInt = GetTokenData(5, MicroLogixTokenType.Int16);
            var minorRevision = GetTokenData(6, MicroLogixTokenType.KeyWord);
            var minorRevisionInt = GetTokenData(7, MicroLogixTokenType.Int16);

            var slotComment = (UserStackData)GetProductionItemData(8); // optionel

            var sl = new Slot() { ListTokens = { description, slot, catalogNumber, catalogComment.Token, majorRevision, majorRevisionInt, minorRevision, minorRevisionInt } };
            sl.ListTokens.AddRange(slotComment.Tokens);

            return sl;
        }


        #endregion


        #region File Section rules

        private MicroLogixTokenData comment_text_opt_861F()
        {
            return GetTokenData(0, MicroLogixTokenType.String);
        }

        private MicroLogixTokenData Text_In_Title_861F()
        {
            return GetTokenData(0, MicroLogixTokenType.String);
        }
        /// <summary>
        /// The empty title alternative returns a placeholder token with line and column -1 and type
        /// Empty instead of null, so code that trims or prints the title always has an object.
        /// </summary>
        private MicroLogixTokenData Text_In_Title_0()
        {
            return new MicroLogixTokenData(-1, -1, MicroLogixTokenType.Empty) { TokValue = string.Empty };
        }

        /// <summary>
        /// Passes up the token built for item 2 and ignores items 0 and 1.
        /// </summary>
        private MicroLogixTokenData rungComment_2_87F2()
        {
            return GetProdData(2).Token;
        }
        #endregion

        #region Pid section rules

        private MicroLogixTokenData variable_DA1A()
        {
            return GetProdData(0).Token;
        }

        #endregion


        #region DataStatement Section

        /// <summary>
        /// Data statement that has a comment block: variable from item 0, comment tokens from item
        /// 1, rows from item 2. dataStmt_B5E1 below is the same without comments, so its Comments
        /// are left unset.
        /// </summary>
        private DataStatement dataStmt_860D()
        {
            UserStackData prodVariable = GetProdData(0);
            UserStackData prodComments = GetProdData(1);
            UserStackData prodDataRow = GetProdData(2);

            return new DataStatement()
            {
                Variable = prodVariable.Token,
                Comments = prodComments.Tokens,
                DataRows = prodDataRow.DataRows
            };
        }

        private DataStatement dataStmt_B5E1()
        {
            var prodVariable = GetProdData(0);

            var prodDataRow = GetProdData(1);

            return new DataStatement()
            {
                Variable = prodVariable.Token,
                DataRows = prodDataRow.DataRows
            };
        }
        private MicroLogixTokenData variable_SKIP_DELETE_E33D()
        {
            return GetProdData(0).Token;
        }

        private MicroLogixTokenData variable_SKIP_DELETE_DA8A()
        {
            return GetProdData(0).Token;
        }

        private MicroLogixTokenData variable_DA8A()
        {
            return GetProdData(0).Token;
        }

        #endregion

        #region Variables Section
        /// <summary>
        /// Each variable rule below slices item 0 as a Variable token and tags it with one
        /// MicroLogixVariableType. Only the String type goes through the DATA index rewrite in
        /// GetTokenData.
        /// </summary>
        private MicroLogixTokenData variable_BTCRN_7CBA()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Timer);
        }

        private MicroLogixTokenData variable_NewLogix_D166()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Pid); //pid4
        }

        private MicroLogixTokenData variable_NewLogix_2B9D()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Pls); //pls52
        }
        private MicroLogixTokenData variable_NewLogix_CFE0()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Mg); // mg43
        }



        private MicroLogixTokenData variable_NewLogix_D271()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Ri); // ri44
        }


        private MicroLogixTokenData variable_NewLogix_B02B()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Rix); // rix44x
        }

        private MicroLogixTokenData variable_NewLogix_D2FF()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.String); // st56:1
        }

        private MicroLogixTokenData variable_NewLogix_A987()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.String); // 'CptPara@,15,00,1,1,Adjust,sec,sec_dict@ParaEnd'
            var value = tok.TokValue.TrimEnd();
            value = value.Replace("CptPara@,", string.Empty);
            const string tag = " @ParaEnd";
            value = value.Replace("," + tag.TrimStart(), string.Empty);
            value = value.Replace(",", " ");
            tok.TokValue = "'" + value + "'";
            return tok;
        }

        private MicroLogixTokenData variable_BTCRN_7CA9()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Counter);
        }

        private MicroLogixTokenData variable_BTCRN_7CB8()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Control);
        }

        private MicroLogixTokenData variable_BTCRN_7CB4()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Integer);
        }

        private MicroLogixTokenData variable_NewLogix_7CAC()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Float);
        }

        private MicroLogixTokenData variable_BTCRN_7CA8()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Binary);
        }

        #endregion

        #region comment text rules

        private MicroLogixTokenData comment_text_or_empty_0()
        {
            return new MicroLogixTokenData(-1, -1, MicroLogixTokenType.Empty) { TokValue = string.Empty };
        }

        private MicroLogixTokenData comment_text_or_empty_2911()
        {
            return GetTokenData(0, MicroLogixTokenType.String);
        }

        private MicroLogixTokenData comment_text_opt_2911()
        {
            return GetTokenData(0, MicroLogixTokenType.String);
        }

        #endregion

        #region constant literal rules

        /// <summary>
        /// String literals keep their text exactly as written, while the BCD and octal rules below
        /// upper-case theirs so that letter digits and markers always appear in one case.
        /// </summary>
        private MicroLogixTokenData literalConstant_51B3()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.String);

            return tok;
        }

        private MicroLogixTokenData literalConstant_7A57()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.Bcd);
            tok.TokValue = tok.TokValue.ToUpperInvariant();
            return tok;
        }

        private MicroLogixTokenData literalConstant_A64B()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.Octal);
            tok.TokValue = tok.TokValue.ToUpperInvariant();
            return tok;
        }

        #endregion

        #region Value rules

        private MicroLogixTokenData value_3EAB()
        {
            return GetProdData(0).Token;
        }

        #endregion

        #region LiteralParam rules

        private MicroLogixTokenData literalParam_3B55()
        {
            return GetTokenData(0, MicroLogixTokenType.ParameterLiteral);
        }

        #endregion

        #region Argument Rules

        private MicroLogixTokenData argument_DF56()
        {
            return GetProdData(0).Token;
        }

        private MicroLogixTokenData argument_3B90()
        {
            return GetProdData(0).Token;
        }

        /// <summary>
        /// Produces no value, so stack item 75 keeps a null Token. argList_AE33 relies on that to
        /// leave the argument out.
        /// </summary>
        private void argument_77DB()
        {
        }

        #endregion

        #region  Rack_configuration rule

        /// <summary>
        /// Item 0 is not used; only item 1's rack list is passed up.
        /// </summary>
        private List<Rack> Rack_Configuration_93B5()
        {
            UserStackData prodRacks = GetProdData(1);
            return prodRacks.Racks;
        }

        #endregion


        #region  Rack rules

        /// <summary>
        /// Builds a Rack from five items. Item 3 contributes only its Token field.
        /// </summary>
        private Rack Rack_662B()
        {

            MicroLogixTokenData rack = GetTokenData(0, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData numRack = GetTokenData(1, MicroLogixTokenType.String);
            MicroLogixTokenData nrcSlots = GetTokenData(2, MicroLogixTokenType.KeyWord);
            UserStackData slots = GetProdData(3);
            MicroLogixTokenData srcSlotsTok = GetTokenData(4, MicroLogixTokenType.KeyWord);


            var rck = new Rack() { listOfElement = { rack, numRack, nrcSlots, slots.Token, srcSlotsTok } };

            return rck;
        }


        /// <summary>
        /// Right-recursive rack list: item 0 is the new rack and item 1 is the list already built
        /// for the racks after it. For racks A then B, Racks_0 gives [], inserting B gives [B], and
        /// inserting A gives [A, B].
        /// </summary>
        private List<Rack> Racks_D115()
        {
            UserStackData newrack = GetProdData(0);
            UserStackData oldrack = GetProdData(1);
            oldrack.Racks.Insert(0, newrack.Rack);
            return oldrack.Racks;
        }

        /// <summary>
        /// Returns a new list rather than null, because Racks_D115 inserts into whatever list this
        /// alternative creates.
        /// </summary>
        private List<Rack> Racks_0()
        {
            // CAUTION: empty list to be returned here
            List<Rack> rc = new List<Rack>();
            return rc;
        }

        #endregion

        #region  Slots rules

        /// <summary>
        /// Same prepend pattern as Racks_D115, but it inserts into ListSlots of the Slots object
        /// that Slots_0 created at the end of the list.
        /// </summary>
        private Slots Slots_8167()
        {
            UserStackData newSlot = GetProdData(0);
            UserStackData slots = GetProdData(1);
            slots.Slots.ListSlots.Insert(0, newSlot.Slot);
            return slots.Slots;
        }

        private Slots Slots_0()
        {
            Slots sls = new Slots();
            return sls;
        }

        #endregion

        #region  Argument rules

        private MicroLogixTokenData argument_3EAB()
        {
            return GetProdData(0).Token;
        }

        #endregion

        #region Variable OIS
        private MicroLogixTokenData variable_OIS_7CB5()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Output);
        }

        private MicroLogixTokenData variable_OIS_7CAF()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Input);
        }

        private MicroLogixTokenData variable_OIS_7CB9()
        {
            return GetTokenData(0, MicroLogixTokenType.Variable, MicroLogixVariableType.Status);
        }
        #endregion

        #region Value Rule
        private MicroLogixTokenData value_FB7D()
        {
            return GetTokenData(0, MicroLogixTokenType.Identifier);
        }
        #endregion


        #region List of Values Rules

        /// <summary>
        /// The first value starts a new list. listValues_4EB9 is left-recursive: it appends item
        /// 1's value to item 0's list, so values 1, 2, 3 become [1], then [1, 2], then [1, 2, 3].
        /// </summary>
        private List<MicroLogixTokenData> listValues_F521()
        {
            UserStackData prod = GetProdData(0); // Value_FB7D()
            return new List<MicroLogixTokenData> { prod.Token };
        }

        private List<MicroLogixTokenData> listValues_4EB9()
        {
            UserStackData oldTokens = GetProdData(0);
            UserStackData prod = GetProdData(1); // Value_FB7D()
            oldTokens.Tokens.Add(prod.Token);
            return oldTokens.Tokens;
        }

        #endregion


        #region DataStatement rules

        private DataStatement dataStmt_1CA7()
        {
            throw new NotImplementedException("// dataStmt : ... variable : UNSIGNED_INTEGER valueList");
        }

        private DataStatement dataStmt_C5A1()
        {
            throw new NotImplementedException("// dataStmt : variable : UNSIGNED_INTEGER valueList");
        }

        private DataStatement dataStmt_3B90()
        {

            throw new NotImplementedException("// dataStmt : variable");
        }

        private DataStatement dataStmt_917A()
        {

            throw new NotImplementedException("// dataStmt : variable : UNSIGNED_INTEGER");

        }

        #endregion

        #region Constant Literal rules

        /// <summary>
        /// Real literals are upper-cased first, so UpdateToFloatFormat only ever sees an upper-case
        /// exponent from this caller.
        /// </summary>
        private MicroLogixTokenData literalConstant_A8C0()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.Real);
            tok.TokValue = tok.TokValue.ToUpperInvariant();
            tok.TokValue = UpdateToFloatFormat(tok.TokValue);
            return tok;
        }

        /// <summary>
        /// Gives whole-number reals a decimal point. An integer mantissa with an exponent gets ".0"
        /// before the exponent letter, so "1E06" becomes "1.0E06". A plain integer gets ".0"
        /// appended, so "-42" becomes "-42.0". Values that already have a point, such as "1.5E3",
        /// match neither pattern and are returned unchanged.
        /// </summary>
        private string UpdateToFloatFormat(string tok)
        {
            //  1.0E06
            string regx = "((^[\\+\\-]?[0-9]+)([Ee][\\+\\-]?([0-9]+)))$";
            Regex regex = new Regex(regx);
            const string regexInt = @"(^[\+\-]?[0-9]+)$";
            if (Regex.IsMatch(tok, regex.ToString()))
            {
                if (tok.Contains("E"))
                {
                    tok = tok.Replace("E", ".0E");
                }
                else if (tok.Contains("e"))
                {
                    tok = tok.Replace("e", ".0e");
                }
            }
            else if (Regex.IsMatch(tok, regexInt))
            {
                tok = tok + ".0";
            }

            return tok;
        }

        /// <summary>
        /// Binary and hexadecimal literals are upper-cased so their letters always appear in one
        /// case.
        /// </summary>
        private MicroLogixTokenData constant_literal_BB39()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.Binary);
            tok.TokValue = tok.TokValue.ToUpperInvariant();
            return tok;
        }

        private MicroLogixTokenData constant_literal_FCB6()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.Hexa);
            tok.TokValue = tok.TokValue.ToUpperInvariant();
            return tok;
        }

        /// <summary>
        /// The token type is Int16 unless the text fails short.TryParse but passes int.TryParse.
        /// For example, "123" stays Int16 and "40000" becomes Int32. A value such as "3000000000"
        /// fails both checks and keeps the Int16 type.
        /// </summary>
        private MicroLogixTokenData constant_literal_1B5E()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.Int16);
            short resultShort;
            int resultInt;
            if ((!short.TryParse(tok.TokValue, out resultShort)) && (int.TryParse(tok.TokValue, out resultInt)))
            {
                tok.TokType = MicroLogixTokenType.Int32;
            }
            tok.TokValue = tok.TokValue.ToUpperInvariant();
            return tok;
        }
        #endregion

        #region list Constant Literal rules

        /// <summary>
        /// Right-recursive: item 0's literal is inserted in front of the list built for the
        /// literals after it, and listConstantLiteral_0 supplies the empty list at the end.
        /// </summary>
        private List<MicroLogixTokenData> listConstantLiteral_74FA()
        {
            UserStackData newConstantLiteralToken = GetProdData(0);
            UserStackData oldConstantLiteralToken = GetProdData(1);
            oldConstantLiteralToken.Tokens.Insert(0, newConstantLiteralToken.Token);
            return oldConstantLiteralToken.Tokens;
        }

        private List<MicroLogixTokenData> listConstantLiteral_0()
        {
            return new List<MicroLogixTokenData>();
        }

        #endregion

        #region rung rules


        /// <summary>
        /// Passes up only the token of item 1.
        /// </summary>
        private MicroLogixTokenData rungComment_3_D84B()
        {
            return GetProdData(1).Token;
        }

        private MicroLogixTokenData Text_In_Title_CDE0()
        {
            return GetTokenData(0, MicroLogixTokenType.String);
        }

        /// <summary>
        /// Item 1 is typed Rung when its upper-cased text is exactly "RUNG", and RungLabel
        /// otherwise. So "rung" gives Rung, while "Rung 5" gives RungLabel. The token keeps its
        /// original case; only the comparison is upper-cased.
        /// </summary>
        private MicroLogixTokenData rungComment_1_F496()
        {
            const string rung = "RUNG";
            MicroLogixTokenData tok = GetTokenData(1, MicroLogixTokenType.String);
            string strUpper = tok.TokValue.ToUpperInvariant();
            tok.TokType = string.Compare(strUpper, rung, StringComparison.InvariantCulture) == 0 ? MicroLogixTokenType.Rung : MicroLogixTokenType.RungLabel;
            return tok;
        }

        private ParseProject Projects_4F85()
        {
            UserStackData prod = GetProdData(0);
            return prod.ParseProject;
        }

        /// <summary>
        /// Unlike Text_In_Title_0, this empty alternative yields null. Consumers such as
        /// rungComment_D670 check for null before using the token.
        /// </summary>
        private MicroLogixTokenData comment_text_opt_0()
        {
            return null;
        }

        /// <summary>
        /// A rung without a comment still gets a RungComment object, with none of its fields set.
        /// </summary>
        private RungComment rungComment_0()
        {
            RungComment rc = new RungComment();
            return rc;
        }

        /// <summary>
        /// Items 1 to 3 become the output or jump, title and description, and item 0 is not used.
        /// Each token that is present has its text trimmed in place, which changes the same token
        /// object that the child reduction built.
        /// </summary>
        private RungComment rungComment_D670()
        {
            UserStackData Jump = GetProdData(1);
            UserStackData Title = GetProdData(2);
            UserStackData Description = GetProdData(3);

            if (Jump.Token != null)
            {
                Jump.Token.TokValue = Jump.Token.TokValue.Trim();
            }

            if (Title.Token != null)
            {
                Title.Token.TokValue = Title.Token.TokValue.Trim();
            }

            if (Description.Token != null)
            {
                Description.Token.TokValue = Description.Token.TokValue.Trim();
            }
            RungComment rc = new RungComment() { RungOutput = Jump.Token, Title = Title.Token, Description = Description.Token };
            return rc;
        }


        private List<Rung> RungSequences_0()
        {
            return new List<Rung>();
        }
        #endregion

        #region IO Card
        private List<MicroLogixTokenData> IOcardProd_0()
        {
            return new List<MicroLogixTokenData>();
        }
        #endregion

        #region Library
        /// <summary>
        /// Passes up the token of item 1, the optional comment text.
        /// </summary>
        private MicroLogixTokenData comment_opt_FF7F()
        {
            UserStackData prodCommentOpt = GetProdData(1);
            return prodCommentOpt.Token;
        }

        /// <summary>
        /// With no library comment, stack item 15 has no Token.
        /// </summary>
        private void Lib_comment_opt_0()
        {

        }

        /// <summary>
        /// Trim(' ') removes only space characters, so tabs at either end stay in the text.
        /// BulletinNumber_2911 below trims the same way.
        /// </summary>
        private MicroLogixTokenData Lib_Comment_Opt_B36E()
        {
            MicroLogixTokenData tok = GetTokenData(1, MicroLogixTokenType.String);
            tok.TokValue = tok.TokValue.Trim(' ');
            return tok;
        }

        private MicroLogixTokenData BulletinNumber_2911()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.Bulletin);
            tok.TokValue = tok.TokValue.Trim(' ');
            return tok;
        }
        #endregion
        #region DataSection

        #region Data Row

        /// <summary>
        /// The last row of a right-side-comment list: values come from item 0 and comments from
        /// item 1, so CommentOnSideLeft is false.
        /// </summary>
        private List<DataRowAbc> dataRow_C_730F()
        {
            UserStackData prodValue = GetProdData(0);
            UserStackData prodComment = GetProdData(1);
            DataRowAbc rowAbc = new DataRowAbc
            {
                CommentOnSideLeft = false,
                Comments = prodComment.Tokens,
                ValueList = prodValue.Tokens
            };
            return new List<DataRowAbc> { rowAbc };
        }

        /// <summary>
        /// Prepends one more row to item 2's row list. CommentOnSideLeft is not set here, so it
        /// keeps DataRowAbc's default.
        /// </summary>
        private List<DataRowAbc> dataRow_C_7FF9()
        {
            UserStackData prodValue = GetProdData(0);
            UserStackData prodComment = GetProdData(1);
            UserStackData prodOldList = GetProdData(2);

            DataRowAbc rowAbc = new DataRowAbc
            {
                Comments = prodComment.Tokens,
                ValueList = prodValue.Tokens
            };
            prodOldList.DataRows.Insert(0, rowAbc);
            return prodOldList.DataRows;
        }

        #endregion
        #region Data Section

        /// <summary>
        /// Wraps the keyword (item 0), variable (item 1), comment tokens (item 2) and rows (item 3)
        /// in a DataStatement inside a DataSection. This is the same shape dataSection_6ED4 builds,
        /// so Body_Prod_61C2 and Body_Prod_21C9 both store the result in BodyProd.Section and tell
        /// the two apart only by BodyProdType.
        /// </summary>
        private DataSection ForceSection_3E7C()
        {
            MicroLogixTokenData prodKeyWord = GetTokenData(0, MicroLogixTokenType.KeyWord);
            UserStackData prodVariable = GetProdData(1);
            UserStackData prodForceCommentSection = GetProdData(2);
            UserStackData prodDataRow = GetProdData(3);

            DataStatement dataStmt = new DataStatement
            {
                Comments = prodForceCommentSection.Tokens,
                DataRows = prodDataRow.DataRows,
                Variable = prodVariable.Token
            };

            DataSection dSec = new DataSection
            {
                DataKeyword = prodKeyWord,
                Statement = dataStmt
            };
            return dSec;
        }
        #endregion

        #region Data Row2  prod

        /// <summary>
        /// In the A-form, comments (item 0) come before values (item 1), so CommentOnSideLeft is
        /// true. The new row is inserted in front of item 2's list. The B-form rules below read
        /// values first and comments second and set the flag to false, so the flag records which
        /// order the row had in the source.
        /// </summary>
        private List<DataRowAbc> dataRows_A_42EC()
        {
            UserStackData prodComments = GetProdData(0);
            UserStackData prodValues = GetProdData(1);
            UserStackData prodDataRows = GetProdData(2);

            DataRowAbc dataRowAbc = new DataRowAbc { CommentOnSideLeft = true, Comments = prodComments.Tokens, ValueList = prodValues.Tokens };
            prodDataRows.DataRows.Insert(0, dataRowAbc);
            return prodDataRows.DataRows;
        }

        /// <summary>
        /// Last row of an A-form list: it starts a new one-element list that dataRows_A_42EC then
        /// prepends to.
        /// </summary>
        private List<DataRowAbc> dataRows_A_A787()
        {
            DataRowAbc dataRowAbc = new DataRowAbc { CommentOnSideLeft = true };

            UserStackData prodCommentRows = GetProdData(0);
            UserStackData prodValueRows = GetProdData(1);

            dataRowAbc.Comments = prodCommentRows.Tokens;
            dataRowAbc.ValueList = prodValueRows.Tokens;

            List<DataRowAbc> rows = new List<DataRowAbc> { dataRowAbc };
            return rows;
        }

        private List<DataRowAbc> dataRows_B_8D52()
        {
            UserStackData prodVal = GetProdData(0);
            UserStackData prodCom = GetProdData(1);
            UserStackData prodRows = GetProdData(2);

            DataRowAbc dataRowAbc = new DataRowAbc { CommentOnSideLeft = false, Comments = prodCom.Tokens, ValueList = prodVal.Tokens };
            prodRows.DataRows.Insert(0, dataRowAbc);
            return prodRows.DataRows;
        }

        private List<DataRowAbc> dataRows_B_B3E4()
        {
            UserStackData prodVal = GetProdData(0);
            UserStackData prodComments = GetProdData(1);

            DataRowAbc dataRowAbc = new DataRowAbc { CommentOnSideLeft = false, Comments = prodComments.Tokens, ValueList = prodVal.Tokens };
            return new List<DataRowAbc>() { dataRowAbc };
        }

        #endregion

        #region Value List

        private List<MicroLogixTokenData> valueList_8A08()
        {
            UserStackData prodListValues = GetProdData(0);
            return prodListValues.Tokens;
        }

        #endregion

        #region Comment part
        /// <summary>
        /// Comment header for a force section, kept as four keyword tokens in source order. The two
        /// Comment_Structure rules below build the same five-token list from their five items.
        /// </summary>
        private List<MicroLogixTokenData> comment_force_C6CA()
        {
            MicroLogixTokenData fst = GetTokenData(0, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData snd = GetTokenData(1, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData thr = GetTokenData(2, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData fou = GetTokenData(3, MicroLogixTokenType.KeyWord);

            List<MicroLogixTokenData> returnList = new List<MicroLogixTokenData> { fst, snd, thr, fou };
            return returnList;
        }
        private List<MicroLogixTokenData> Comment_Structure_FC5C()
        {
            MicroLogixTokenData fst = GetTokenData(0, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData snd = GetTokenData(1, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData thr = GetTokenData(2, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData fou = GetTokenData(3, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData fiv = GetTokenData(4, MicroLogixTokenType.KeyWord);

            List<MicroLogixTokenData> returnList = new List<MicroLogixTokenData> { fst, snd, thr, fou, fiv };
            return returnList;
        }

        private List<MicroLogixTokenData> Comment_Structure_1F0D()
        {
            MicroLogixTokenData fst = GetTokenData(0, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData snd = GetTokenData(1, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData thr = GetTokenData(2, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData fou = GetTokenData(3, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData fiv = GetTokenData(4, MicroLogixTokenType.KeyWord);

            List<MicroLogixTokenData> returnList = new List<MicroLogixTokenData> { fst, snd, thr, fou, fiv };
            return returnList;
        }

        #endregion

        #endregion

        #region Instruction sequence rules

        private DataSection dataSection_6ED4()
        {
            MicroLogixTokenData keyWordData = GetTokenData(0, MicroLogixTokenType.KeyWord);
            UserStackData dataStatement = GetProdData(1);

            DataSection dataSec = new DataSection
            {
                DataKeyword = keyWordData,
                Statement = dataStatement.Statement
            };

            return dataSec;
        }

        private Instruction nxbInst_9A08()
        {
            MicroLogixTokenData nxbKeyWord = GetTokenData(0, MicroLogixTokenType.KeyWord);
            return GetInstructionFromToken(nxbKeyWord);
        }

        private Instruction bndInst_7080()
        {
            MicroLogixTokenData bndKeyWord = GetTokenData(0, MicroLogixTokenType.KeyWord);
            return GetInstructionFromToken(bndKeyWord);

        }

        private Instruction bstInst_731F()
        {
            MicroLogixTokenData bstKeyWord = GetTokenData(0, MicroLogixTokenType.KeyWord);
            return GetInstructionFromToken(bstKeyWord);
        }

        #endregion

        #region Argument list rules

        /// <summary>
        /// Right-recursive argument list. Item 0's token is inserted in front of item 1's list only
        /// if it is present, so an argument reduced by argument_77DB leaves no entry. For example,
        /// [B] with a new argument A gives [A, B], while with that empty argument it stays [B].
        /// </summary>
        private List<MicroLogixTokenData> argList_AE33()
        {
            UserStackData newArg = GetProdData(0);
            UserStackData oldArgList = GetProdData(1);

            if (newArg != null && newArg.Token != null)
            {
                oldArgList.Tokens.Insert(0, newArg.Token);
            }
            return oldArgList.Tokens;
        }

        private List<MicroLogixTokenData> argList_0()
        {
            List<MicroLogixTokenData> argsTok = new List<MicroLogixTokenData> { };
            return argsTok;
        }

        #endregion

        #region Instruction rules

        /// <summary>
        /// Item 0 is the opcode, typed OptCode, and item 1's argument list is handed to the
        /// Instruction constructor.
        /// </summary>
        private Instruction instruction_9FC6()
        {
            MicroLogixTokenData tClass = GetTokenData(0, MicroLogixTokenType.OptCode);
            UserStackData prodArgList = GetProdData(1);
            Instruction inst = new Instruction(tClass, prodArgList.Tokens);

            return inst;
        }

        #endregion

        #region Subsequent branch rules

        /// <summary>
        /// Flattens a branch into one list: item 0's instruction, then item 1's instructions, then
        /// item 2's list. For example, N + [A, B] + [N2, C] gives [N, A, B, N2, C]. The combined
        /// list is item 1's own list, changed in place.
        /// </summary>
        private List<Instruction> nxtBranch_6631()
        {
            UserStackData prodInstSeq1 = GetProdData(0); // instruction
            UserStackData prodInstSeq2 = GetProdData(1); // instruction Sequeque
            UserStackData prodListInst = GetProdData(2);

            prodInstSeq2.RungInstructions.Insert(0, prodInstSeq1.Instruction);
            prodInstSeq2.RungInstructions.AddRange(prodListInst.RungInstructions);
            return prodInstSeq2.RungInstructions;
        }

        private List<Instruction> nxtBranch_0()
        {
            List<Instruction> listInst = new List<Instruction> { };
            return listInst;
        }

        #endregion

        #region Instruction sequence rules

        /// <summary>
        /// Flattens five items into item 1's list in this order: instruction 0, list 1, list 2,
        /// instruction 3, list 4. For example, X, [A], [B], Y, [C] gives [X, A, B, Y, C].
        /// </summary>
        private List<Instruction> instSeq_3CF7()
        {
            UserStackData prodInst1 = GetProdData(0); // Instruction
            UserStackData prodInstOldList = GetProdData(1); // listInstructions
            UserStackData prodListInst2 = GetProdData(2); // NxtBranch

            UserStackData prodInst2 = GetProdData(3); // instruction
            UserStackData prodListInst3 = GetProdData(4); // NxtBranch

            prodInstOldList.RungInstructions.Insert(0, prodInst1.Instruction);
            prodInstOldList.RungInstructions.AddRange(prodListInst2.RungInstructions);
            prodInstOldList.RungInstructions.Add(prodInst2.Instruction);
            prodInstOldList.RungInstructions.AddRange(prodListInst3.RungInstructions);
            return prodInstOldList.RungInstructions;
        }

        /// <summary>
        /// Right-recursive: item 0's instruction is inserted in front of item 1's list, provided
        /// item 0 has a stack item.
        /// </summary>
        private List<Instruction> instSeq_2547()
        {

            UserStackData prodInst = GetProdData(0);
            UserStackData prodListInst = GetProdData(1);

            if (prodInst != null)
            {
                prodListInst.RungInstructions.Insert(0, prodInst.Instruction);

            }
            return prodListInst.RungInstructions;
        }


        private List<Instruction> instSeq_0()
        {
            List<Instruction> listInst = new List<Instruction> { };
            return listInst;
        }

        #endregion

        #region Rung identifier rules

        /// <summary>
        /// Keeps all three identifier items as tokens: the keyword, the number typed Int16, and the
        /// closing token.
        /// </summary>
        private List<MicroLogixTokenData> Rung_Identifier_F90E()
        {
            MicroLogixTokenData rung = GetTokenData(0, MicroLogixTokenType.KeyWord);
            MicroLogixTokenData Id = GetTokenData(1, MicroLogixTokenType.Int16);
            MicroLogixTokenData closeRoundbracketOp = GetTokenData(2, MicroLogixTokenType.KeyWord);

            List<MicroLogixTokenData> enumPosition = new List<MicroLogixTokenData> { rung, Id, closeRoundbracketOp };
            return enumPosition;
        }

        /// <summary>
        /// Brackets the rung's instruction list with instructions made from the begin and end
        /// keywords. For example, [A, B] becomes [begin, A, B, end]. It then combines that list
        /// with the identifier tokens and the comment.
        /// </summary>
        private Rung RungSequence_898A()
        {
            UserStackData prodIndentifierTok = GetProdData(0);
            MicroLogixTokenData beginOfRungTok = GetTokenData(1, MicroLogixTokenType.KeyWord);
            UserStackData prodInstructionBlock = GetProdData(2);
            MicroLogixTokenData endRungTok = GetTokenData(3, MicroLogixTokenType.KeyWord);
            UserStackData prodRungComment = GetProdData(4);

            Instruction startRung = GetInstructionFromToken(beginOfRungTok);

            Instruction endRung = GetInstructionFromToken(endRungTok);

            prodInstructionBlock.RungInstructions.Insert(0, startRung);
            prodInstructionBlock.RungInstructions.Add(endRung);

            Rung rg = new Rung
            {
                RungIdentifier = prodIndentifierTok.Tokens,
                Instructions = prodInstructionBlock.RungInstructions,
                Comment = prodRungComment.RungComment
            };

            return rg;
        }

        /// <summary>
        /// Right-recursive rung list: item 0's rung is inserted in front of the list built for the
        /// rungs after it, and RungSequences_0 supplies the empty end.
        /// </summary>
        private List<Rung> RungSequences_BFF1()
        {
            UserStackData prodRung = GetProdData(0);
            UserStackData prodRungs = GetProdData(1);
            prodRungs.RungSequences.Insert(0, prodRung.Rung);
            return prodRungs.RungSequences;
        }

        private List<Rung> Rung_Opt_EAEA()
        {
            UserStackData prodRungs = GetProdData(0);
            return prodRungs.RungSequences;
        }

        #endregion

        #region  Ladder rules

        /// <summary>
        /// Debug comes from item 2. Debug_prod_96DA reduces it to true, while Debug_prod_0 leaves
        /// LadderDebug at its default.
        /// </summary>
        private ParseLadder Ladder_prod_D1D5()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.KeyWord);

            MicroLogixTokenData tokNumber = GetTokenData(1, MicroLogixTokenType.Int16); // 1;

            UserStackData prodLadderDebug = GetProdData(2);
            UserStackData prodLadderRungs = GetProdData(3);

            ParseLadder ld = new ParseLadder { LadderKeyWord = tok, Number = tokNumber, Rungs = prodLadderRungs.RungSequences, Debug = prodLadderDebug.LadderDebug };
            return ld;
        }
        #endregion

        #region  Project name rules

        /// <summary>
        /// Only item 1 is kept, as a String token, and the items around it are dropped.
        /// </summary>
        private MicroLogixTokenData ID_Names_Quoted_DBD6()
        {
            MicroLogixTokenData tok = GetTokenData(1, MicroLogixTokenType.String);
            return tok;
        }

        private ParseProject Project_Name_5C26()
        {
            MicroLogixTokenData prjKeyTok = GetTokenData(0, MicroLogixTokenType.KeyWord);
            UserStackData prodName = GetProdData(1);
            ParseProject prj = new ParseProject { ProjectKeyWord = prjKeyTok, DeviceName = prodName.Token };

            return prj;
        }

        #endregion

        #region  Program Names rules

        /// <summary>
        /// A program name that begins with a digit gets a leading underscore, so "2MAIN" becomes
        /// "_2MAIN". The child's token is changed in place before it is wrapped with its number.
        /// </summary>
        private ParsePouName Program_Name_3517()
        {
            MicroLogixTokenData numberPouTok = GetTokenData(0, MicroLogixTokenType.Int16);
            UserStackData prodName = GetProdData(1);
            string strProdName = prodName.Token.TokValue;
            if (Regex.IsMatch(strProdName, @"^[0-9]"))
            {
                prodName.Token.TokValue = "_" + strProdName;
            }

            ParsePouName prn = new ParsePouName { Number = numberPouTok, Name = prodName.Token };
            return prn;
        }

        /// <summary>
        /// The first name starts the list. A missing PouName is skipped, so the result may be
        /// empty. Program_Names_D0CB is left-recursive and appends each later name to item 0's
        /// list.
        /// </summary>
        private List<ParsePouName> Program_Names_F75A()
        {
            UserStackData prodPouNom = GetProdData(0);
            List<ParsePouName> listPouName = new List<ParsePouName>();
            if (prodPouNom.PouName != null)
            {
                listPouName.Add(prodPouNom.PouName);
            }
            return listPouName;
        }

        private List<ParsePouName> Program_Names_D0CB()
        {
            UserStackData oldListPougName = GetProdData(0);
            UserStackData prodListPouNam = GetProdData(1);
            if (prodListPouNam.PouName != null)
            {
                oldListPougName.PouNames.Add(prodListPouNam.PouName);
            }
            return oldListPougName.PouNames;
        }

        #endregion

        #region Project Rule
        /// <summary>
        /// Sets the program name list from item 1 on the project from item 0. This replaces any
        /// ProgramNames list the project already had instead of merging.
        /// </summary>
        private ParseProject Projects_95A0()
        {
            UserStackData prodOldProjects = GetProdData(0);
            UserStackData prodNewProject = GetProdData(1);

            prodOldProjects.ParseProject.ProgramNames = prodNewProject.PouNames;

            return prodOldProjects.ParseProject;
        }

        #endregion
        #region Io Card
        /// <summary>
        /// Inserts the IOCARD keyword in front of item 1's token list, so it comes first.
        /// </summary>
        private List<MicroLogixTokenData> IOCARD_prod_2F1B()
        {
            MicroLogixTokenData IOCARDTok = GetTokenData(0, MicroLogixTokenType.KeyWord);
            UserStackData prodTokenList = GetProdData(1);
            prodTokenList.Tokens.Insert(0, IOCARDTok);
            return prodTokenList.Tokens;
        }
        #endregion
        #region Module Configuration

        private void Module_configuration_0()
        {
            throw new NotImplementedException("// Module_configuration : ");
        }

        /// <summary>
        /// The comment string from item 0 and the slot list from item 1 make up the module
        /// configuration.
        /// </summary>
        private ModuleConfiguration Module_configuration_4119()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.String);
            UserStackData prodSlots = GetProdData(1);
            ModuleConfiguration moduleConfig = new ModuleConfiguration() { Comment = tok, Slotslist = prodSlots.Slots };
            return moduleConfig;
        }

        #endregion

        #region Force

        /// <summary>
        /// With no force keyword, stack item 22 has no Token.
        /// </summary>
        private void Force_opt_0()
        {

        }

        private MicroLogixTokenData Force_opt_686B()
        {
            MicroLogixTokenData tok = GetTokenData(0, MicroLogixTokenType.KeyWord);
            return tok;
        }

        /// <summary>
        /// Builds the list from the keyword at item 0, then item 1's token only if it is present,
        /// then item 2's token without a check, then the keyword at item 3. The list therefore has
        /// three or four entries.
        /// </summary>
        private List<MicroLogixTokenData> Comment_Variable_8A3()
        {
            MicroLogixTokenData fst = GetTokenData(0, MicroLogixTokenType.KeyWord);
            UserStackData secondmandatorytok = GetProdData(1);
            UserStackData thirdmandatorytok = GetProdData(2);
            MicroLogixTokenData fou = GetTokenData(3, MicroLogixTokenType.KeyWord);

            List<MicroLogixTokenData> returnList = new List<MicroLogixTokenData> { fst };
            if (secondmandatorytok.Token != null)
            {
                returnList.Add(secondmandatorytok.Token);
            }
            returnList.Add(thirdmandatorytok.Token);
            returnList.Add(fou);

            return returnList;
        }

        #endregion

        #region Comment Opt

        private void comment_opt_0()
        {
        }

        #endregion

        #region Program Header
        /// <summary>
        /// The header combines the keyword at item 0 with the tokens of items 1 to 3.
        /// </summary>
        private SlcProgramHeader Program_Header_50A4()
        {
            MicroLogixTokenData tokDATE = GetTokenData(0, MicroLogixTokenType.KeyWord);

            UserStackData prodCreatedBy = (UserStackData)GetProductionItemData(1);

            UserStackData prodCreated = (UserStackData)GetProductionItemData(2);

            UserStackData prodEmbeddedComment = (UserStackData)GetProductionItemData(3);

            return new SlcProgramHeader(tokDATE, prodCreatedBy.Token, prodCreated.Token, prodEmbeddedComment.Token);
        }

        #endregion

        #region Debug

        private void Debug_prod_0()
        {
        }

        private bool Debug_prod_96DA()
        {
            return true;
        }

        #endregion

        #region  Body prods

        /// <summary>
        /// Ends the body list with a new empty list. The four Body_Prod rules below each insert one
        /// BodyProd, tagged with its section kind, in front of the rest.
        /// </summary>
        private List<BodyProd> Body_Prod_0()
        {
            List<BodyProd> emptyList = new List<BodyProd>();
            return emptyList;
        }

        private List<BodyProd> Body_Prod_61C2()
        {
            UserStackData prodForceSection = GetProdData(0);
            UserStackData prodsBodyProds = GetProdData(1);
            BodyProd bodyprodToInsert = new BodyProd() { BodyProdType = MicroLogixBodyProd.ForceSection, Section = prodForceSection.Section };
            prodsBodyProds.BodyProds.Insert(0, bodyprodToInsert);
            return prodsBodyProds.BodyProds;

        }

        private List<BodyProd> Body_Prod_FDE4()
        {
            UserStackData prodLadder = GetProdData(0);
            UserStackData prodsBodyProds = GetProdData(1);
            BodyProd bodyProdToInsert = new BodyProd() { BodyProdType = MicroLogixBodyProd.Ladder, Ladder = prodLadder.Ladder };
            prodsBodyProds.BodyProds.Insert(0, bodyProdToInsert);
            return prodsBodyProds.BodyProds;
        }

        private List<BodyProd> Body_Prod_21C9()
        {
            UserStackData prodDataSection = GetProdData(0);
            UserStackData prodsBodyProds = GetProdData(1);
            BodyProd bodyProdToInsert = new BodyProd() { BodyProdType = MicroLogixBodyProd.DataSection, Section = prodDataSection.Section };
            prodsBodyProds.BodyProds.Insert(0, bodyProdToInsert);
            return prodsBodyProds.BodyProds;
        }

        private List<BodyProd> Body_Prod_EE96()
        {
            UserStackData prodProjects = GetProdData(0);
            UserStackData prodsBodyProds = GetProdData(1);
            BodyProd bodyProdToInsert = new BodyProd() { BodyProdType = MicroLogixBodyProd.Projects, Projects = prodProjects.ParseProject };
            prodsBodyProds.BodyProds.Insert(0, bodyProdToInsert);
            return prodsBodyProds.BodyProds;
        }

        #endregion

        #region Heading

        /// <summary>
        /// The rack comment from item 1 is a single token, and the other two parts are nodes built
        /// earlier.
        /// </summary>
        private Heading Heading_Prod_B291()
        {
            UserStackData prodProgramHeader = GetProdData(0);
            UserStackData prodRackComment = GetProdData(1);
            UserStackData prodModuleConfig = GetProdData(2);

            Heading hd = new Heading() { ProgramHeader = prodProgramHeader.ProgramHeader, RackComment = prodRackComment.Token, ModuleConfiguration = prodModuleConfig.ModuleConfiguration };
            return hd;
        }

        #endregion

        #region BOM

        private void BOM_opt_0()
        {
            // empty; no BOM in file
        }

        private void BOM_opt_710C()
        {
            throw new NotImplementedException(@"// BOM_opt : BOM");
        }

        #endregion

        #region Start

        /// <summary>
        /// Item 0, the optional byte-order mark, is not used. The heading (item 1) and body list
        /// (item 2) become the result, which is stored in the public StartProduction field.
        /// </summary>
        private void Start_E5F8()
        {
            UserStackData prodHeading = GetProdData(1);
            UserStackData prodBodyList = GetProdData(2);
            StartProduction sp = new StartProduction() { Heading = prodHeading.Heading, BodyProds = prodBodyList.BodyProds };
            StartProduction = sp;
        }

        #endregion

    }
}
