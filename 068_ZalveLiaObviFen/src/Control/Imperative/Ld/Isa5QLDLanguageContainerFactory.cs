using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
    /// <summary>
    /// Provides a default factory to create constructs that compose a PLCopen QLD PRG POU body content.
    /// </summary>
    [Serializable]
    public sealed class Isa5QLDLanguageContainerFactory : Isa5QLDFactory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5QLDLanguageContainerFactory"/> class.
        /// </summary>
        public Isa5QLDLanguageContainerFactory(IAcfElement context)
            : base(context)
        {
        }

        #region CreateCreators overrides

        /// <summary>
        /// Expression parser creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5ExpressionParser"/>.</returns>
        private static IAcfPart ExpressionParserCreator()
        {
            // The expression parser is keyed only by its Isa5 type, so it can be requested only
            // through Isa5ExpressionParser.
            return Isa5PouBodyFactory.CreateExpressionParser();
        }

        /// <summary>
        /// Variable creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5VariableProxy"/>.</returns>
        private static IAcfPart VariableProxyCreator()
        {
            // Variables are created as Isa5VariableProxy parts without Context, so IAcfVariable,
            // AcfVariable and Isa5VariableProxy requests all yield a proxy.
            return Isa5PouBodyFactory.CreateVariableProxy();
        }

        /// <summary>
        /// VariableAccess creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5VariableAccess"/>.</returns>
        private IAcfPart VariableAccessCreator()
        {
            // Instance creators pass the factory's Context to the new part. Rungs and variable,
            // field and array-item accesses are built with it, so these creators cannot be static.
            return CreateVariableAccess(Context);
        }

        /// <summary>
        /// FieldAccess creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5FieldAccess"/>.</returns>
        private IAcfPart FieldAccessCreator()
        {
            return Isa5PouBodyFactory.CreateFieldAccess(Context);
        }

        /// <summary>
        /// ArrayItemAccess creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5ArrayItemAccess"/>.</returns>
        private IAcfPart ArrayItemAccessCreator()
        {
            return Isa5PouBodyFactory.CreateArrayItemAccess(Context);
        }

        /// <summary>
        /// Rectangle creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5Rectangle"/>.</returns>
        private static IAcfPart RectangleCreator()
        {
            return CreateRectangle();
        }

        /// <summary>
        /// Rung creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5QLDRung"/>.</returns>
        private IAcfPart RungCreator()
        {
            // Rungs take the factory's Context, unlike the power rails and rectangles, which are
            // built without one.
            return CreateRung(Context);
        }

        /// <summary>
        /// LeftPowerRail Creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5QLDLeftPowerRail"/>.</returns>
        private static IAcfPart LeftPowerRailCreator()
        {
            return CreateLeftPowerRail();
        }

        /// <summary>
        /// RightPowerRail Creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5QLDRightPowerRail"/>.</returns>
        private static IAcfPart RightPowerRailCreator()
        {
            return CreateRightPowerRail();
        }

        /// <summary>
        /// LiteralAccess Creator.
        /// </summary>
        /// <returns>An instance of <see cref="Isa5LiteralAccess"/></returns>
        private static IAcfPart LiteralAccessCreator()
        {
            return Isa5PouBodyFactory.CreateLiteralAccess();
        }

        /// <summary>
        /// Creates the creators from inherited factories.
        /// </summary>
        /// <returns>The creator from inherited factories.</returns>
        protected override IDictionary<Type, AcfPartFactory.PartCreator> CreateCreatorsCore()
        {
            // Each part kind is keyed three ways, by its interface, its Acf base class and its
            // Isa5 class, so a request for any of them yields the same Isa5 part. A kind added
            // here needs all of its keys, or a request by the missing type finds no creator.
            // Dictionary initializers call Add, so a type listed twice throws ArgumentException
            // when the map is built.
            var dictionary = new Dictionary<Type, PartCreator>
            {
                {typeof (Isa5ExpressionParser), ExpressionParserCreator},
                {typeof (IAcfLeftPowerRail), LeftPowerRailCreator},
                {typeof (AcfLeftPowerRail), LeftPowerRailCreator},
                {typeof (Isa5QLDLeftPowerRail), LeftPowerRailCreator},
                {typeof (IAcfRightPowerRail), RightPowerRailCreator},
                {typeof (AcfRightPowerRail), RightPowerRailCreator},
                {typeof (Isa5QLDRightPowerRail), RightPowerRailCreator},
                {typeof (IAcfRung), RungCreator},
                {typeof (AcfRung), RungCreator},
                {typeof (Isa5QLDRung), RungCreator},
                {typeof (IAcfRectangle), RectangleCreator},
                {typeof (Isa5QLDRectangle), RectangleCreator},
                {typeof (IAcfVariable), VariableProxyCreator},
                {typeof (AcfVariable), VariableProxyCreator},
                {typeof(Isa5VariableProxy), VariableProxyCreator},
                {typeof (IAcfVariableAccess), VariableAccessCreator},
                {typeof (AcfVariableAccess), VariableAccessCreator},
                {typeof (Isa5VariableAccess), VariableAccessCreator},
                {typeof (IAcfFieldAccess), FieldAccessCreator},
                {typeof (Isa5FieldAccess), FieldAccessCreator},
                {typeof (IAcfArrayItemAccess), ArrayItemAccessCreator},
                {typeof (Isa5ArrayItemAccess), ArrayItemAccessCreator},
                {typeof (IAcfLiteralAccess), LiteralAccessCreator},
                {typeof (AcfLiteralAccess), LiteralAccessCreator},
                {typeof (Isa5LiteralAccess), LiteralAccessCreator}
            };
            // The map has no Acf base class keys for rectangles, field accesses or array-item
            // accesses, so only their interface and Isa5 types resolve here.
            return dictionary;
        }

        #endregion
    }
}
