/*
 * Provides an anonymous array type owned by a parameter. Its initial dimensions are read from that
 * parameter's stored dimension rows unless the parameter is new. An element-type change after the
 * first one is pushed to the parameter and reverted if the parameter rejects it with
 * ArgumentException or InvalidOperationException. UpdateDimensions keeps the parameter's
 * HasDimension flag in step, and part creation uses an Isa5LibraryFactory for the parameter.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace ZalveLia.ObviFen.Control
{
	public class Isa5AnonymousParameterArrayType : Isa5AnonymousArrayType
    {
        private readonly Isa5Parameter _parameter;

        public Isa5AnonymousParameterArrayType(Isa5Parameter parameter)
            : base()
        {
            this._parameter = parameter;
        }

        public Isa5Parameter Parameter
        {
            get
            {
                return this._parameter;
            }
        }

        public override IAcfDataType ElementDataType
        {
            get
            {
                return base.ElementDataType;
            }
            set
            {
                var oldDataType = this.ElementDataType;
                // The parameter is not updated on the first assignment, when no element type
                // existed before.
                var wasInitialized = IsElementDataTypeInitialized();
                
                base.ElementDataType = value;
                try
                {
                    if (wasInitialized)
                    {
                        this.Parameter.UpdateDataTypeFromAnonymousElementArrayType(this);
                    }
                }
                catch (ArgumentException)
                {
                    // The previous type is restored before the exception is rethrown, so the array
                    // type and the parameter stay consistent.
                    base.ElementDataType = oldDataType;
                    throw;
                }
                catch (InvalidOperationException)
                {
                    base.ElementDataType = oldDataType;
                    throw;
                }
            }
        }

        /// <summary>
        /// Seed of the product below; it is a public static and can be changed for all instances.
        /// </summary>
        public static int InitialArrayDimensionCRC = 1;

        /// <summary>
        /// Multiplies the dimension sizes, so [0..2][1..4] gives 1*3*4=12. Unlike
        /// GetDimensionTotalSize, inverted ranges are not skipped here.
        /// </summary>
        public int GetArrayDimensionsCRC()
        {
            return ArrayDimensions.Aggregate(
                InitialArrayDimensionCRC,
                (crc, dim) => crc *= (int)(dim.Upper - dim.Lower + 1));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the factory made by CreateFactoryCore.
                Isa5Element.DisposePart(this._factory);
            }

            this._factory = null;

            base.Dispose(disposing);
        }

        /// <summary>
        /// Any earlier factory is disposed first, so only the newest one is kept.
        /// </summary>
        protected override IAcfPartFactory CreateFactoryCore()
		{
            Isa5Element.DisposePart(this._factory);
			return this._factory =
                new Isa5LibraryFactory(this.Parameter);
		}

        protected override IEnumerable<IAcfArrayDimension> GetInitialArrayDimensions()
        {
            // A new parameter has no stored dimension rows yet, so the type starts with no
            // dimensions and the database is not read.
            if (this.Parameter.Status.HasFlag(AcfElementStatus.New))
            {
                return Enumerable.Empty<IAcfArrayDimension>();
            }
            else
            {
                // Keeps rows that are not deleted and belong to this parameter's row, sorted by
                // Order and mapped to proxies. The query is deferred until the result is
                // enumerated.
                ProjectStructure db = ((IIsa5DatabaseWrapper)this.Parameter).GetDatabase();
                return db.FFB_parameters_dimension.
                    Where(row =>
                        row.RowState != DataRowState.Deleted &&
                        row.Functions_and_FB_ParametersRow == this.Parameter.GetRow()).
                    OrderBy(row => row.Order).
                    Select(row => row.GetWrapper().GetProxy());
            }
        }

        public override void UpdateDimensions(IAcfRange[] ranges)
        {
            base.UpdateDimensions(ranges);
            // HasDimension becomes true exactly when at least one dimension remains after the
            // update.
            this.Parameter.HasDimension = this.ArrayDimensions.Any();
        }        

    }
}
