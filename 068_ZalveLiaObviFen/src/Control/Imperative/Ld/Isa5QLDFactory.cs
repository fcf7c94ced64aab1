/*
 * Builds the elements of a QLD ladder body, such as rectangles, language containers, rungs,
 * branches, contacts, coils, power rails, arguments, variable accesses, and power-flow wrappers
 * for calls, jumps and returns, through static methods that each return a new object. Argument and
 * variable-access creation first lets the context element make the part when it implements
 * IAcfPartFactory. It falls back to direct construction if the context is not such a factory or if
 * its CreatePart result is null or of another type. Power-flow calls, jumps and returns are built
 * in two steps: a plain element is created, then wrapped in a QLD power-flow object bound to the
 * context.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using IAcfPou = ZalveLia.Acf.Control.IAcfPou;
using Isa5IAcfPou = ZalveLia.ObviFen.Control.IIsa5Pou;
using IAcfLanguageContainer = ZalveLia.Acf.Control.IAcfLanguageContainer;
using ZalveLia.Acf.Vsc;
using ZalveLia.Acf.Control.Iec61131;

using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    public abstract class Isa5QLDFactory : Isa5PouBodyFactory
    {
        /// <summary>
        /// Passes the context straight to Isa5PouBodyFactory; the static methods below do not use
        /// any instance state.
        /// </summary>
        protected Isa5QLDFactory(IAcfElement context) : base(context)
        {
        }
        public static Isa5QLDRectangle CreateRectangle()
        {
            return new Isa5QLDRectangle();
        }
        public static Isa5QLDLanguageContainer CreateLanguageContainer(IAcfElement context)
        {
            return new Isa5QLDLanguageContainer(context);
        }
        public static Isa5QLDRectangle CreateQLDRectangle()
        {
            return new Isa5QLDRectangle();
        }
        public static Isa5QLDLanguageContainer CreateQLDLanguageContainer(IAcfElement context)
        {
            return new Isa5QLDLanguageContainer(context);
        }

        public static Isa5QLDRung CreateRung(IAcfElement context)
        {
            return new Isa5QLDRung(context);
        }

        public static IAcfArgumentInput CreateInputArgument(IAcfElement context)
        {
            if (context != null && context is IAcfPartFactory)
            {
                // The cast uses as, so a part of an unexpected type yields null and the fallback
                // below runs instead of an exception being thrown.
                Isa5ArgumentInput result = ((IAcfPartFactory)context).CreatePart(typeof(Isa5ArgumentInput)) as Isa5ArgumentInput;
                if (result != null)
                {
                    return result;
                }
            }
            // Reached when context is null, is not a part factory, or returned no usable part.
            return new Isa5ArgumentInput();

        }

        public static IAcfArgumentOutput CreateOutputArgument(IAcfElement context)
        {
            if (context != null && context is IAcfPartFactory)
            {
                Isa5ArgumentOutput result = ((IAcfPartFactory)context).CreatePart(typeof(Isa5ArgumentOutput)) as Isa5ArgumentOutput;
                if (result != null)
                {
                    return result;
                }
            }
            return new Isa5ArgumentOutput();
        }

        public static Isa5VariableAccess CreateVariableAccess(IAcfElement context, string variableName)
        {
            if (context != null && context is IAcfPartFactory)
            {
                // Requests the QLD subtype but only needs Isa5VariableAccess, so any part deriving
                // from it is accepted.
                Isa5VariableAccess result = ((IAcfPartFactory)context).CreatePart(typeof(Isa5QLDVariableAccess)) as Isa5VariableAccess;
                if (result != null)
                {
                    // On the factory path the name is set through Reference after creation, while
                    // the fallback below passes it to the constructor instead.
                    result.Reference = variableName;
                    return result;
                }
            }
            return new Isa5QLDVariableAccess(variableName);

        }

        /// <summary>
        /// Same lookup as the overload above, but Reference is left unset.
        /// </summary>
        public static Isa5VariableAccess CreateVariableAccess(IAcfElement context)
        {
            if (context != null && context is IAcfPartFactory)
            {
                Isa5VariableAccess result = ((IAcfPartFactory)context).CreatePart(typeof(Isa5QLDVariableAccess)) as Isa5VariableAccess;
                if (result != null)
                {
                    return result;
                }
            }
            return new Isa5QLDVariableAccess();

        }
        public static Isa5PowerFlowPouCall CreatePowerFlowPouCall(IAcfElement context)
        {
            // The inner call and its QLD wrapper are both given the same context element.
            Isa5PouCall call = new Isa5PouCall(context);
            Isa5QLDPowerFlowPouCall result = new Isa5QLDPowerFlowPouCall(context, call);
            return result;
        }

        public static Isa5Jump CreateJump()
        {
            return new Isa5Jump();
        }
        public static Isa5PowerFlowJump CreatePowerFlowJump(IAcfElement context)
        {
            // Unlike the call above, the inner jump is built without a context; only the wrapper
            // receives it.
            Isa5Jump jump = new Isa5Jump();
            Isa5QLDPowerFlowJump result = new Isa5QLDPowerFlowJump(context, jump);
            return result;

        }

        public static Isa5Return CreateReturn()
        {
            return new Isa5Return();
        }
        public static Isa5PowerFlowReturn CreatePowerFlowReturn(IAcfElement context)
        {
            Isa5Return returnObj = new Isa5Return();
            Isa5QLDPowerFlowReturn qldResult = new Isa5QLDPowerFlowReturn(context, returnObj);
            return qldResult;

        }

        public static Isa5QLDBranch CreateBranch(IAcfElement context)
        {
            return new Isa5QLDBranch(context);

        }
        /// <summary>
        /// The modifier is passed through unchanged, and its effect is decided inside Isa5QLDCoil.
        /// </summary>
        public static Isa5QLDCoil CreateCoil(IAcfElement context, AcfCoilModifier modifier)
        {
            return new Isa5QLDCoil(context, modifier);

        }

        public static Isa5QLDContact CreateContact(IAcfElement context, AcfContactModifier modifier)
        {
            return new Isa5QLDContact(context, modifier);

        }

        public static Isa5QLDSubBranch CreateSubbranch(IAcfElement context)
        {
            return new Isa5QLDSubBranch(context);

        }

        public static Isa5QLDRightPowerRail CreateRightPowerRail()
        {
            return new Isa5QLDRightPowerRail();
        }
        public static Isa5QLDLeftPowerRail CreateLeftPowerRail()
        {
            return new Isa5QLDLeftPowerRail();
        }
    }
}
