/*
 * Decides whether the word at a reader position belongs to an Unknown span in ladder-instruction
 * text, and if so moves the reader to that span's end. IsUnKnown only looks at positions that
 * start the buffer or follow a space, tab or newline. It reads the next word with GetNextWord,
 * classifies it with ParseIdentifier and checks it against the current function's expected
 * parameters from the instructions model. State carries across calls: the last function name, the
 * parameters seen after it, and IsMustFunction. The buffer start, newlines and BST, BND and NXB
 * set IsMustFunction so that the next word must be a function. Results therefore depend on earlier
 * calls, and a call at offset 0 resets that state.
 */
using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Text;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput;

namespace SELDALOR.TextBaseLadderEditor
{
    /// <summary>
    /// State is held per instance, so each instance tracks one sequence of IsUnKnown calls.
    /// </summary>
    public class UnknownInstructionProc
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnknownInstructionProc"/> class.
        /// </summary>
        /// <param name="instructionModel">The instruction model.</param>
        public UnknownInstructionProc(IInstructionsModel instructionModel)
        {
            this.instructionModel = instructionModel;
        }

        /// <summary>
        /// 双括号字符list（例如：'abc'）
        /// </summary>
        private readonly List<string> pairsSymbolsList = new List<string>() { "'" };

        /// <summary>
        /// Parameter words accepted since the last function name, in order; passed to GetParameters
        /// together with the function name, and cleared when a new function name is read.
        /// </summary>
        private readonly List<string> paramList = new List<string>();

        /// <summary>
        /// 当前函数指令名
        /// </summary>
        private string currentPouName;

        /// <summary>
        /// 当前功能块参数的索引
        /// </summary>
        private int idxCurrentParameter;

        /// <summary>
        /// Source of function names, mapping names, instantiability and parameter lists; every
        /// classification beyond the branch keywords and the Unknown prefix comes from it.
        /// </summary>
        private readonly IInstructionsModel instructionModel;

        /// <summary>
        /// 标记，全文，下一条指令是否必须为函数
        /// </summary>
        public bool IsMustFunction { private get; set; }

        /// <summary>
        /// 判定ReaderSub是否为Unknown指令
        /// </summary>
        /// <param name="reader">当前位置向后的文本</param>
        /// <returns>如果是 Unknown指令并且光标之前的部分也属于Unknown指令，返回true</returns>
        public bool IsUnKnown(ITextBufferReader reader)
        {
            // The offset is restored before returning false, so a non-Unknown result leaves the
            // reader where it was; on true the reader stays at the end of the span found by
            // FindUnknownEnd.
            int backtrackOffset = reader.Offset;
            bool possibleRightBegin = false;

            // Offset 0 starts a fresh scan: the first word must be a function, and the parameter
            // count restarts.
            if (reader.Offset == 0)
            {
                IsMustFunction = true;
                possibleRightBegin = true;
                this.idxCurrentParameter = 0;
            }
            else
            {
                // Stepping back one char and reading it returns the reader to the original offset;
                // a word can start here only after a space, tab or newline, so positions inside a
                // word are never classified.
                reader.Offset--;
                char backtrackChar = reader.Read();
                if (IsSeparator(backtrackChar))
                {
                    possibleRightBegin = true;
                }
            }

            if (possibleRightBegin)
            {
                bool isLineEnd;
                // Consumes the word; isLineEnd reports whether a newline ended it.
                string strFirNext = GetNextWord(reader, out isLineEnd);
                if (!string.IsNullOrEmpty(strFirNext))
                {
                    bool bIsWrong = false;
                    // ParseIdentifier also updates IsMustFunction: true after BST, BND or NXB,
                    // false after a function name or an Unknown-prefixed word. Codes 12, 13 and 14
                    // match no case below and never mark an error.
                    int regCode = ParseIdentifier(strFirNext);
                    switch (regCode)
                    {
                        // 取到功能名
                        case 11:
                            {
                                // A function name starts a new parameter sequence.
                                this.currentPouName = strFirNext;
                                this.idxCurrentParameter = 0;
                                this.paramList.Clear();
                                break;
                            }
                        // 取到功能块参数名
                        case 3:
                            {
                                // A plain word where a function is required, such as the first
                                // word of a line or the word after BST, is Unknown.
                                if (this.IsMustFunction)
                                {
                                    bIsWrong = true;
                                    break;
                                }

                                string mapingName = this.instructionModel.GetMapingName(this.currentPouName);
                                // Only the first parameter of an instantiable POU is validated
                                // with bIsFunction set to true.
                                bool bIsFunction = (this.idxCurrentParameter == 0) && this.instructionModel.IsPouInstanciable(mapingName);
                                if (!LdInputValidation.IsVaildParameterName(strFirNext, bIsFunction))
                                {
                                    bIsWrong = true;
                                    break;
                                }

                                this.paramList.Add(strFirNext);
                                // Example: if GetParameters returns two names, words a and b raise
                                // the index to 1 and 2; a third word c raises it to 3, which
                                // exceeds 2, so c starts an Unknown span.
                                List<string> parameterNames = this.instructionModel.GetParameters(this.currentPouName, this.paramList);
                                this.idxCurrentParameter++;
                                if (this.idxCurrentParameter > parameterNames.Count)
                                {
                                    bIsWrong = true;
                                }

                                break;
                            }

                        // A word already carrying the Unknown prefix is reported as Unknown again;
                        // ParseIdentifier has just cleared IsMustFunction for it.
                        case 17:
                            bIsWrong = true;
                            break;
                    }

                    if (bIsWrong)
                    {
                        // Advances the reader past the rest of the bad span; isLineEnd becomes
                        // true there if a newline is reached.
                        FindUnknownEnd(reader, ref isLineEnd);
                        if (isLineEnd)
                        {
                            // Once the span has reached a newline, the next line must again begin
                            // with a function.
                            this.IsMustFunction = true;
                        }

                        return true;
                    }
                }

                // A valid word followed by a newline still requires the next word to be a
                // function.
                if (isLineEnd)
                {
                    this.IsMustFunction = true;
                }
            }

            reader.Offset = backtrackOffset;
            return false;
        }

