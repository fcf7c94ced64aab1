/*
 * Ties an anonymous array type to its owning Isa5Symbol. Element-type changes are pushed to the
 * symbol and rolled back if the symbol rejects them. Dimension updates set the symbol's
 * HasDimension flag. Initial dimensions are read from the symbol's rows in the project database.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using static ZalveLia.ObviFen.Isa5Element;

namespace ZalveLia.ObviFen.Control
{
  public class Isa5AnonymousSymbolArrayType : Isa5AnonymousArrayType
  {
    private readonly Isa5Symbol _symbol;

    public static int InitialArrayDimensionCRC = 1;
    public Isa5AnonymousSymbolArrayType(Isa5Symbol symbol)
    {
      _symbol = symbol;
    }

    public Isa5Symbol Symbol
    {
      get { return _symbol; }
    }

    public override IAcfDataType ElementDataType
    {
      get { return base.ElementDataType; }
      set
      {
        // Both the previous type and whether one was set are captured before the base setter runs,
        // so a rejected change can be undone.
        IAcfDataType oldDataType = ElementDataType;
        bool hasOldDataType = IsElementDataTypeInitialized();

        base.ElementDataType = value;

        try
        {
          if (hasOldDataType)
          {
            Symbol.UpdateDataTypeFromAnonymousElementArrayType(this);
          }
        }
        catch (ArgumentException)
        {
          // Restoring through the base setter puts the old type back without notifying the symbol
          // again, then the exception is rethrown.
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

    public override void UpdateDimensions(IAcfRange[] ranges)
    {
      base.UpdateDimensions(ranges);
      Symbol.HasDimension = ArrayDimensions.Any();
    }

    public int GetArrayDimensionsCRC()
    {
      // Multiplies element counts starting from InitialArrayDimensionCRC. For dimensions 0..9 and
      // 1..3 with seed 1 this gives 1*10*3 = 30, and no dimensions gives the seed.
      return ArrayDimensions.Aggregate(InitialArrayDimensionCRC, (crc, dim)=> { return crc *= (int)(dim.Upper - dim.Lower + 1); });
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        DisposePart(_factory);
      _factory = null;
      base.Dispose(disposing);
    }

    protected override IAcfPartFactory CreateFactoryCore()
    {
      DisposePart(_factory);
      return _factory = new Isa5LibraryFactory(Symbol);
    }

    protected override IEnumerable<IAcfArrayDimension> GetInitialArrayDimensions()
    {
      // Symbols still marked New start with no dimensions. Others lazily yield proxies of the
      // non-deleted Dimension rows of the symbol's row, in Order.
      if (Symbol.Status.HasFlag(AcfElementStatus.New))
        return Enumerable.Empty<IAcfArrayDimension>();

      ProjectStructure db = ((IIsa5DatabaseWrapper)Symbol).GetDatabase();
      return db.Dimension
        .Where(row => row.RowState != DataRowState.Deleted && row.SymbolsRow == Symbol.GetRow())
        .OrderBy(row => row.Order)
        .Select(row=>row.GetWrapper().GetProxy());
    }

  }
}
