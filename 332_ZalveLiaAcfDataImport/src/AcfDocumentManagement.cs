using System.Linq;
using System.Reflection;
using ZalveLia.Acf.Core.Authoring;
using log4net;

namespace ZalveLia.Acf.DataImport
{
    /// <summary>
    /// Handle SaveChanges of documents.
    /// </summary>
    public class AcfDocumentManagement
    {
        /// <summary>
        /// Get document if it is open, and dirty when requested.
        /// </summary>
        /// <param name="acfElement">Acf element.</param>
        /// <param name="onlyIfDirty">Return the document only if it is dirty.</param>
        public static IAcfDocument GetDocument(IAcfElement acfElement, bool onlyIfDirty = true)
        {
            IAcfDocument result = null;

            // FirstOrDefault can yield null, so GetService is only called on a found provider, and
            // an element with no service provider in its thread returns null.
            var acfSolution = acfElement.GetThreadElements<IAcfServiceProviderElement>().FirstOrDefault()?.GetService(typeof(IAcfSolution)) as IAcfSolution;
            if (acfSolution != null)
            {
                var acfNode = acfSolution.FindTreeNode(acfElement);
                // Only IAcfTreeNode2 exposes the Document, so nodes of other kinds are treated as
                // having no open document.
                if (acfNode != null && acfNode.IsDocumentOpen && acfNode is IAcfTreeNode2)
                {
                    var acfNode2 = acfNode as IAcfTreeNode2;
                    var doc = acfNode2.Document;
                    if (doc != null)
                    {
                        // With onlyIfDirty false, any open document is returned, clean or not.
                        if (!onlyIfDirty || doc.IsDirty)
                        {
                            result = doc;
                        }
                    }
                }
            }
            // Null when there is no solution, no tree node, no open document, or the document is
            // clean and onlyIfDirty was set.
            return result;
        }

        /// <summary>
        /// Save documento of a element if it is dirty.
        /// </summary>
        /// <param name="element">Element</param>
        public static void SaveDocumentIfDirty(IAcfElement element)
        {
            var solution = element.GetThreadElements<IAcfServiceProviderElement>().FirstOrDefault()?.GetService(typeof(IAcfSolution)) as IAcfSolution;
            if (solution != null)
            {
                var treeNode = solution.FindTreeNode(element);
                // A null tree node is accepted; the node overload ignores it.
                SaveDocumentIfDirty(treeNode);
            }
        }

        /// <summary>
        /// Save documento of the element and its children if it is dirty.
        /// </summary>
        /// <param name="element">Element</param>
        public static void SaveDocumentsIfDirty(IAcfElement element)
        {
            var solution = element.GetThreadElements<IAcfServiceProviderElement>().FirstOrDefault()?.GetService(typeof(IAcfSolution)) as IAcfSolution;
            if (solution != null)
            {
                var treeNode = solution.FindTreeNode(element);
                if (treeNode != null)
                {
                    SaveDocumentIfDirty(treeNode);
                    // Only direct children are saved, not deeper descendants.
                    foreach (var childNode in treeNode.Nodes)
                    {
                        SaveDocumentIfDirty(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Save a tree node if it is dirty.
        /// </summary>
        /// <param name="node">Node</param>
        public static void SaveDocumentIfDirty(IAcfTreeNode node)
        {
            if (node != null && node.IsDocumentOpen && node is IAcfTreeNode2)
            {
                var node2 = node as IAcfTreeNode2;
                var doc = node2.Document;
                if (doc != null && doc.IsDirty)
                {
                    // The logger is named after the executing assembly, so log configuration for
                    // that assembly name controls this output.
                    var logger = LogManager.GetLogger(Assembly.GetExecutingAssembly().GetName().Name);
                    logger.Info("As part of Copy or Export, " + "SaveDocumentIfDirty(" + node2.Caption + ")");
                    // Saves only documents that are open and dirty; closed documents are left
                    // untouched.
                    doc.Save();
                }
            }
        }
    }
}