        /// <summary>
        /// 获取Unknown的末端
        /// </summary>
        /// <param name="reader">当前位置向后的文本</param>
        /// <param name="isLineEnd">如果当前读取部分为最后一行，为真；反之为假。</param>
        private void FindUnknownEnd(ITextBufferReader reader, ref bool isLineEnd)
        {
            // The span grows word by word until it hits a newline, the end of the text, or a word
            // that starts a new element: a function name, an Unknown-prefixed word, BST, BND or
            // NXB.
            while (!isLineEnd && !reader.IsAtEnd)
            {
                char readChar = reader.Peek();
                // Skips gaps between words; a newline consumed here ends the span on the current
                // line, and IgnoreSpaceKey moves the end back to just after the last non-blank
                // char.
                while (IsSeparator(readChar) || char.IsWhiteSpace(readChar))
                {
                    reader.Read();
                    if (readChar == '\n')
                    {
                        isLineEnd = true;
                        IgnoreSpaceKey(reader);
                        return;
                    }

                    readChar = reader.Peek();
                }

                int readBack = reader.Offset;
                string str = GetNextWord(reader, out isLineEnd);
                if (IsFunctionName(str) || str.StartsWith(TextLDResource.UnknownPrefix) || IsBranchStart(str) || IsBranchEnd(str) || IsNextBranch(str))
                {
                    // Rewinds to the start of the stopping word so it is left for the next call,
                    // then trims the preceding blanks. Example: for "foo  BST" the span ends right
                    // after foo, not just before BST.
                    reader.Offset = readBack;
                    IgnoreSpaceKey(reader);
                    return;
                }
            }

            // Reached when GetNextWord met a newline or the text ended; trailing blanks are again
            // excluded from the span.
            IgnoreSpaceKey(reader);
        }


