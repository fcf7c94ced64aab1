/*
 * Builds a VariableAstNode from a parser match by wrapping one child construction node. When the
 * child yields a variable node and matches exist, TraverseName rebuilds the name from the first
 * match's subtree, joining identifiers with dots, brackets and commas. When there are no matches,
 * CreateUnknownVariable reads the raw text from the editor document. It then tags that range
 * through a tagger stored in the document properties and returns an UnknowVariableAstNode. Only
 * the three-argument constructor supplies the document and provider that this second path needs.
 */
using System.Linq;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.LLParser;
using ActiproSoftware.Text.Parsing.LLParser.Implementation;
using ActiproSoftware.Text.Tagging;
using ActiproSoftware.Text.Tagging.Implementation;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;

namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast
{
    public class VariableTreeConstructionNode : ParentTreeConstructionNodeBase
    {
        /// <summary>
        /// Token id compared with the next token's Id to decide whether a function follows; it must
        /// agree with the lexer's token ids.
        /// </summary>
        private const int FunctionInputTokenId = 11;

        private readonly LdAsciiClassificationTypeProvider classificationTypeProvider;
        private readonly IEditorDocument document;

        /// <summary>
        /// With this constructor the document and provider stay null, so a parse with no matches
        /// throws in CreateUnknownVariable.
        /// </summary>
        public VariableTreeConstructionNode(ITreeConstructionNode childNode)
            : base(new[] { childNode })
        {}

        public VariableTreeConstructionNode(ITreeConstructionNode childNode, IEditorDocument document, LdAsciiClassificationTypeProvider classificationProvider)
            : base(new[] { childNode })
        {
            this.document = document;
            this.classificationTypeProvider = classificationProvider;
        }

        /// <summary>
        /// Returns null when there is no child or the child does not build a VariableAstNode;
        /// otherwise the returned node gets its Name from the first match.
        /// </summary>
        public override IAstNode CreateNode(IAstNodeMatchCollection matches)
        {
            // This event method is called when a matched construction node has been reached
            ITreeConstructionNode parentTreeConstructionNode = Children.FirstOrDefault();
            if (parentTreeConstructionNode != null)
            {
                var node = parentTreeConstructionNode.CreateNode(matches) as VariableAstNode;
                if (node != null)
                {
                    // With no matches there is no subtree to read, so the node the child built is
                    // dropped and the name comes from the document text instead.
                    if (matches.Count == 0)
                    {
                        return CreateUnknownVariable(matches);
                    }

                    var name = string.Empty;
                    // Each child of the first match appends its part in order, and each call
                    // receives the text built so far.
                    foreach (var child in matches[0].Node.Children)
                    {
                        name = TraverseName(child, name);
                    }
                    node.Name = name;
                    return node;
                }
            }
            return null;
        }

        private IAstNode CreateUnknownVariable(IAstNodeMatchCollection matches)
        {
            // Both fields are required here, and only the three-argument constructor sets them.
            if (document == null || classificationTypeProvider == null) throw new System.ArgumentNullException("matches");

            var name = string.Empty;
            UnknownVariableClassificationTagger unknownVariableClassificationTagger;

            // If the document properties hold no tagger, nothing is read or tagged and the
            // returned node has an empty name.
            if (document.Properties.TryGetValue(typeof(UnknownVariableClassificationTagger), out unknownVariableClassificationTagger))
            {
                // The reader starts at the end of the match; the separate token reader at the same
                // offset is used only to look ahead at the next token's id.
                var reader = document.CurrentSnapshot.GetMergedBufferReader();
                reader.Offset = matches.EndOffset;

                ITextSnapshotReader nextTokenReader = document.CurrentSnapshot.GetReader(matches.EndOffset);
                bool hasWhiteSpace = false;

                // Before a function, the range ends at the match end, pulled back by one if the
                // character just before it is whitespace; otherwise the reader scans forward to
                // the first whitespace.
                if (IsNextTokenFunction(nextTokenReader))
                {
                    //如果下一个token为空格，且为函数类型,则跳过空格再取变量名
                    if (char.IsWhiteSpace(reader.PeekReverse()))
                        reader.ReadReverse();
                }
                else
                {
                    // Scans until whitespace or the end of the text; Read has already consumed the
                    // whitespace, so the end offset is reduced by one below.
                    while (!reader.IsAtEnd)
                    {
                        if (char.IsWhiteSpace(reader.Read()))
                        {
                            //有空格则表示未知变量已经结束
                            hasWhiteSpace = true;
                            break;
                        }
                    }
                }


                // Example: a match spans 10..12 over "AB" followed by "CD X". The scan reads C, D
                // and the space at 14, leaving Offset 15, so the range ends at 14 and the name is
                // "ABCD". If the text ends first, nothing is subtracted.
                var textRange = new TextSnapshotRange(document.CurrentSnapshot, matches.StartOffset, hasWhiteSpace ? reader.Offset - 1 : reader.Offset);
                
                // Converting to a version range keeps the tag attached to this text as the
                // document changes.
                var versionRange = textRange.ToVersionRange(TextRangeTrackingModes.LeftEdgeGreedy | TextRangeTrackingModes.ExpandFirstLine | TextRangeTrackingModes.ExpandLastLine);
                name = textRange.Text;

                // Tags the range with the provider's UnknownFunctionValue classification and adds
                // it to the tagger.
                var tag = new ClassificationTag(classificationTypeProvider.UnknownFunctionValue);
                unknownVariableClassificationTagger.Add(new TagVersionRange<IClassificationTag>(versionRange, tag));
            }

            return new UnknowVariableAstNode{Name = name};
        }

        /// <summary>
        /// PeekToken looks ahead without consuming, so the reader's position is unchanged.
        /// </summary>
        private bool IsNextTokenFunction(ITextSnapshotReader tokenReader)
        {
            if (tokenReader.PeekToken().Id == FunctionInputTokenId)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Appends this node's text to nodeName and returns the result; recursion threads the
        /// accumulated string through each child.
        /// </summary>
        private string TraverseName(IAstNode node, string nodeName)
        {
            switch (node.Value)
            {
                // arrayAccess, parameterSpec and a null-valued node with children all just recurse
                // into every child in order.
                case "arrayAccess":
                    node.Children.ToList().ForEach(x =>
                    {
                        nodeName = TraverseName(x, nodeName);
                    });
                    break;
                // fieldAccess appends a dot and then only the first child's text, so "a" followed
                // by field "b" gives "a.b".
                case "fieldAccess":
                    nodeName += ".";
                    nodeName = TraverseName(node.Children[0], nodeName); // first node identifier
                    break;
                case "elementAccess":
                    nodeName += node.Children[0].Value;
                    break;
                // arraySpec wraps its children in brackets. Each arraySpecFields child ends with a
                // comma, and trailing commas are trimmed, so fields 1 and 2 give "[1,2]".
                case "arraySpec":
                    nodeName += "[";
                    node.Children.ToList().ForEach(x =>
                    {
                        nodeName = TraverseName(x, nodeName);
                    });
                    nodeName = nodeName.TrimEnd(new char[] { ',' });
                    nodeName += "]";
                    break;
                case "arraySpecFields":
                    node.Children.ToList().ForEach(x =>
                    {
                        nodeName = TraverseName(x, nodeName);
                    });
                    nodeName += ",";
                    break;
                case "parameterSpec":
                    node.Children.ToList().ForEach(x =>
                    {
                        nodeName = TraverseName(x, nodeName);
                    });
                    break;
                // Like elementAccess, constantParameter appends only its first child's Value.
                case "constantParameter":
                    nodeName += node.Children[0].Value;
                    break;
                // Any other value is appended as text; a null-valued leaf adds nothing.
                default:
                    if (node.Value == null)
                    {
                        var hasChildren = node.HasChildren;
                        if (!hasChildren) break;
                        node.Children.ToList().ForEach(x =>
                        {
                            nodeName = TraverseName(x, nodeName);
                        });
                    }
                    else
                    {
                        nodeName += node.Value;
                    }
                    break;
            }

            return nodeName;

        }
    }
}
