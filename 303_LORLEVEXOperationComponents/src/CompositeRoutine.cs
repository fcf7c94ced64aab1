/*
 * Builds a workflow from child subroutines described in XML and runs them one after another.
 * Initialize walks the XML children in order: Options entries are written into the shared
 * WorkflowInfo.ValueSet, Component entries are created from their type information, and Subroutine
 * entries are fetched by name from the catalog as nested CompositeRoutine instances. Every child
 * receives the same configuration and its own XML element. The progress weight is the sum of the
 * children's weights, and Run splits the token by those weights.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace LORLEVEX.OperationComponents
{
    public class CompositeRoutine : Workflow
    {
        public IList<IWorkflowSubroutine> Subroutines => m_subroutines;

        /// <summary>
        /// OperationsCatalog to use for loading the subroutines contained in the composite.
        /// </summary>
        public virtual ObjectCatalog CatalogForSubroutines { get; } = ObjectCatalog.Default;

        /// <summary>
        /// Filled only by Initialize. Subroutines exposes this same list, so the recursive
        /// initialization helper can walk nested children.
        /// </summary>
        List<IWorkflowSubroutine> m_subroutines = new List<IWorkflowSubroutine>();

        const string s_XmlOptions = "Options";
        const string s_XmlComponent = "Component";
        const string s_XmlSubroutine = "Subroutine";
        const string s_XmlLocalizedText = "LocalizedText";

        public override uint GetProgressRatio()
        {
            // Sums the children's weights; for example, children weighing 30 and 50 give 80, and
            // an empty list gives 0.
            return (uint) Subroutines.Sum(x => x.GetProgressRatio());
        }

        public override void Initialize(IWorkflowConfiguration configurationInfo, XmlNode xmlNode)
        {
            // The base call stores the configuration before LoadOptions and the children need
            // WorkflowConfiguration.
            base.Initialize(configurationInfo, xmlNode);

            // With null XML, as the recursive initializer passes, no children are added, so
            // re-initializing does not duplicate the list.
            if (xmlNode.IsNotNull())
            {
                foreach (XmlNode node in xmlNode)
                {
                    string nodeName = node.Name;
                    // Element names other than the three handled here are skipped.
                    switch (nodeName)
                    {
                        case s_XmlOptions:
                            LoadOptions(node);
                            break;
                        case s_XmlComponent:
                            TypeInfo typeRequest = new TypeInfo(node);
                            Response<IWorkflowSubroutine> request = typeRequest.GetObject<IWorkflowSubroutine>();
                            // A failed type lookup throws and aborts Initialize, leaving any
                            // children added earlier still in the list.
                            request.Result.ThrowIfNotSuccess();
                            request.Data.Initialize(configurationInfo, node); 
                            m_subroutines.Add(request.Data);
                            break;
                        // Allows using XML routines as a subroutine
                        case s_XmlSubroutine:
                            var name = node.InnerText;
                            // The catalog lookup is keyed by the base node's module, so BaseNode
                            // must already be set on the configuration.
                            var module = configurationInfo.BaseNode.ModuleId;
                            Response<CompositeRoutine> compositeRequest = OperationsCatalog.GetCompositeRoutine(CatalogForSubroutines, name, module, configurationInfo);
                            compositeRequest.Result.ThrowIfNotSuccess();
                            compositeRequest.Data.Initialize(configurationInfo, node);
                            m_subroutines.Add(compositeRequest.Data);
                            break;
                    }
                }
            }
        }

        private void LoadOptions(XmlNode optionsXml)
        {
            foreach (XmlNode node in optionsXml)
            {
                if (node is XmlComment)
                {
                    continue;
                }

                // Elements without children or holding plain text store their text; ones whose first child is
                // LocalizedText store a localized string; anything else is ignored.
                if (node.ChildNodes.IsNull() || (node.ChildNodes.Count == 0) || (node.FirstChild is XmlText))
                {
                    // Writing by key overwrites any existing value, so a later option with the
                    // same name wins.
                    WorkflowConfiguration.WorkflowInfo.ValueSet[node.Name] = node.InnerText;
                }
                else if (node.FirstChild.Name == s_XmlLocalizedText)
                {
                    WorkflowConfiguration.WorkflowInfo.ValueSet[node.Name] = new LocalizedString(node.FirstChild);
                }
            }
        }

        public override void Run(TaskToken token)
        {
            // Returns one token per subroutine, in the same order, sized by each child's weight.
            List<TaskToken> splitTokens = token.Split(Subroutines.Select(s => s.GetProgressRatio()));

            for (int i = 0; i < Subroutines.Count; i++)
            {
                Subroutines[i].Run(splitTokens[i]);
                // Checked after each child finishes, so an ending token stops the sequence before
                // the next child starts.
                token.ThrowIfEnding();
            }
        }
    }
    
}
