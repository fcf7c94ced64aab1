/*
 * Part factory that maps the Acf interface types and their Isa5 counterparts for variables,
 * variable, field, array-item and literal accesses, and the expression parser, to creator methods.
 * A request by either type of a pair yields the same kind of Isa5 object.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
namespace ZalveLia.ObviFen.Control.Imperative
{
	public class Isa5VariableAccessFactory : AcfTypeDictionaryPartFactory
	
	{
		#region Fields
		/// <summary>
		/// Shared instance of the factory.
		/// </summary>
		public static readonly Isa5VariableAccessFactory Singleton = new Isa5VariableAccessFactory();
		#endregion // Fields

		#region Methods
		#region - Creators
		public virtual Isa5VariableAccess CreateVariableAccess()
		{
			return new Isa5VariableAccess();
		}

		public virtual Isa5LiteralAccess CreateLiteralAccess()
		{
			return new Isa5LiteralAccess();
		}

		public virtual Isa5FieldAccess CreateFieldAccess()
		{
			return new Isa5FieldAccess();
		}

		public virtual Isa5ArrayItemAccess CreateArrayItemAccess()
		{
			return new Isa5ArrayItemAccess();
		}

		/// <summary>
		/// A variable request yields the proxy of a new volatile variable rather than the variable
		/// itself.
		/// </summary>
		public virtual ZalveLia.ObviFen.Control.Isa5VariableProxy CreateVariableProxy()
		{
			return new ZalveLia.ObviFen.Control.Isa5VolatileVariable().GetProxy();
		}

		public virtual Isa5ExpressionParser CreateExpressionParser()
		{
			return new Isa5ExpressionParser();
		}
		#endregion // - Creators

		/// <summary>
		/// Each interface and its Isa5 type share one virtual creator, so overriding a creator in a
		/// subclass changes what both keys produce.
		/// </summary>
		protected override IDictionary<Type, PartCreator> CreateCreatorsCore()
		{
			return new Dictionary<Type, PartCreator>
			{
				{typeof(IAcfVariable), CreateVariableProxy},
				{typeof(Isa5VariableProxy), CreateVariableProxy},
				{typeof(IAcfVariableAccess), CreateVariableAccess},
				{typeof(Isa5VariableAccess), CreateVariableAccess},
				{typeof(IAcfFieldAccess), CreateFieldAccess},
				{typeof(Isa5FieldAccess), CreateFieldAccess},
				{typeof(IAcfArrayItemAccess), CreateArrayItemAccess},
				{typeof(Isa5ArrayItemAccess), CreateArrayItemAccess},
				{typeof(IAcfLiteralAccess), CreateLiteralAccess},
				{typeof(Isa5LiteralAccess), CreateLiteralAccess},
				{typeof(IAcfExpressionParser), CreateExpressionParser},
				{typeof(Isa5ExpressionParser), CreateExpressionParser}
			};
		}
		#endregion // Methods
	}
}
