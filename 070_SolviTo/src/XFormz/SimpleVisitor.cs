/*
 * Stage that parses its whole input into one XmlDocument, runs each registered operation on it,
 * and writes the result to its output. Operations run in the order added on the same document, so
 * later selections see earlier edits. All prefixes registered with AddNamespaceDefinition are
 * bound in one namespace manager that every expression uses.
 */
using System.Xml;
using System.Collections;

namespace XFormz
{
	public class SimpleVisitor : Base
	{
		ArrayList				operations;
		XmlNamespaceManager		xmlNamespaceManager;
		XmlDocument				xmlDocument;

		SortedList				namespaceDefinitions;

		string					name;


		public ArrayList Operations
		{
			get {
				return this.operations;
			}
		}
		public XmlNamespaceManager NamespaceManager
		{
			get {
				return this.xmlNamespaceManager;
			}
		}
		/// <summary>
		/// Set only while Process runs; it is null before and after.
		/// </summary>
		public XmlDocument Document
		{
			get {
				return this.xmlDocument;
			}
		}
		public string Name
		{
			get {
				return this.name;
			}
			set {
				this.name = value;
			}
		}

		public SimpleVisitor() : base((ReadConnector) null, (WriteConnector) null)
		{
			operations				= new ArrayList();
			namespaceDefinitions	= new SortedList();
		}

		public void	AddNamespaceDefinition(string prefix, string ns)
		{
			// SortedList rejects a duplicate prefix with ArgumentException, so AddOperation cannot
			// reuse a prefix that is already registered.
			namespaceDefinitions.Add(prefix, ns);
		}
		public void	AddOperation(string prefix, string ns, SimpleOperation operation)
		{
			AddNamespaceDefinition(prefix, ns);
			operations.Add(operation);
		}

		public override void	Process()
		{
			base.Process();

			xmlDocument				= m_xcIn.GetXmlDocument();
			xmlNamespaceManager		= new XmlNamespaceManager(xmlDocument.NameTable);

			for(int i = 0; i < namespaceDefinitions.Count; i++) {
				xmlNamespaceManager.AddNamespace(namespaceDefinitions.GetKey(i).ToString(),
													namespaceDefinitions.GetByIndex(i).ToString());
			}
			foreach(SimpleOperation so in operations) {
				so.BeginOperation(this);
				XmlNodeList	nodes	= xmlDocument.SelectNodes(so.XPathExpressionString, xmlNamespaceManager);
				so.Operation(this, nodes);
				so.EndOperation(this);
			}

			// send all out
			xmlDocument.Save(m_xcOut.GetXmlWriter());
			// Rewound so the next reader of this output starts at the serialized document's first
			// byte.
			m_xcOut.ResetConnector();
			xmlDocument				= null;
		}
	}
}
