using ActiproSoftware.Text.Parsing;
using SELDALOR.AstCompare.Utility;
using SELDALOR.TextBaseLadderEditor.Ast;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

namespace SELDALOR.AstCompare {
    /// <summary>
    /// One node of a rung laid out as XML for comparing: rungs, branches and sub-branches are elements of
    /// their kind; an instruction is an element named after it (symbols through
    /// AstNodeCompareUitlity.FunctionNameMapping) holding a Parameters element with one Parameter per
    /// argument; an unknown instruction is an UNK element holding its text. Text is a node that is no
    /// element. Each node has a hash of its name, its text and its children in order, so equal hashes
    /// mean equal subtrees.
    /// </summary>
    public class XNode {
        public const string UnknownName = "UNK";
        public const string ParametersName = "Parameters";
        public const string ParameterName = "Parameter";

        private XNode(string name, string text, XNode parent, int index, IAstNode astNode) {
            this.Name = name;
            this.Text = text;
            this.Parent = parent;
            this.IndexOld = index;
            this.IndexNew = index;
            this.AstNode = astNode;
            this.NeedExport = true;
            this.Children = new XNode[0];
        }

        /// <summary>The element name; null for text.</summary>
        public string Name { get; private set; }
        public string Text { get; private set; }
        public XNode Parent { get; private set; }
        public IAstNode AstNode { get; private set; }
        public XNode[] Children { get; private set; }
        public XNode[] Elements { get { return this.Children.Where(c => c.IsElement).ToArray(); } }
        public bool IsElement { get { return this.Name != null; } }
        public string UpperName { get { return this.Name == null ? null : this.Name.ToUpperInvariant(); } }
        public byte[] Hash { get; private set; }

        public MatchType Match { get; set; }
        public XNode Matching { get; set; }
        public int IndexOld { get; set; }
        public int IndexNew { get; set; }

        /// <summary>Whether a move of this node has to be written; nodes that keep their order do not.</summary>
        public bool NeedExport { get; set; }

        public bool HashEquals(byte[] hash) {
            return hash != null && this.Hash.Length == hash.Length && ByteArrayComparer.Instance.Compare(this.Hash, hash) == 0;
        }

        public static XNode Build(IAstNode astNode, XNode parent, int index) {
            XNode node;
            var function = astNode as FunctionAstNode;
            if (astNode is UnKnowFunc) {
                node = new XNode(UnknownName, null, parent, index, astNode);
                node.Children = new[] { Leaf(((UnKnowFunc)astNode).Name, node, 0) };
            } else if (function != null) {
                node = new XNode(ElementName(function.Name), null, parent, index, astNode);
                var parameters = new XNode(ParametersName, null, node, 0, null);
                parameters.Children = function.Children
                    .Select((child, i) => {
                        var parameter = new XNode(ParameterName, null, parameters, i, child);
                        parameter.Children = new[] { Leaf(child.Value, parameter, 0) };
                        parameter.ComputeHash();
                        return parameter;
                    }).ToArray();
                parameters.ComputeHash();
                node.Children = new[] { parameters };
            } else if (astNode is ICollectionAstNode || astNode is RungListAstNode) {
                node = new XNode(astNode.GetType().Name, null, parent, index, astNode);
                node.Children = astNode.Children.Select((child, i) => Build(child, node, i)).ToArray();
            } else {
                node = Leaf(astNode.Value, parent, index);
            }

            node.ComputeHash();
            return node;
        }

        /// <summary>The element name of an instruction: symbols are spelled as names, and the rest made a valid XML name.</summary>
        public static string ElementName(string functionName) {
            string mapped;
            if (functionName != null && AstNodeCompareUitlity.FunctionNameMapping.TryGetValue(functionName, out mapped)) {
                return mapped;
            }

            return XmlConvert.EncodeLocalName(string.IsNullOrEmpty(functionName) ? "_" : functionName);
        }

        private static XNode Leaf(string text, XNode parent, int index) {
            var leaf = new XNode(null, text ?? string.Empty, parent, index, null);
            leaf.ComputeHash();
            return leaf;
        }

        private void ComputeHash() {
            var bytes = new List<byte>();
            bytes.AddRange(Encoding.UTF8.GetBytes((this.Name ?? "#text") + "\u0001" + (this.Text ?? string.Empty) + "\u0002"));
            foreach (XNode child in this.Children) {
                bytes.AddRange(child.Hash);
            }

            using (var md5 = MD5.Create()) {
                this.Hash = md5.ComputeHash(bytes.ToArray());
            }
        }
    }
}
