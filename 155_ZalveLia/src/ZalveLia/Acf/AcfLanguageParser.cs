/*
 * Adds helpers to the parser base that, during a reduction callback, turn one production item or a
 * run of items into an AcfTokenStackData. The result holds the matching slice of Text with its
 * offset, line and column. Both helpers rely on GetProductionItemInfo, which succeeds only while a
 * reduction is active and the index is below the production length. Otherwise they throw
 * InvalidOperationException.
 */
using System;

namespace ZalveLia.Acf
{
    using Oblelin.Parser;

    public class AcfLanguageParser
        : ParserBase
    {
        /// <summary>
        /// attribute is the zero-based index of an item in the production being reduced; for
        /// example, 1 in a three-item production reads the second item.
        /// </summary>
        protected AcfTokenStackData GetProductionTokenData(int attribute)
        {
            TextInfo info = new TextInfo();

            if (GetProductionItemInfo(attribute, info))
            {
                int bi = info.startPos.nOffs;
                // The slice is cut from the whole input Text, so a null Text or a span running
                // past its end makes Substring throw.
                string text = Text.Substring(bi, info.nLength);
                int ln = info.startPos.nLine;
                int cn = info.startPos.nCol;
                return new AcfTokenStackData(bi, ln, cn, text);
            }

            throw new InvalidOperationException(
                string.Format("invalid production attribute={0}", attribute));
        }

        protected AcfTokenStackData GetProductionTokenData(int beginAttribute, int endAttribute)
        {
            TextInfo beginInfo = new TextInfo();
            TextInfo endInfo = new TextInfo();

            if (!GetProductionItemInfo(beginAttribute, beginInfo))
            {
                throw new InvalidOperationException(
                    string.Format("invalid production begin attribute={0}", beginAttribute));
            }

            if (!GetProductionItemInfo(endAttribute, endInfo))
            {
                throw new InvalidOperationException(
                    string.Format("invalid production end attribute={0}", endAttribute));
            }

            int bi = beginInfo.startPos.nOffs;
            // The span runs from the first item's offset to the end of the last item.
            // For example, begin at 10 and end at 14 with length 3 gives 14 +
            // 3 - 10 = 7 characters, so Text must reach offset 16 or Substring throws.
            int len = endInfo.startPos.nOffs + endInfo.nLength - bi;
            string text = Text.Substring(bi, len);
            int ln = beginInfo.startPos.nLine;
            int cn = beginInfo.startPos.nCol;
            return new AcfTokenStackData(bi, ln, cn, text);
        }
    }
}
