/*
 * The base for factories that keep a Context element, plus static creators for the parts of a POU
 * body. The field access, array item access, invisible variable access and argument creators first
 * ask the context, if it is an IAcfPartFactory, to create the part. They fall back to a new
 * instance, and then fill in the reference name. Language names map to container kinds, and ST is
 * the default.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Core.Graphical;
using System.Drawing;
using ZalveLia.ObviFen.Control.Imperative;

namespace ZalveLia.ObviFen.Control
{
    public abstract class Isa5PouBodyFactory : AcfTypeDictionaryPartFactory
    {
        public IAcfElement Context { get; private set; }

        protected Isa5PouBodyFactory(IAcfElement context)
        {
            Context = context;
        }

        public static Isa5PouBody CreatePouBody()
        {
            return new Isa5PouBody();
        }

        public static AcfLanguageContainerKind GetLanguageKind(string languageName)
        {
            // Matching is exact and case-sensitive. "QLD" yields LD, while null or any unlisted
            // name, such as "LD" or "st", yields ST.
            switch (languageName ?? string.Empty)
            {
                case "ST": return AcfLanguageContainerKind.ST;
                case "QLD": return AcfLanguageContainerKind.LD;
                case "FBD": return AcfLanguageContainerKind.FBD;
                case "IL": return AcfLanguageContainerKind.IL;
                case "SFC": return AcfLanguageContainerKind.SFC;
                default: return AcfLanguageContainerKind.ST;
            }
        }

        public static IAcfTextLanguageContainer CreateTextLanguageContainer(string languageName, string text)
        {
            if (languageName == null) throw new System.ArgumentNullException("languageName");
            // The given name stays as the container's language name even when its kind falls back.
            // For example, "Pascal" gives an ST-kind container named "Pascal". Null text becomes
            // empty.
            return new Isa5TextLanguageContainer(GetLanguageKind(languageName), languageName, text ?? string.Empty);
        }

        public static Isa5ExpressionParser CreateExpressionParser()
        {
            return new Isa5ExpressionParser();
        }

        public static Isa5LiteralAccess CreateLiteralAccess()
        {
            return new Isa5LiteralAccess();
        }

        public static Isa5FieldAccess CreateFieldAccess(IAcfElement context)
        {
            if (context != null)
            {// Support debugging
                var accessContext = (context as IAcfPartFactory)?.CreatePart(typeof(Isa5FieldAccess)) as Isa5FieldAccess;
                if (accessContext != null) return accessContext;
            }

            return new Isa5FieldAccess();
        }

        public static Isa5ArrayItemAccess CreateArrayItemAccess(IAcfElement context)
        {
            if (context != null)
            {// Support debugging
                var accessContext = (context as IAcfPartFactory)?.CreatePart(typeof(Isa5ArrayItemAccess)) as Isa5ArrayItemAccess;
                if (accessContext != null) return accessContext;
            }

            return new Isa5ArrayItemAccess();

        }

        public static Isa5VariableProxy CreateVariableProxy()
        {
            // Each call creates a new volatile variable and returns its proxy.
            return new Isa5VolatileVariable().GetProxy();
        }

        public static Isa5PouCall CreateInvisiblePouCall(IAcfElement context)
        {
            return new Isa5PouCall(context);
        }

        public static Isa5VariableAccess CreateInvisibleVariableAccess(IAcfElement context, string name)
        {
            if (context != null)
            {// Support debugging
                var accessContext = (context as IAcfPartFactory)?.CreatePart(typeof(Isa5VariableAccess)) as Isa5VariableAccess;
                if (accessContext != null)
                {
                    // An access made by the context gets the name through Reference. The fallback
                    // passes the name to the constructor.
                    accessContext.Reference = name;
                    return accessContext;
                }
            }

            return new Isa5VariableAccess(name);
        }

        public static Isa5Argument CreateArgument(IAcfElement context, bool isInput, string paramName, IAcfExpression expression)
        {
            Isa5Argument result = null;
            if (context != null)
            {// Support debugging
                // isInput chooses which concrete argument type the context is asked for. Either
                // one is cast to the common Isa5Argument, and the fallback passes isInput to the
                // constructor instead.
                if (isInput == true)
                {
                    result = (context as IAcfPartFactory)?.CreatePart(typeof(Isa5ArgumentInput)) as Isa5Argument;
                }
                else
                {
                    result = (context as IAcfPartFactory)?.CreatePart(typeof(Isa5ArgumentOutput)) as Isa5Argument;
                }
                if (result != null)
                {
                    result.Reference = paramName;
                }
            }

            if (result == null)
            {
                result = new Isa5Argument(isInput)
                {
                    Reference = paramName
                };
            }
            // A null expression leaves Right as the argument was created.
            if (expression != null)
            {
                result.Right = expression;
            }

            return result;
        }

        public static Isa5Not CreateNot()
        {
            return new Isa5Not();
        }

        /// <summary>
        /// Wraps a System.Drawing point in a new AcfPoint.
        /// </summary>
        public static IAcfPoint CreatePoint(Point point)
        {
            return new AcfPoint(point);
        }
    }
}
