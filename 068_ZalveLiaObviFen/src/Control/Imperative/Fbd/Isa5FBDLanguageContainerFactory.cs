/*
 * Builds the lookup table that a part factory uses to turn a requested type into a new FBD diagram
 * part. The base factory calls CreateCreatorsCore, which maps each type key to one of the private
 * creator methods. Each creator forwards to a static builder on Isa5FBDFactory or
 * Isa5PouBodyFactory, or constructs the part itself. Several keys share one creator, so asking for
 * an interface, a generic Acf class or an Isa5 class yields the same kind of FBD part. Creators
 * that pass Context tie the new part to the element given to the constructor.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Graphical;

namespace ZalveLia.ObviFen.Control.Imperative.Fbd
{
    /// <summary>
    /// Inherits from Isa5FBDFactory but calls that class's builders statically, so the override
    /// below only changes which type picks which builder.
    /// </summary>
    public class Isa5FBDLanguageContainerFactory : Isa5FBDFactory
    {
        private static IAcfPart ExpressionParserCreator()
        {
            return Isa5PouBodyFactory.CreateExpressionParser();
        }

        private static IAcfPart RectangleCreator()
        {
            return Isa5FBDFactory.CreateRectangle();
        }

        /// <summary>
        /// Instance creators like this one read Context when they are invoked, not when the map is
        /// built, so the element passed to the constructor is the one the new part receives.
        /// </summary>
        private IAcfPart PouCallCreator()
        {
            return Isa5FBDFactory.CreatePouCall(Context);
        }

        private IAcfPart CornerCallCreator()
        {
            return Isa5FBDFactory.CreateCornerCall(Context);
        }

        private IAcfPart DistributedPouCallCreator()
        {
            return Isa5FBDFactory.CreateDistributedPouCall(Context);
        }

        private static IAcfPart JumpCreator()
        {
            return Isa5FBDFactory.CreateJump();
        }

        private static IAcfPart LabelCreator()
        {
            return Isa5FBDFactory.CreateLabel();
        }

        private static IAcfPart ReturnCreator()
        {
            return Isa5FBDFactory.CreateReturn();
        }

        private IAcfPart OrrCreator()
        {
            return Isa5FBDFactory.CreateOrr(Context);
        }

        /// <summary>
        /// Every contact made through the map starts as an opened contact, whichever of its three
        /// keys was requested.
        /// </summary>
        private static IAcfPart ContactCreator()
        {
            return Isa5FBDFactory.CreateContact(AcfContactModifier.OpenedContact);
        }

        /// <summary>
        /// A coil created through the map always starts with no modifier (AcfCoilModifier.Coil).
        /// </summary>
        private static IAcfPart CoilCreator()
        {
            return Isa5FBDFactory.CreateCoil(AcfCoilModifier.Coil);
        }

        private static IAcfPart LinkCreator()
        {
            return Isa5FBDFactory.CreateLink();
        }

        private static IAcfPart VariableProxyCreator()
        {
            return Isa5PouBodyFactory.CreateVariableProxy();
        }

        private static IAcfPart LiteralAccessCreator()
        {
            return Isa5PouBodyFactory.CreateLiteralAccess();
        }

        private IAcfPart VariableAccessCreator()
        {
            return Isa5FBDFactory.CreateVariableAccess(Context);
        }

        private IAcfPart FieldAccessCreator()
        {
            return Isa5PouBodyFactory.CreateFieldAccess(Context);
        }

        private IAcfPart ArrayItemAccessCreator()
        {
            return Isa5PouBodyFactory.CreateArrayItemAccess(Context);
        }

        private static IAcfPart LeftPowerRailCreator()
        {
            return Isa5FBDFactory.CreateLeftPowerRail();
        }

        private static IAcfPart RightPowerRailCreator()
        {
            return Isa5FBDFactory.CreateRightPowerRail();
        }

        private IAcfPart ArgumentInputCreator()
        {
            return Isa5FBDFactory.CreateInputArgument(Context);
        }

        private IAcfPart ArgumentOutputCreator()
        {
            return Isa5FBDFactory.CreateOutputArgument(Context);
        }

        private static IAcfPart CommentCreator()
        {
            return Isa5FBDFactory.CreateComment();
        }

        /// <summary>
        /// This is the only creator that builds its part with new instead of going through a
        /// factory method.
        /// </summary>
        private static IAcfPart NotCreator()
        {
            return new Isa5Not();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5FBDLanguageContainerFactory"/> class.
        /// </summary>
        public Isa5FBDLanguageContainerFactory(IAcfElement context)
            : base(context)
        {
        }

        /// <summary>
        /// Creates creators core.
        /// </summary>
        protected override IDictionary<Type, AcfPartFactory.PartCreator> CreateCreatorsCore()
        {
#pragma warning disable 618, 612
            // The collection initializer calls Add for each entry, so listing the same type twice
            // throws an ArgumentException when the map is built. The 90 is only an initial
            // capacity, above the 66 entries listed, so adding a few more does not force the
            // dictionary to grow.
            return new Dictionary<Type, AcfPartFactory.PartCreator>(90)
            {
                {typeof(Isa5ExpressionParser), ExpressionParserCreator},
                {typeof(IAcfRectangle), RectangleCreator},
                {typeof(Isa5FBDRectangle), RectangleCreator},
                {typeof(IAcfPouCall), PouCallCreator},
                {typeof(AcfPouCall), PouCallCreator},
                {typeof(Isa5PouCall), PouCallCreator},
                {typeof(Isa5FBDPouCall), PouCallCreator},
                {typeof(IAcfCornerCall), CornerCallCreator},
                {typeof(Isa5CornerCall), CornerCallCreator},
                {typeof(Isa5FBDCornerCall), CornerCallCreator},
                {typeof(IAcfUnary), NotCreator},
                {typeof(Isa5Not), NotCreator},
                {typeof(IAcfDistributedPouCall), DistributedPouCallCreator},
                {typeof(AcfDistributedPouCall), DistributedPouCallCreator},
                {typeof(IIsa5DistributedPouCall), DistributedPouCallCreator},
                {typeof(Isa5FBDDistributedPouCall), DistributedPouCallCreator},
                {typeof(IAcfJump), JumpCreator},
                {typeof(AcfJump), JumpCreator},
                {typeof(Isa5Jump), JumpCreator},
                {typeof(Isa5FBDJump), JumpCreator},
                {typeof(IAcfLabel), LabelCreator},
                {typeof(AcfLabel), LabelCreator},
                {typeof(Isa5FBDLabel), LabelCreator},
                {typeof(IAcfReturn), ReturnCreator},
                {typeof(AcfReturn), ReturnCreator},
                {typeof(Isa5Return), ReturnCreator},
                {typeof(Isa5FBDReturn), ReturnCreator},
                {typeof(IAcfOrr), OrrCreator},
                {typeof(Isa5FBDOrr), OrrCreator},
                {typeof(IAcfContact), ContactCreator},
                {typeof(AcfContact), ContactCreator},
                {typeof(Isa5FBDContact), ContactCreator},
                {typeof(IAcfCoil), CoilCreator},
                {typeof(AcfCoil), CoilCreator},
                {typeof(Isa5FBDCoil), CoilCreator},
                {typeof(IAcfBrokenLine), LinkCreator},
                {typeof(IAcfBrokenLineProvider), LinkCreator},
                {typeof(IAcfAssign), LinkCreator},
                {typeof(Isa5FBDLink), LinkCreator},
                {typeof(IAcfVariable), VariableProxyCreator},
                {typeof(AcfVariable), VariableProxyCreator},
                {typeof(Isa5VariableProxy), VariableProxyCreator},
                {typeof(IAcfLiteralAccess), LiteralAccessCreator},
                {typeof(AcfLiteralAccess), LiteralAccessCreator},
                {typeof(Isa5LiteralAccess), LiteralAccessCreator},
                {typeof(IAcfArgumentInput), ArgumentInputCreator},
                {typeof(IAcfArgumentOutput), ArgumentOutputCreator},
                {typeof(IAcfVariableAccess), VariableAccessCreator},
                {typeof(AcfVariableAccess), VariableAccessCreator},
                {typeof(Isa5VariableAccess), VariableAccessCreator},
                {typeof(Isa5FBDVariableAccess), VariableAccessCreator},
                {typeof(IAcfFieldAccess), FieldAccessCreator},
                {typeof(Isa5FieldAccess), FieldAccessCreator},
                {typeof(IAcfArrayItemAccess), ArrayItemAccessCreator},
                {typeof(Isa5ArrayItemAccess), ArrayItemAccessCreator},
                {typeof(IAcfLeftPowerRail), LeftPowerRailCreator},
                {typeof(AcfLeftPowerRail), LeftPowerRailCreator},
                {typeof(Isa5LeftPowerRail), LeftPowerRailCreator},
                {typeof(Isa5FBDLeftPowerRail), LeftPowerRailCreator},
                {typeof(IAcfRightPowerRail), RightPowerRailCreator},
                {typeof(AcfRightPowerRail), RightPowerRailCreator},
                {typeof(Isa5RightPowerRail), RightPowerRailCreator},
                {typeof(Isa5FBDRightPowerRail), RightPowerRailCreator},
                {typeof(IAcfDocumentedPart), CommentCreator},
                {typeof(IAcfComment), CommentCreator},
                {typeof(Isa5FBDComment), CommentCreator}
            };
#pragma warning restore 618, 612
        }
    }
}
