/*
 * Builds the parts of a sequential function chart body. Each mapped type gets a creator, and the
 * dictionary from CreateCreatorsCore is handed to the base part factory. The static Create methods
 * build each element bound to a given context. The instance creators pass in this factory's
 * Context, so they fit creators that take no arguments. Both the ACF interface and the concrete
 * type map to the same creator, so a request for either returns the same concrete part.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
	public class Isa5SfcLanguageContainerFactory : Isa5PouBodyFactory
	{
		public Isa5SfcLanguageContainerFactory(IAcfElement context)
			: base(context)
		{
		}

		public static Isa5SfcJump CreateJump(IAcfElement context)
		{
			return new Isa5SfcJump(context);
		}

		public static Isa5SfcLink CreateLink(IAcfElement context)
		{
			return new Isa5SfcLink(context);
		}

		public static Isa5SfcAction CreateAction(IAcfElement context)
		{
			return new Isa5SfcAction(context);
		}

		public static Isa5SfcSequenceControl CreateSequenceControl(IAcfElement context)
		{
			return new Isa5SfcSequenceControl(context);
		}

		public static Isa5SfcStep CreateStep(IAcfElement context)
		{
			return new Isa5SfcStep(context);
		}

		public static Isa5SfcTransition CreateTransition(IAcfElement context)
		{
			return new Isa5SfcTransition(context);
		}

		public static IAcfPart CreateLanguageContainer()
		{
			// Returns a Text-kind container whose language name is the kind's name and whose
			// source is empty. Unlike the element creators, it takes no context.
			return new Isa5TextLanguageContainer(AcfLanguageContainerKind.Text, AcfLanguageContainerKind.Text.ToString(), string.Empty);
		}

		public static Isa5VariableAccess CreateVariableAccess(IAcfElement context)
		{
			if (context != null)
			{
				// If the context is also an IAcfPartFactory, the context is asked for the part
				// first. The as casts turn a context that is not a factory, or a part of another
				// type, into null, and the code then falls back to a new default instance.
				var accessContext = (context as IAcfPartFactory)?.CreatePart(typeof(Isa5VariableAccess)) as Isa5VariableAccess;
				if (accessContext != null) return accessContext;
			}

			return new Isa5VariableAccess();
		}
		public static ObviFen.Control.Isa5Field CreateSfcField()
		{
			return new ObviFen.Control.Isa5Field();
		}

		/// <summary>
		/// These wrappers bind the static creators to Context, so the dictionary can hold creators
		/// that take no parameters.
		/// </summary>
		IAcfPart VariableAccessCreator()
		{
			return CreateVariableAccess(Context);
		}

		IAcfPart FieldAccessCreator()
		{
			return Isa5PouBodyFactory.CreateFieldAccess(Context);
		}

		IAcfPart ArrayItemAccessCreator()
		{
			return Isa5PouBodyFactory.CreateArrayItemAccess(Context);
		}

		IAcfPart StepCreator()
		{
			return CreateStep(Context);
		}

		IAcfPart JumpCreator()
		{
			return CreateJump(Context);
		}

		IAcfPart LinkCreator()
		{
			return CreateLink(Context);
		}

		IAcfPart ActionCreator()
		{
			return CreateAction(Context);
		}

		IAcfPart SequenceControlCreator()
		{
			return CreateSequenceControl(Context);
		}

		IAcfPart TransitionCreator()
		{
			return CreateTransition(Context);
		}

		/// <summary>
		/// IAcfEventTransition is served by the same plain Isa5SfcTransition creator as
		/// IAcfTransition. IAcfVariable gets a proxy of a new volatile variable from the base
		/// factory.
		/// </summary>
		protected override IDictionary<System.Type, PartCreator> CreateCreatorsCore()
		{
			return new Dictionary<System.Type, PartCreator>
			       	{
			       		{typeof (IAcfSfcJump), JumpCreator},
			       		{typeof (Isa5SfcJump), JumpCreator},
			       		{typeof (IAcfLink), LinkCreator},
			       		{typeof (Isa5SfcLink), LinkCreator},
			       		{typeof (IAcfAction), ActionCreator},
			       		{typeof (Isa5SfcAction), ActionCreator},
			       		{typeof (IAcfSequenceControl), SequenceControlCreator},
			       		{typeof (Isa5SfcSequenceControl), SequenceControlCreator},
			       		{typeof (IAcfStep), StepCreator},
			       		{typeof (Isa5SfcStep), StepCreator},
			       		{typeof (IAcfTransition), TransitionCreator},
			       		{typeof (IAcfEventTransition), TransitionCreator},
			       		{typeof (Isa5SfcTransition), TransitionCreator},
			       		{typeof (IAcfLanguageContainer), CreateLanguageContainer},
			       		{typeof (IAcfVariableAccess), VariableAccessCreator},
			       		{typeof (Isa5VariableAccess), VariableAccessCreator},
			       		{typeof (IAcfExpressionParser), CreateExpressionParser},
			       		{typeof (Isa5ExpressionParser), CreateExpressionParser},
			       		{typeof (IAcfLiteralAccess), CreateLiteralAccess},
			       		{typeof (Isa5LiteralAccess), CreateLiteralAccess},
			       		{typeof (IAcfFieldAccess), FieldAccessCreator},
			       		{typeof (Isa5FieldAccess), FieldAccessCreator},
			       		{typeof (IAcfArrayItemAccess), ArrayItemAccessCreator},
			       		{typeof (Isa5ArrayItemAccess), ArrayItemAccessCreator},
			       		{typeof (IAcfVariable), CreateVariableProxy},
			       		{typeof (IAcfField), CreateSfcField},
                        {typeof (Isa5Field), CreateSfcField}
			       	};
		}
	}
}
