/*
 * Wraps one row of the project database's Binding_error_symbols table. It exposes the row's
 * symbol, imported binding group and resource ids, and resolves the network and variable they
 * refer to. The row is given through SetRow. The network and variable are looked up in the row's
 * own DataSet on first read and cached in fields. Setting a parent adds the row to the table under
 * an Isa5Resource, and clearing the parent deletes the row.
 */
using System;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Globalization;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control
{
  public class Isa5BindingVariableError : AcfServiceProviderElement, IIsa5BindingVariableError, IIsa5DatabaseWrapper
  {
    private ProjectStructure.Binding_error_symbolsRow _row;
    private Isa5DPMNetwork _network;
    private Isa5Symbol _variable;

    internal ProjectStructure.Binding_error_symbolsRow GetRow()
    {
      return _row;
    }

    internal void SetRow(ProjectStructure.Binding_error_symbolsRow bindingVariableErrorRow)
    {
      lock (SyncRoot)
      {
        _row = bindingVariableErrorRow;
      }
    }

    internal Isa5BindingVariableError()
    {
      _variable = null;
    }

    internal Isa5BindingVariableError(Isa5Symbol symbol)
    {
      _variable = symbol;
    }

    protected override void Dispose(bool disposing)
    {
      _row = null;
      base.Dispose(disposing);
    }

    #region implementation for IIsa5BindingVariableError

    public IAcfNetwork Network
    {
      get
      {
        lock (SyncRoot)
        {
          return _network ?? GetInitialNetwork();
        }
      }
      set
      {
        lock (SyncRoot)
        {
          // A value that is not an Isa5DPMNetwork is stored as null, so the next read resolves the
          // network from the database again.
          _network = value as Isa5DPMNetwork;
        }
      }
    }

    private Isa5DPMNetwork GetInitialNetwork()
    {
      if (_network == null)
      {
        IIsa5DatabaseWrapper self = this;
        ProjectStructure db = self.GetDatabase();
        ProjectStructure.DPM_NetworkDataTable networks = db.DPM_Network;
        foreach (ProjectStructure.DPM_NetworkRow networkRow in networks)
        {
          var networkInfo = networkRow.GetWrapper().Info as Isa5NetworkInfo;
          if (networkInfo != null)
          {
            // Matches only when this row has a network row, comparing each network info row's
            // RefNet with this row's RefNet; if several match, the last one scanned is kept.
            if ((_row.NetworkRow != null) && ((Isa5NetworkInfo)networkInfo).GetRow().RefNet == _row.RefNet)
            {
              _network = networkRow.GetWrapper();
            }
          }
        }
      }
      return _network;
    }

    public string NetworkName
    {
      get
      {
        lock (SyncRoot)
        {
          return Network != null ? Network.Info.Name : null;
        }
      }
    }

    protected override void SetParentCore(IAcfElement newParent)
    {
      if (newParent == Parent)
        return;

      // Clearing the parent deletes the row. Any other parent is cast with as to Isa5Resource, so
      // it is expected to be one.
      if (newParent == null)
        DetachFromResource();
      else
        AttachToResource(newParent as Isa5Resource);

      base.SetParentCore(newParent);
    }

    private void DetachFromResource()
    {
      // A row already marked deleted is left alone; otherwise its four reference columns are set
      // null before Delete.
      if ((GetRow().RowState & DataRowState.Deleted) == DataRowState.Deleted)
        return;

      GetRow().SetRefResourceNull();
      GetRow().SetRefNetNull();
      GetRow().SetRefImportedBindingGroupNull();
      GetRow().SetRefProdResourceNull();
      GetRow().Delete();
    }

    private void AttachToResource(Isa5Resource resource)
    {
      ProjectStructure db = ((IIsa5DatabaseWrapper)resource).GetDatabase();

      // The resource row is linked first. A row already in the table is not added twice, and only
      // a newly added one gets RefResource copied.
      _row.ResourcesRow = resource.GetRow();

      if (db.Binding_error_symbols.Contains(_row))
      {
        return;
      }

      db.Binding_error_symbols.AddBinding_error_symbolsRow(_row);
      _row.RefResource = resource.GetRow().RefResource;
    }

    public IAcfVariable Variable 
    { 
      get 
      {
        lock (SyncRoot)
        {
          if(_row != null)
          {
            // A deleted or detached row hides the variable, even one passed to the constructor,
            // because this check runs before the cache.
            if (_row.RowState == DataRowState.Deleted || _row.RowState == DataRowState.Detached)
            {
              return null;
            }
          }
          
          if (_variable != null)
          {
            return _variable;
          }

          // Looks the symbol up by RefSymbol in the same database and caches its wrapper; null
          // when no such row exists.
          ProjectStructure.SymbolsDataTable variables = ((IIsa5DatabaseWrapper)this).GetDatabase().Symbols;

          ProjectStructure.SymbolsRow targetSymbol = variables
            .FindByRefSymbols(RefSymbol);

          if (targetSymbol == null)
          {
            return null;
          }

          return _variable = targetSymbol.GetWrapper();
        }
      }
    }

    #endregion

    #region implementation for IIsa5VariableView

    ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
    {
      lock (SyncRoot)
      {
        // The database is the DataSet of the row's table, so the row must belong to a table.
        return (ProjectStructure)_row.Table.DataSet;
      }
    }

    public int RefSymbol
    {
      get
      {
        lock (SyncRoot)
        {
          return GetRow().RefSymbols;
        }
      }
    }

    public int RefGroup
    {
      get
      {
        lock (SyncRoot)
        {
          return GetRow().RefImportedBindingGroup;
        }
      }
    }

    public int RefResource
    {
      get
      {
        lock (SyncRoot)
        {
          return GetRow().RefResource;
        }
      }
    }
    
    #endregion

  }
}
