/*
 * Supplies the part creators for a pou call in QLD ladder code: each entry maps a requested part
 * type to a delegate that builds a new part. An interface, its base class and its Isa5 type of the
 * same kind all map to the same creator, so asking for any of them yields the same kind of part.
 * The argument, variable-access, field-access and array-item creators pass the Context held by the
 * base factory. The literal and variable-proxy creators take no context.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Ld;
using System.Collections.Generic;
using System;

namespace ZalveLia.ObviFen.Control.Imperative
{
	public sealed class Isa5QLDPouCallFactory : Isa5QLDFactory
	{
		/// <summary>
		/// The context goes to the base factory, which exposes it as Context for the instance
		/// creators below.
		/// </summary>
		public Isa5QLDPouCallFactory(IAcfElement context) : base(context)
		{
		}

		private IAcfPart ArgumentInputCreator()
		{
			return Isa5QLDFactory.CreateInputArgument(Context);
		}

		private IAcfPart ArgumentOutputCreator()
		{
			return Isa5QLDFactory.CreateOutputArgument(Context);
		}

		private static IAcfPart LiteralAccessCreator()
		{
			return Isa5PouBodyFactory.CreateLiteralAccess();
		}

		private static IAcfPart VariableCreator()
		{
			return Isa5PouBodyFactory.CreateVariableProxy();
		}

		private IAcfPart VariableAccessCreator()
        {
            // Every variable access made through this factory is created with the fixed string
            // "var".
            return Isa5QLDFactory.CreateVariableAccess(Context, "var");
		}

		private IAcfPart FieldAccessCreator()
		{
			return Isa5PouBodyFactory.CreateFieldAccess(Context);
		}

		private IAcfPart ArrayItemAccessCreator()
		{
			return Isa5PouBodyFactory.CreateArrayItemAccess(Context);
		}

		protected override IDictionary<Type, AcfPartFactory.PartCreator> CreateCreatorsCore()
		{
			// The capacity of 15 matches the 15 entries below. A type not listed here has no
			// creator in this dictionary.
			return new Dictionary<Type, AcfPartFactory.PartCreator>(15)
			{
				{
					typeof(IAcfLiteralAccess),
					new AcfPartFactory.PartCreator(LiteralAccessCreator)
				},
				{
					typeof(AcfLiteralAccess),
					new AcfPartFactory.PartCreator(LiteralAccessCreator)
				},
				{
					typeof(Isa5LiteralAccess),
					new AcfPartFactory.PartCreator(LiteralAccessCreator)
				},
				{
					typeof(IAcfArgumentInput),
					new AcfPartFactory.PartCreator(ArgumentInputCreator)
				},
				{
					typeof(IAcfArgumentOutput),
					new AcfPartFactory.PartCreator(ArgumentOutputCreator)
				},
				{
					typeof(IAcfVariableAccess),
					new AcfPartFactory.PartCreator(VariableAccessCreator)
				},
				{
					typeof(AcfVariableAccess),
					new AcfPartFactory.PartCreator(VariableAccessCreator)
				},
				{
					typeof(Isa5VariableAccess),
					new AcfPartFactory.PartCreator(VariableAccessCreator)
				},
				{
					typeof(IAcfFieldAccess),
					new AcfPartFactory.PartCreator(FieldAccessCreator)
				},
				{
					typeof(Isa5FieldAccess),
					new AcfPartFactory.PartCreator(FieldAccessCreator)
				},
				{
					typeof(IAcfArrayItemAccess),
					new AcfPartFactory.PartCreator(ArrayItemAccessCreator)
				},
				{
					typeof(Isa5ArrayItemAccess),
					new AcfPartFactory.PartCreator(ArrayItemAccessCreator)
				},
				{
					typeof(IAcfVariable),
					new AcfPartFactory.PartCreator(Isa5PouBodyFactory.CreateVariableProxy)
				},
				{
					typeof(AcfVariable),
					new AcfPartFactory.PartCreator(Isa5PouBodyFactory.CreateVariableProxy)
				},
				{
					typeof(Isa5VariableProxy),
					new AcfPartFactory.PartCreator(Isa5PouBodyFactory.CreateVariableProxy)
				}
			};
		}
	}
}
