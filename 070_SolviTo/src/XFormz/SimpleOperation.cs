/*
 * Base for one visitor step. It holds an XPath expression, and SimpleVisitor calls BeginOperation,
 * then Operation with the nodes the expression selects, then EndOperation, each doing nothing
 * unless overridden. CallbackOperation hands the node list to a delegate and does nothing when the
 * delegate is null.
 */
using System.Xml;

namespace XFormz
{
	public abstract class SimpleOperation
	{
		string					xpathExpression;

		public string XPathExpressionString
		{
			get {
				return xpathExpression;
			}
		}

		public SimpleOperation(string select)
		{
			this.xpathExpression = select;
		}

		public virtual void	BeginOperation(SimpleVisitor v) {}
		public virtual void	Operation(SimpleVisitor v, XmlNodeList nodes) {}
		public virtual void	EndOperation(SimpleVisitor v) {}
	}

	public class CallbackOperation : SimpleOperation
	{
		public delegate void	OperationDelegate(SimpleVisitor v, XmlNodeList nodes);

		OperationDelegate	operation;

		public CallbackOperation(string select, OperationDelegate op) : base(select)
		{
			this.operation = op;
		}

		public override void Operation(SimpleVisitor v, XmlNodeList nodes)
		{
			if(operation != null) {
				operation(v, nodes);
			}
		}
	}
}
