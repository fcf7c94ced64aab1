/*
 * Base for the view factories: a view-model is built from an XML node, a view from a view-model,
 * and the shared helpers read child nodes, attributes and catalog strings.
 */
using System.Text;
using System.Windows;
using System.Xml;
using Ccw.Simulator.Interface;
using Ccw.Simulator.ViewModel;

namespace Ccw.Simulator.Factory
{
    public abstract class SimulatorViewFactory : ISimulatorViewFactory
    {
        #region Public Methods and Operators

        public abstract ISimulatorViewModel CreateViewModel(XmlNode xmlNode);

        public abstract UIElement CreateView(ISimulatorViewModel viewModel);

        /// <summary>
        /// Builds the view-model from the node, then the view for it.
        /// </summary>
        public virtual UIElement CreateView(XmlNode node)
        {
            var viewModel = this.CreateViewModel(node);
            return this.CreateView(viewModel);
        }

        #endregion Public Methods and Operators

        #region Methods

        protected XmlNode GetChildNodeByName(XmlNode node, string childName)
        {
            // A null name returns the node itself; otherwise the name is an XPath such as
            // UPMView/Lables, and no match returns null.
            return childName == null ? node : node.SelectSingleNode(childName);
        }

        protected string GetNodeAttributeValue(XmlNode node, string attribute)
        {
            // Null means the node has no attribute collection; an absent attribute on an element
            // gives an empty string instead.
            if (node.Attributes == null)
            {
                return null;
            }

            return node.Attributes[attribute] == null ? string.Empty : node.Attributes[attribute].Value;
        }

        protected ISimulatorViewModel CreateSubViewModel<TFactory>(XmlNode xmlNode, string subNodeName = null)
        {
            // A fresh factory is made on every call; a TFactory that isn't a SimulatorViewFactory
            // gives null here.
            var factory = ViewFactoryProducer.GetFactory<TFactory>();
            var node = this.GetChildNodeByName(xmlNode, subNodeName);
            return factory.CreateViewModel(node);
        }

        protected string ConvterCatalogToClassName(string catalog)
        {
            // Example: 12-AB3C becomes 12AB3C, then 12Ab3C: the first character stays, and each
            // later one is upper-cased after a digit and lower-cased otherwise, judged by the
            // original previous character. An empty catalog throws at index 0.
            var catalogArr = catalog.Replace("-", "").ToCharArray();
            var i = 1;
            var preChar = catalogArr[0];
            var sb = new StringBuilder();
            sb.Append(preChar);
            for (; i < catalogArr.Length; i++)
            {
                //If last character is number, it should be upper case.
                sb.Append(char.IsNumber(preChar) ? catalogArr[i].ToString().ToUpper() : catalogArr[i].ToString().ToLower());
                preChar = catalogArr[i];
            }

            return sb.ToString();
        }

        #endregion Methods
    }
}
