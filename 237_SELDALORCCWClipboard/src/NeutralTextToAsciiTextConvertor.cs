/*
 * Turns neutral rung text into ASCII ladder text. SplitNeutralText breaks rungs at semicolons.
 * NeutralToAsciiForBranch replaces '[', ']' and ',' outside parentheses with BST, BND and NXB,
 * then rewrites each instruction "NAME(p1,p2)" as "NAME p1 p2". A character counts as outside
 * parentheses when the text before it holds as many '(' as ')'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SELDALOR.CCWClipboard
{
    public class NeutralTextToAsciiTextConvertor
    {
        public List<string> SplitNeutralText(string data)
        {
            // Blank input gives null, not an empty list; the Logix Designer convertor checks for
            // it.
            if (string.IsNullOrWhiteSpace(data)) return null;
            var separtor = new[] { ";" };
            // Empty entries are kept, so a trailing semicolon yields a final empty item; "A; B;"
            // gives "A", "B" and "".
            return data.Trim().Split(separtor, StringSplitOptions.None).Select(x => x.TrimStart()).ToList();
        }

        public string NeutralToAsciiForBranch(string data)
        {
            // Branch characters are replaced before the instruction pass, so only commas inside
            // parentheses are left for GetParameterList to split.
            data = CheckBranchRelatedCharacter(data,Common.NeutralBranchStart,Common.AsciiBranchStart);
            data = CheckBranchRelatedCharacter(data,Common.NeutralBranchEnd,Common.AsciiBranchEnd);
            data = CheckBranchRelatedCharacter(data,Common.NeutralSeparatorForSubBranch,Common.AsciiNextBranch);
            data = CheckConstantStringParameter(data);
            return data;
        }

        /// <summary>
        /// Replaces each separator that has equal numbers of '(' and ')' before it in the original
        /// text. Positions come from the original, and each earlier replacement lengthens the
        /// builder by three characters (four for one). So the builder position is index + 3 ×
        /// replacements. In "[A][B]" the '[' at 0 becomes "BST ", and the '[' at 3 is found at 3 +
        /// 3 = 6 in "BST A][B]".
        /// </summary>
        private string CheckBranchRelatedCharacter(string data,char separator,string replaceString)
        {
            var fixedIndex = 0;
            var sb = new StringBuilder(data);
            if (!data.Contains(separator)) return data;
            var dataList = data.ToList();
            for (var index = 0; index < dataList.Count; index++)
            {
                
                if (!dataList[index].Equals(separator)) continue;
                var str = data.Substring(0, index);
                // Split returns one more piece than there are separators, so equal piece counts
                // mean equal numbers of '(' and ')'.
                var countLeftBracket = str.Split(Common.NeutralParameterStart).Length;
                var countRightBracket = str.Split(Common.NeutralParameterEnd).Length;
                if (countLeftBracket != countRightBracket) continue;
                sb = sb.Remove(index + fixedIndex * (Common.AsciiBranchStart.Length - 1), 1);
                sb = sb.Insert(index + fixedIndex * (Common.AsciiBranchStart.Length - 1), replaceString);
                fixedIndex++;
            }
            dataList.Clear();
            data = sb.ToString();
            sb.Clear();
            return data;
        }

        /// <summary>
        /// Blanks each top-level '(' and its matching ')' to spaces in a copy, collecting the text
        /// before '(' as the name and the text between as the body. A name runs from just after the
        /// previous ')', so it also carries any branch keywords and spaces in between.
        /// </summary>
        private string GetFunctionNameAndBody(string data,ref List<string> functionNameList, ref List<string> functionBodyList)
        {
            var sb = new StringBuilder(data);
            var dataList = data.ToList();
            var stratPosition = 0;
            var countZero = false;
            for (var index = 0; index < dataList.Count; index++)
            {
                if (dataList[index].Equals(Common.NeutralParameterStart) && IsNeutralParameterFlag(sb.ToString(),index, Common.NeutralParameterStart))
                {
                    var positionOfLeftBracket = index;
                    // Blanking '(' in the builder lets its matching ')' look balanced. In
                    // "MOV(a(b),c)" the ')' at 7 still has an unmatched '(' before it, while the
                    // ')' at 10 is balanced.
                    sb = sb.Remove(index, 1);
                    sb = sb.Insert(index, Common.SpaceCharacter);
                    var functionName = data.Substring(stratPosition, positionOfLeftBracket - stratPosition);
                    functionNameList.Add(functionName);
                    for (var indexRight = positionOfLeftBracket; indexRight < dataList.Count; indexRight++)
                    {
                        if (!dataList[indexRight].Equals(Common.NeutralParameterEnd) || !IsNeutralParameterFlag(sb.ToString(), indexRight, Common.NeutralParameterEnd)) continue;
                        sb = sb.Remove(indexRight, 1);
                        sb = sb.Insert(indexRight, Common.SpaceCharacter);
                        stratPosition = indexRight;
                        var bodyParameter = data.Substring(positionOfLeftBracket + 1, stratPosition - positionOfLeftBracket - 1);
                        functionBodyList.Add(bodyParameter);
                        if (string.IsNullOrWhiteSpace(bodyParameter)) countZero = true;
                        stratPosition++;
                        // The outer loop's increment then skips the character right after ')'.
                        index = stratPosition;
                        break;
                    }
                }
                // Stops when the last ')' was the final character.
                if (stratPosition == sb.Length) break;
            }

            // An empty body such as "NOP()" leaves two spaces together, and each such pair becomes
            // one space.
            if (countZero) sb = sb.Replace(Common.SpaceCharacter + Common.SpaceCharacter, Common.SpaceCharacter);
            data = sb.ToString().TrimEnd();
            sb.Clear();
            return data;
        }


        /// <summary>
        /// Rebuilds each instruction as "name param param". Double quotes are dropped, and a
        /// parameter with a space but no apostrophe is wrapped in single quotes. MSG(a,"hi there")
        /// becomes "MSG a 'hi there'". Here the divided text is also 16 characters, since 16 − 2 +
        /// 2 = 16, so no tail is appended.
        /// </summary>
        private string CheckConstantStringParameter(string data)
        {
            var functionNameList = new List<string>();
            var functionBodyList = new List<string>();
            var divide = GetFunctionNameAndBody(data,ref functionNameList, ref functionBodyList);
            var returnSb = new List<string>();
            var parameterListSb = new List<string>();
            var appendCount = 0;
            var removedCount = 0;
            for (var index = 0; index < functionBodyList.Count; index++)
            {
                var functionBody = functionBodyList[index];
                if (string.IsNullOrWhiteSpace(functionBody))
                {
                    // An instruction with an empty body keeps only its name.
                    returnSb.Add(functionNameList[index]);
                    continue;
                }
                
                var parameterList = GetParameterList(functionBody);
                foreach (var parameter in parameterList)
                {
                    // Counts the double quotes removed from this parameter for the offset used
                    // below.
                    removedCount += parameter.Length - parameter.Replace(Common.NeturalSepartorForParameters, "").Length;
                    if (parameter.Contains(Common.SpaceCharacter) && !parameter.Contains(Common.Apostrophe))
                    {
                        
                        var strForConvert = $"{Common.Apostrophe}{parameter.Replace(Common.NeturalSepartorForParameters, "")}{Common.Apostrophe}";
                        parameterListSb.Add(strForConvert);
                        appendCount++;
                    }
                    else parameterListSb.Add(parameter.Replace(Common.NeturalSepartorForParameters, ""));
                }
                functionBodyList[index] = string.Join(Common.SpaceCharacter, parameterListSb);
                parameterListSb.Clear();
                returnSb.Add(functionNameList[index] + Common.SpaceCharacter + functionBodyList[index]);
            }
            var returnString = string.Join(Common.SpaceCharacter, returnSb);

            // Text after the last instruction is copied from the divided text; each added pair of
            // quotes is subtracted and each removed double quote is added back so the cut point lines up.
            if (returnString.Length - appendCount * 2 + removedCount < divide.Length)
            {
                var str = divide.Substring(returnString.Length - appendCount * 2 + removedCount);
                returnString += str;
            }

            // Drops a space left before each line break.
            returnString = returnString.Replace(" \n", "\n");
            functionBodyList.Clear();
            functionNameList.Clear();
            returnSb.Clear();
            return returnString.TrimEnd();

        }
        
        /// <summary>
        /// Splits a body at commas outside both the first "[...]" and the first quoted string found
        /// from the current parameter's start. The text after the last split is always added, so
        /// "a,b[1,2]" gives "a" and "b[1,2]".
        /// </summary>
        private List<string> GetParameterList(string function)
        {
            // The caller skips blank bodies before calling.
            if (string.IsNullOrWhiteSpace(function)) return null;
            var paraList = new List<string>();
            var charList = function.ToList();
            var temporary = 0;
            var charStart = 0;
            for (var index = 0; index < charList.Count; index++)
            {
                if (!charList[index].Equals(Common.NeutralSeparatorForSubBranch)) continue;
                if(IsArrayComma(function,index,temporary)) continue;
                if(IsStringComma(function,index,temporary))continue;
                charStart = index;
                paraList.Add(function.Substring(temporary, charStart - temporary));
                temporary = charStart + 1;
            }
            paraList.Add(function.Substring(temporary, function.Length - temporary));
            return paraList;
        }

        /// <summary>
        /// Only the first '[' at or after startPosition and the first ']' after it are checked.
        /// </summary>
        private bool IsArrayComma(string data,int position,int startPosition)
        {
            if(!data[position].Equals(Common.NeutralSeparatorForSubBranch)) return false;
            var leftQuEotes = data.IndexOf(Common.NeutralBranchStart,startPosition);
            if(leftQuEotes == -1)return false;
            var rightQuoes = data.IndexOf(Common.NeutralBranchEnd, leftQuEotes);
            if(rightQuoes== -1) return false;
            if (position > leftQuEotes && position < rightQuoes) return true;
            return false;

        }

        /// <summary>
        /// Only the first pair of double quotes at or after startPosition is checked.
        /// </summary>
        private bool IsStringComma(string data, int position, int startPosition)
        {
            if(!data[position].Equals(Common.NeutralSeparatorForSubBranch)) return false;
            var index = data.IndexOf(Common.NeturalSepartorForParameters, startPosition,StringComparison.Ordinal);
            if (index == -1) return false;
            var secondIndex = data.IndexOf(Common.NeturalSepartorForParameters, index + 1, StringComparison.Ordinal);
            if (secondIndex == -1) return false;
            if (position > index && position < secondIndex) return true;
            return false;
        }

        /// <summary>
        /// True when the character at index is the separator and the text before it has equal
        /// numbers of '(' and ')'.
        /// </summary>
        private bool IsNeutralParameterFlag(string data, int index,char separator)
        {
            if (!data.Contains(separator)) return false;
            if (!data[index].Equals(separator)) return false;
            var ss = data.Substring(0, index);
            var countLeftBracket = ss.Split(Common.NeutralParameterStart).Length;
            var countRightBracket = ss.Split(Common.NeutralParameterEnd).Length;
            if (countLeftBracket == countRightBracket) return true;
            return false;
        }
       
    }
}
