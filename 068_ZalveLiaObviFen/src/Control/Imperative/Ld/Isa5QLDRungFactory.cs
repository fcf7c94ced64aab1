/*
 * Maps each supported ladder part type to the creator method that builds it. The interface, the
 * base class and the Isa5QLD concrete type of each part kind all share one creator, so a request
 * by any of them yields the same part. The POU call also has an extra key, Isa5PouCall. Every
 * creator forwards to a static Isa5QLDFactory method and passes this factory's Context. Contacts
 * and coils are always built with a fixed modifier.
 */
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.DataImport;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;


namespace ZalveLia.ObviFen.Control.Imperative.Ld
{
	public sealed class Isa5QLDRungFactory : Isa5QLDFactory
	{
		/// <summary>
		/// The context is handed to the base factory and read back through Context by every
		/// creator, so each part built here is bound to that element.
		/// </summary>
		public Isa5QLDRungFactory(Acf.IAcfElement context) : base(context)
		{
		}

        private Acf.IAcfPart PouCallCreator()
        {
            return Isa5QLDFactory.CreatePowerFlowPouCall(Context);
        }

        private Acf.IAcfPart JumpCreator()
        {
            return Isa5QLDFactory.CreatePowerFlowJump(Context);
        }

        private Acf.IAcfPart ReturnCreator()
        {
            return Isa5QLDFactory.CreatePowerFlowReturn(Context);
        }

        private Acf.IAcfPart BranchCreator()
        {
            return Isa5QLDFactory.CreateBranch(Context);
        }

        /// <summary>
        /// A contact is always created as an opened contact, whichever contact type was requested.
        /// </summary>
        private Acf.IAcfPart ContactCreator()
        {
            return Isa5QLDFactory.CreateContact(Context, AcfContactModifier.OpenedContact);
        }

        /// <summary>
        /// A coil is always created with the plain Coil modifier, so other coil kinds are not
        /// produced by this mapping.
        /// </summary>
        private Acf.IAcfPart CoilCreator()
        {
            return Isa5QLDFactory.CreateCoil(Context, AcfCoilModifier.Coil);
        }

        private Acf.IAcfPart SubBranchCreator()
        {
            return Isa5QLDFactory.CreateSubbranch(Context);
        }

		/// <summary>
		/// Each key may appear only once, because the collection initializer calls Add and a
		/// repeated type would throw ArgumentException when the table is built. The capacity
		/// argument only presizes the dictionary; the table holds 22 entries.
		/// </summary>
		protected override IDictionary<Type, PartCreator> CreateCreatorsCore()
		{
			return new Dictionary<Type, PartCreator>(70)
			{
                { typeof(Acf.Control.Imperative.IAcfPouCall), PouCallCreator },
				{ typeof(Acf.Control.Imperative.AcfPouCall), PouCallCreator },
				{ typeof(Isa5PouCall), PouCallCreator },
				{ typeof(Isa5QLDPowerFlowPouCall), PouCallCreator },
                { typeof(Acf.Control.Imperative.IAcfJump), JumpCreator},
				{ typeof(Acf.Control.Imperative.AcfJump), JumpCreator },
				{ typeof(Isa5QLDPowerFlowJump), JumpCreator },
                { typeof(Acf.Control.Imperative.IAcfReturn), ReturnCreator },
				{ typeof(Acf.Control.Imperative.AcfReturn), ReturnCreator},
				{ typeof(Isa5QLDPowerFlowReturn), ReturnCreator },
                { typeof(Acf.Control.Imperative.Ld.IAcfBranch),  BranchCreator },
				{ typeof(Acf.Control.Imperative.Ld.AcfBranch), BranchCreator},
				{ typeof(Isa5QLDBranch), BranchCreator },
                { typeof(IAcfContact), ContactCreator},
				{ typeof(AcfContact), ContactCreator},
				{ typeof(Isa5QLDContact), ContactCreator },
				{ typeof(Acf.Control.Imperative.Ld.IAcfCoil), CoilCreator },
				{ typeof(Acf.Control.Imperative.Ld.AcfCoil), CoilCreator },
				{ typeof(Isa5QLDCoil), CoilCreator },
                { typeof(Acf.Control.Imperative.Ld.IAcfSubBranch), SubBranchCreator },
				{ typeof(Acf.Control.Imperative.Ld.AcfSubBranch), SubBranchCreator },
				{ typeof(Isa5QLDSubBranch), SubBranchCreator }
			};
		}
	}
}
