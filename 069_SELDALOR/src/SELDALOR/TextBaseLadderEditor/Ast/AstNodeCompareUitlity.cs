namespace SELDALOR.TextBaseLadderEditor.Ast
{
    #region Using declarations.

    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

    using System.Collections.Generic;
    using System.Xml;

    #endregion

    /// <summary>
    /// The ast node compare uitlity.
    /// </summary>
    public static class AstNodeCompareUitlity
    {
        #region FIELDS

        /// <summary>
        /// The function name mapping.
        /// </summary>
        public static Dictionary<string, string> FunctionNameMapping = new Dictionary<string, string>
                                                            {
                                                                { "-", "__SUB__" },
                                                                { "*", "__MUL__" },
                                                                { "/", "__DIV__" },
                                                                { "+", "__ADD__" },
                                                                { "<", "__LES__" },
                                                                { "<=", "__LEQ__" },
                                                                { "<>", "__NEQ__" },
                                                                { "=", "__EQU__" },
                                                                { ">", "__GRT__" },
                                                                { ">=", "__GEQ__" },
                                                            };

        #endregion

        /// <summary>
        /// Compares two nodes and returns the XmlDocument including the information of their diffferences.
        /// </summary>
        /// <param name="oldRungNode">
        /// The old <see cref="RungAstNode"/>.
        /// </param>
        /// <param name="newRungNode">
        /// The new <see cref="RungAstNode"/>.
        /// </param>
        /// <returns>
        /// The <see cref="XmlDocument"/>.
        /// </returns>
        public static XmlDocument CompareAstNodes(RungAstNode oldRungNode, RungAstNode newRungNode)
        {
            var rungXm1XTree = new SELDALOR.AstCompare.XTree(oldRungNode);
            var rungXm2XTree = new SELDALOR.AstCompare.XTree(newRungNode);

            SELDALOR.AstCompare.XDiff.Diff(rungXm1XTree, rungXm2XTree);

            var diffWriter = new SELDALOR.AstCompare.Writers.DiffWriter();

            // The diff is read from the new tree after XDiff.Diff has marked both trees.
            var diffXmlDoc = diffWriter.GetDiff(rungXm2XTree);

            return diffXmlDoc;
        }

    }
}