        /// <summary>
        /// 取当前offset之后的截取部分字符串（带参数的指令必须截到以下符号:指令名,参数名,[],bst,bnd,nxb）
        /// </summary>
        /// <param name="reader">当前位置向后的文本</param>
        /// <param name="isLineEnd">（输出参数）如果当前读取部分为最后一行，为真；反之为假。</param>
        /// <returns>当前offset之后的截取部分字符串</returns>
        private string GetNextWord(ITextBufferReader reader, out bool isLineEnd)
        {
            isLineEnd = false;
            string strResult = string.Empty;
            while (!reader.IsAtEnd)
            {
                char code = reader.Read();
                // A newline is consumed and ends the word, while other whitespace is put back, so
                // the reader stops on it.
                if (code == '\n')
                {
                    isLineEnd = true;
                    return strResult;
                }

                if (char.IsWhiteSpace(code))
                {
                    reader.Offset--;
                    return strResult;
                }

                // A quote starts a constant that may contain spaces. If a closing quote follows on
                // the same line, the whole quoted text is appended and the word ends right after
                // it, so 'a b' is one word. Without a closing quote, the quote is kept as an
                // ordinary char.
                if (this.IsPairsSymbol(code.ToString()))
                {
                    string tmpString = this.GetConstantStringWithinPairsSymbol(code, reader);
                    if (!string.IsNullOrWhiteSpace(tmpString))
                    {
                        strResult += tmpString;
                        return strResult;
                    }
                }

                strResult += code.ToString();
            }

            return strResult;
        }

        /// <summary>
        /// 如果当前符号是"'"类型的需要获取中间的完整字符。
        /// </summary>
        /// <param name="symbol">成对符号</param>
        /// <param name="reader">文本读取器</param>
        /// <returns>提取的字符串</returns>
        private string GetConstantStringWithinPairsSymbol(char symbol, ITextBufferReader reader)
        {
            string result = string.Empty;
            if (string.IsNullOrWhiteSpace(symbol.ToString()) || reader == null)
            {
                return result;
            }

            // 减1从当前位置取，包括当前位置
            string readerSub = reader.GetSubstring(reader.Offset - 1, reader.Length - reader.Offset + 1);
            // Cutting at the first newline keeps the search for the closing quote on the current
            // line; the newline itself stays in readerSub.
            if (readerSub.Contains('\n'))
            {
                int newLineIndex = readerSub.IndexOf('\n');
                readerSub = readerSub.Substring(0, newLineIndex + 1);
            }

            if (this.IsPairsInTextOfSymbol(symbol.ToString(), readerSub))
            {
                string tmpString = this.GetConstantStringWithinPairsSymbol(symbol, readerSub);
                if (!string.IsNullOrWhiteSpace(tmpString))
                {
                    result += tmpString;
                    // The opening quote was already read, so the offset moves by the constant's
                    // length minus one. Example: a quote at 5 leaves the offset at 6, and the
                    // 5-char constant 'a b' moves it to 10, just past the closing quote.
                    reader.Offset = reader.Offset + tmpString.Length - 1;
                    return result;
                }
            }

            return result;
        }

        /// <summary>
        /// 判断当前指令是否是分支开始
        /// </summary>
        /// <param name="identifier">指令名</param>
        /// <returns>是分支开始，返回真</returns>
        private bool IsBranchStart(string identifier)
        {
            // ToUpper makes the match case-insensitive, so bst, Bst and BST all match; the same
            // holds for BND and NXB.
            return identifier.ToUpper() == "BST";
        }

        /// <summary>
        /// 判断当前指令是否是分支结束
        /// </summary>
        /// <param name="identifier">指令名</param>
        /// <returns>是分支结束，返回真</returns>
        private bool IsBranchEnd(string identifier)
        {
            return identifier.ToUpper() == "BND";
        }

        /// <summary>
        /// 判断当前指令是否是下一个分支
        /// </summary>
        /// <param name="identifier">指令名</param>
        /// <returns>是下一个分支，返回真</returns>
        private bool IsNextBranch(string identifier)
        {
            return identifier.ToUpper() == "NXB";
        }

        /// <summary>
        /// 判断当前指令是否为函数指令
        /// </summary>
        /// <param name="identifier">标记字符串</param>
        /// <returns>当前指令是否为函数指令，如果是，返回真</returns>
        private bool IsFunctionName(string identifier)
        {
            // Without a model, no word counts as a function name.
            return this.instructionModel != null && this.instructionModel.IsFunctionName(identifier);
        }

        /// <summary>
        /// 忽略叠加的空格符号
        /// </summary>
        /// <param name="reader">当前位置向后的文本</param>
        private void IgnoreSpaceKey(ITextBufferReader reader)
        {
            // Walks back from the char before the offset over blanks, then steps forward one,
            // leaving the offset just after the last non-blank char. Example: in "X  Y" with the
            // offset at 3 on Y, it steps to 2 and 1, stops at 0 on X, and ends at 1.
            reader.Offset--;
            char readChar = reader.Peek();
            while (IsSeparator(readChar) || char.IsWhiteSpace(readChar))
            {
                reader.Offset--;
                readChar = reader.Peek();
            }

            reader.Offset++;
        }

