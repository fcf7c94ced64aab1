using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

namespace SELDALOR.AstCompare.Writers {
    /// <summary>
    /// Writes the differences of a compared rung as the merge reads them: a document whose one child is
    /// the rung element. An unchanged rung has no children. Otherwise it lists what to do, removals first:
    /// Transform="Remove" with a Locator (which occurrence of that name in the old rung); for each
    /// instruction of the new rung that is new, Transform="InsertBefore()" at the start,
    /// "InsertAfter[n](Name)" after an unchanged instruction (its n-th occurrence in the new rung) or
    /// "Insert" at the end; a changed instruction or branch is replaced whole ("Replace" with the Locator
    /// of the old one); an instruction that left its order is moved ("Move:old-new"). Elements carry the
    /// whole content of what they add.
    /// </summary>
    public class DiffWriter : BaseDiffWriter {
        public XmlDocument GetDiff(XTree tree) {
            var doc = new XmlDocument();
            XmlElement root = doc.CreateElement("Diff");
            doc.AppendChild(root);
            XNode rung = tree.Root;
            XmlElement rungElement = doc.CreateElement(rung.Name);
            root.AppendChild(rungElement);
            if (rung.Match == MatchType.Match) {
                return doc;
            }

            XNode old = rung.Matching;
            if (rung.Match == MatchType.NoMatch || old == null) {
                rungElement.SetAttribute("Transform", "Replace");
                foreach (XNode child in rung.Elements) {
                    rungElement.AppendChild(Content(doc, child));
                }

                return doc;
            }

            XNode[] oldElements = old.Elements;
            XNode[] newElements = rung.Elements;
            foreach (XNode removed in oldElements.Where(n => n.Match == MatchType.NoMatch)) {
                XmlElement element = Content(doc, removed);
                element.SetAttribute("Transform", "Remove");
                element.SetAttribute("Locator", Locator(oldElements, removed).ToString());
                rungElement.AppendChild(element);
            }

            for (int i = 0; i < newElements.Length; i++) {
                XNode node = newElements[i];
                if (node.Match == MatchType.NoMatch) {
                    XmlElement element = Content(doc, node);
                    element.SetAttribute("Transform", InsertTransform(newElements, i));
                    rungElement.AppendChild(element);
                } else if (node.Match == MatchType.Change) {
                    XmlElement element = Content(doc, node);
                    element.SetAttribute("Transform", "Replace");
                    element.SetAttribute("Locator", Locator(oldElements, node.Matching).ToString());
                    rungElement.AppendChild(element);
                } else if (node.Match == MatchType.Move && node.NeedExport) {
                    XmlElement element = doc.CreateElement(node.Name);
                    element.SetAttribute("Transform", string.Format("Move:{0}-{1}", node.IndexOld, node.IndexNew));
                    rungElement.AppendChild(element);
                }
            }

            return doc;
        }

        public override void WriteDiff(XTree tree, string file) {
            this.GetDiff(tree).Save(file);
        }

        /// <summary>Where a new instruction goes: at the start, after the unchanged one before it, or at the end.</summary>
        private static string InsertTransform(XNode[] newElements, int index) {
            if (index == 0) {
                return "InsertBefore()";
            }

            XNode previous = newElements[index - 1];
            if (previous.Match == MatchType.Match || (previous.Match == MatchType.Move && !previous.NeedExport)) {
                string name = ReferenceName(previous);
                int count = newElements.Take(index - 1).Count(n => ReferenceName(n) == name);
                return string.Format("InsertAfter[{0}]({1})", count, name);
            }

            return "Insert";
        }

        /// <summary>The name the merge finds an instruction by: its function name, or the branch kind.</summary>
        private static string ReferenceName(XNode node) {
            var function = node.AstNode as FunctionAstNode;
            return function != null ? function.Name : node.Name;
        }

        /// <summary>Which occurrence of its name a node is among its siblings.</summary>
        private static int Locator(XNode[] siblings, XNode node) {
            string name = ReferenceName(node);
            return siblings.TakeWhile(n => n != node).Count(n => ReferenceName(n) == name);
        }

        private static XmlElement Content(XmlDocument doc, XNode node) {
            XmlElement element = doc.CreateElement(node.Name);
            foreach (XNode child in node.Children) {
                if (child.IsElement) {
                    element.AppendChild(Content(doc, child));
                } else {
                    element.AppendChild(doc.CreateTextNode(child.Text));
                }
            }

            return element;
        }
    }
}
