using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen.Grammars;
using System;
using System.Collections.Generic;
using System.Drawing;
namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
	/// <summary>
	/// Provides a factory of elements the Fbd language type.
	/// </summary>
	public abstract class Isa5FBDFactory : Isa5PouBodyFactory
	{
		/// <summary>
		/// The size in pixel of every cell.
		/// </summary>
		public static readonly Size CellSize = new Size(16, 12);
		/// <summary>
		/// The standard coordinate factor. Most of original graphic object that participate
		/// in the construction of a Fdb do have the coordinate set that start at (0, 0), that
		/// is, at upper left corner. Since this equivalent coordinates can be a factor of actual
		/// coordinate expressed in number of cells.
		/// </summary>
		public static readonly Point StandardCoordinateFactor = new Point(5, 7);

		#region Constructors...
		/// <summary>
		/// Constructs a Fdb element factory as the participant of a specified context.
		/// </summary>
		/// <param name="context">An Acf element that serves as context.</param>
		/// <exception cref="ArgumentNullException"><paramref name="context"/> is
		/// <see langword="null" />.</exception>
		protected Isa5FBDFactory(IAcfElement context)
			: base(context)
		{
		}
		#endregion Constructors...

		/// <summary>
		/// Creates a newly constructed Fbd language container.
		/// </summary>
		/// <param name="context">
		/// An Acf element that serves as context to the new language container.
		/// The context provides services that may be utilized for the new created element.
		/// </param>
		/// <param name="cellSize">The size in pixels of each cell.</param>
		/// <param name="coordinateFactor">The coordinate factor.</param>
		/// <param name="expressions">An enumeration of Acf expression that are to be inserted
		/// into the resulting language container.</param>
		/// <returns>An instance of a Fdb language container.</returns>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="context"/> is <see langword="null"/>.
		/// </exception>
		public static Isa5FBDLanguageContainer CreateLanguageContainer(IAcfElement context,
			Size cellSize, Point coordinateFactor, IEnumerable<IAcfExpression> expressions)
		{
			// The container is built first so the cell size and coordinate factor are fixed before
			// any statement is added.
			Isa5FBDLanguageContainer result = new Isa5FBDLanguageContainer(context, cellSize, coordinateFactor);
			// A null enumeration yields an empty container rather than an exception; an empty one
			// adds nothing.
			if (expressions != null)
			{
				result.Statements.AddRange(expressions);
			}
			return result;
		}

		/// <summary>
		/// Creates a newly constructed Fbd language container with the default cell size and
		/// coordinate factor value.
		/// </summary>
		/// <param name="context">
		/// An Acf element that serves as context to the new language container.
		/// The context provides services that may be utilized for the new created element.
		/// </param>
		/// <returns>An instance of a Fdb language container.</returns>
		static public Isa5FBDLanguageContainer CreateLanguageContainer(IAcfElement context)
		{
			// Passes an empty array instead of null, so the result is the same empty container
			// either way.
			return CreateLanguageContainer(
				context, CellSize, StandardCoordinateFactor, new IAcfExpression[0]);
		}

		/// <summary>
		/// Returns a bare rectangle with no context; callers set its position and size themselves.
		/// </summary>
		static public Isa5FBDRectangle CreateRectangle()
		{
			return new Isa5FBDRectangle();
		}

		/// <summary>
		/// Not for external use.
		/// </summary>
		internal static IAcfExpression CreateVariableAccess(
			IAcfElement context, string textValue, Grammars.FBDLanguageContainerParser.Isa5FBDValueStackData.ValueKind stackDataValueKind)
		{
			// Only the hidden constant parameter kind gets special handling; every other kind
			// falls through to a plain variable access.
			switch (stackDataValueKind)
			{
				case Grammars.FBDLanguageContainerParser.Isa5FBDValueStackData.ValueKind.ConstantHiddenParameter:
					// The input argument comes from the context's part factory when one is
					// available, so it joins the same part chain as the rest of the diagram.
					IAcfArgumentInput arg = CreateInputArgument(context);
					// We don't want to actually declare the parameter variable.
					// The only thing we need is to keep the value somewhere for the
					// compliance checking process. By doing this through the argument
					// right side this won't interrupt exports and draw in anyway.
					Isa5LiteralAccess value = new Isa5LiteralAccess()
					{
						Reference = textValue ?? string.Empty
					};
					// The literal sits on the argument's right side and no variable is declared
					// for it, so a null text is stored as an empty reference.
					arg.Right = value;
					return arg;
			}
			// Any kind other than the hidden constant parameter produces an ordinary named
			// variable access.
			return CreateVariableAccess(context, textValue);
		}

		/// <summary>
		/// Creates a new instance of Isa 5 variable access for the Fbd language.
		/// </summary>
		/// <param name="variableName">The variable name or model.</param>
		/// <returns>An instance of Isa 5 variable access.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="variableName"/>
		/// is <see langword="null"/>.</exception>
		/// <remarks>It acts in the same way as <see cref="CreateVariableAccess(IAcfElement,string)"/>
		/// when a <see langword="null"/> parameter is passed.</remarks>
		static public Isa5FBDVariableAccess CreateVariableAccess(IAcfElement context, string variableName)
		{
			// A context that is a part factory gets the first chance to create the part, so the
			// part is linked into that context.
			if (context != null && context is IAcfPartFactory)
			{
				Isa5FBDVariableAccess result = ((IAcfPartFactory)context).CreatePart(typeof(Isa5FBDVariableAccess)) as Isa5FBDVariableAccess;
				// A factory may return null or a different type; the cast to the Fbd variable
				// access then yields null and the direct constructor below is used.
				if (result != null)
				{
					// The name is set after creation because the part factory builds the part
					// without taking a name.
					result.Reference = variableName;
					return result;
				}
			}
			// Falls back to direct construction when there is no context, the context is not a
			// part factory, or the factory gave no usable part.
			return new Isa5FBDVariableAccess(variableName);
		}

		/// <summary>
		/// Creates a new instance of Isa 5 variable access for the Fbd language.
		/// </summary>
		/// <returns>An instance of Isa 5 variable access.</returns>
		/// <remarks>The name of the resulting variable is an empty string, that would
		/// mean the variable is incomplete. Notwithstanding the variable is usable and
		/// can be handled without treatment of exceptions and such a construction is
		/// valid during a translation period to make sure a construct as the right side
		/// of an assignment is ready to be applied by the variable name proper.</remarks>
		static public Isa5FBDVariableAccess CreateVariableAccess(IAcfElement context)
		{
			if (context != null && context is IAcfPartFactory)
			{
				// Same factory-first rule as the named overload, but the reference is left as the
				// factory set it.
				Isa5FBDVariableAccess result = ((IAcfPartFactory)context).CreatePart(typeof(Isa5FBDVariableAccess)) as Isa5FBDVariableAccess;
				if (result != null)
				{
					return result;
				}
			}
			// The fallback uses an empty name, so the variable is created without a name and gets
			// one later.
			return new Isa5FBDVariableAccess(string.Empty);
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Label expression.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd label expression.</returns>
		static public Isa5FBDLabel CreateLabel()
		{
			return new Isa5FBDLabel();
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Label expression.
		/// </summary>
		/// <param name="name">The name of the label.</param>
		/// <returns>An instance of Isa 5 Fbd label expression.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="name"/>
		/// is <see langword="null"/>.</exception>
		static public Isa5FBDLabel CreateLabel(string name)
		{
			Isa5FBDLabel result = CreateLabel();
			// The name goes through the label's setter; Isa5FBDLabel skips name format checks, so
			// any string is accepted here.
			result.Name = name;
			return result;
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd PouCall expression.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd pou call expression.</returns>
		static public Isa5FBDPouCall CreatePouCall(IAcfElement context)
		{
			return new Isa5FBDPouCall(context);
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Corner call.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd CornerCall.</returns>
		static public Isa5CornerCall CreateCornerCall(IAcfElement context)
		{
			// Built as the Fbd subtype but returned under the base corner call type.
			Isa5FBDCornerCall result = new Isa5FBDCornerCall(context);
			return result;
		}
		
		/// <summary>
		/// Creates an instance of Isa 5 Fbd PouCall expression with distributed semantics.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd pou call expression.</returns>
		static public Isa5FBDDistributedPouCall CreateDistributedPouCall(IAcfElement context)
		{
			return new Isa5FBDDistributedPouCall(context);
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Jump expression.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd jump expression.</returns>
		static public Isa5FBDJump CreateJump()
		{
			return new Isa5FBDJump();
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd return statement.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd return statement.</returns>
		static public Isa5FBDReturn CreateReturn()
		{
			return new Isa5FBDReturn();
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Coil expression.
		/// </summary>
		/// <param name="modifier">A value specifying the how to the coil is interpreted.</param>
		/// <returns>An instance of Isa 5 Fbd coil expression.</returns>
		static public Isa5FBDCoil CreateCoil(AcfCoilModifier modifier)
		{
			return new Isa5FBDCoil(modifier);
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Contact expression.
		/// </summary>
		/// <param name="modifier">A value specifying the how to the contact is interpreted.</param>
		/// <returns>An instance of Isa 5 Fbd contact expression.</returns>
		static public Isa5FBDContact CreateContact(AcfContactModifier modifier)
		{
			return new Isa5FBDContact(modifier);
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Link expression.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd link expression.</returns>
		static public Isa5FBDLink CreateLink()
		{
			// Null on both sides means neither side is assigned, so the link keeps its own
			// defaults.
			return CreateLink(null, null);
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd Link expression.
		/// </summary>
		/// <returns>An instance of Isa 5 Fbd link expression.</returns>
		static public Isa5FBDLink CreateLink(IAcfExpression left, IAcfExpression right)
		{
			Isa5FBDLink link = new Isa5FBDLink();
			// Each side is assigned only when given, so passing null for one side leaves that side
			// as the link initialised it.
			if (left != null) link.Left = left;
			if (right != null) link.Right = right;
			return link;
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd right power rail.
		/// </summary>
		/// <returns>An instance of Isa 5 right power rail.</returns>
		static public Isa5FBDRightPowerRail CreateRightPowerRail()
		{
			return new Isa5FBDRightPowerRail();
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd left power rail.
		/// </summary>
		/// <returns>An instance of Isa 5 left power rail.</returns>
		static public Isa5FBDLeftPowerRail CreateLeftPowerRail()
		{
			return new Isa5FBDLeftPowerRail();
		}

		/// <summary>
		/// Creates an instance of Isa 5 Fbd connection.
		/// </summary>
		/// <returns>An instance of Isa 5 connection.</returns>
		static public Isa5FBDOrr CreateOrr(IAcfElement context)
		{
			return new Isa5FBDOrr(context);
		}

		/// <summary>
		/// Creates an instance of Isa 5 comment.
		/// </summary>
		/// <returns>An instance of Isa 5 comment.</returns>
		static public Isa5FBDComment CreateComment()
		{
			return new Isa5FBDComment();
		}

		/// <summary>
		/// Creates an instance of Isa 5 input argument.
		/// </summary>
		/// <returns>An instance of Isa 5 input argument.</returns>
		static public IAcfArgumentInput CreateInputArgument(IAcfElement context)
		{
			if (context != null && context is IAcfPartFactory)
			{
				// Uses the same factory-first rule as variable access: a part from the context is
				// preferred, and direct construction is the fallback.
				Isa5ArgumentInput arg = ((IAcfPartFactory)context).CreatePart(typeof(Isa5ArgumentInput))
					as Isa5ArgumentInput;
				if (arg != null) return arg;
			}
			return new Isa5ArgumentInput();
		}
		/// <summary>
		/// Creates an instance of Isa 5 output argument.
		/// </summary>
		/// <returns>An instance of Isa 5 output argument.</returns>
		static public IAcfArgumentOutput CreateOutputArgument(IAcfElement context)
		{
			if (context != null && context is IAcfPartFactory)
			{
				// Mirrors the input argument: a null or wrongly typed result from the factory
				// falls back to a new output argument.
				Isa5ArgumentOutput arg = ((IAcfPartFactory)context).CreatePart(typeof(Isa5ArgumentOutput))
					as Isa5ArgumentOutput;
				if (arg != null) return arg;
			}
			return new Isa5ArgumentOutput();
		}
	}
}