        /// <summary>
        /// 解析指令并根据指令情况设置必须为函数标记
        /// </summary>
        /// <param name="identifier">截取的指令文本段</param>
        /// <returns>指令所属字典</returns>
        private int ParseIdentifier(string identifier)
        {
            // Branch keywords are checked before the model, so they win over any function of the
            // same name. Codes: 11 function, 12 to 14 branch keywords, 17 Unknown prefix, and 3
            // for anything else, which IsUnKnown treats as a parameter.
            if (IsBranchStart(identifier))
            {
                this.IsMustFunction = true;
                return 12;
            }

            if (IsBranchEnd(identifier))
            {
                this.IsMustFunction = true;
                return 13;
            }

            if (IsNextBranch(identifier))
            {
                this.IsMustFunction = true;
                return 14;
            }

            if (IsFunctionName(identifier))
            {
                this.IsMustFunction = false;
                return 11;
            }

            if (this.IsUnknownName(identifier))
            {
                this.IsMustFunction = false;
                return 17;
            }

            return 3;
        }

        /// <summary>
        /// 判断当前指令是否是Unknown开头的指令
        /// </summary>
        /// <param name="identifier">标记字符串</param>
        /// <returns>是Unknown指令返回真</returns>
        private bool IsUnknownName(string identifier)
        {
            return identifier.StartsWith(TextLDResource.UnknownPrefix);
        }

        /// <summary>
        /// 是否是分隔符
        /// </summary>
        /// <param name="c">输入的字符</param>
        /// <returns>真如果输入字符是分隔符</returns>
        private bool IsSeparator(char c)
        {
            // Carriage return is not listed here; callers that also test char.IsWhiteSpace still
            // skip it.
            return c == ' ' || c == '\t' || c == '\n';
        }

        /// <summary>
        /// 判断传入的参数是不是双括号类型（例如：'ABC'）
        /// </summary>
        /// <param name="symbol">输入的字符串</param>
        /// <returns>是双括号返回真</returns>
        private bool IsPairsSymbol(string symbol)
        {
            if (string.IsNullOrWhiteSpace(symbol))
            {
                return false;
            }

            // The list holds only the single quote, so this is true only for "'".
            return pairsSymbolsList.FirstOrDefault(x => string.Equals(x, symbol, System.StringComparison.OrdinalIgnoreCase)) != null;
        }

        /// <summary>
        /// 判断传入的输入文本中是否还有传入的符号
        /// </summary>
        /// <param name="symbol">符号</param>
        /// <param name="inputText">所输入文本</param>
        /// <returns>双括号个数大于等于1返回真</returns>
        private bool IsPairsInTextOfSymbol(string symbol, string inputText)
        {
            if (string.IsNullOrWhiteSpace(symbol) || string.IsNullOrWhiteSpace(inputText))
            {
                return false;
            }

            // For a one-char symbol, the length lost by removing it equals its count. For example,
            // "'ab'" drops from 4 to 2 chars, so two quotes are present and a pair is possible.
            string replacedCurStyleText = inputText.Replace(symbol, string.Empty);

            if (inputText.Length - replacedCurStyleText.Length >= 2)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 如果当前符号是"'"类型的需要获取中间的完整字符。
        /// </summary>
        /// <param name="symbol">成对符号</param>
        /// <param name="readerSub">传递过来的字符串对象</param>
        /// <returns>提取的字符串</returns>
        private string GetConstantStringWithinPairsSymbol(char symbol, string readerSub)
        {
            string result = string.Empty;
            if (string.IsNullOrWhiteSpace(symbol.ToString()) || string.IsNullOrWhiteSpace(readerSub))
            {
                return result;
            }

            if (!this.IsPairsInTextOfSymbol(symbol.ToString(), readerSub))
            {
                return result;
            }

            // The result runs from the first symbol to the second, both included; any later
            // symbols are ignored.
            int index = readerSub.IndexOf(symbol);
            if (index >= 0)
            {
                int index2 = readerSub.IndexOf(symbol, index + 1, readerSub.Length - index - 1);
                if (index2 >= 0)
                {
                    result = readerSub.Substring(index, index2 - index + 1);
                }
            }

            return result;
        }
    }
}
