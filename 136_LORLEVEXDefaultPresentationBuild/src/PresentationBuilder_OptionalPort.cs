/*
 * Turns a node into an optional-port presentation model for the repository, and reports
 * IOptionalPort as the type it builds.
 */
namespace LORLEVEX.DefaultPresentationBuilders
{
  using System;
  using LORLEVEX.DrivePresentationModels.Models;
  using LORLEVEX.Model.Core;
  using LORLEVEX.PresentationModels.Repository;
  using LORLEVEX.Utilities.Message;

  public class PresentationBuilder_OptionalPort : IRepositoryItemBuilder
  {
    #region IRepositoryItemBuilder Interface

    public IRepositoryItem Create(object source)
    {
      // Source must be an INode; the model is online whenever the connection is not offline.
      PresentationModel_OptionalPort pm = new PresentationModel_OptionalPort((source as INode).PrimaryModule, !(source as INode).Connection.IsOffline());
      // Loads values from the module before returning.
      pm.RetrieveFromSourceObject();
      return pm;
    }

    public Type GetInterfaceItemType
    {
      get
      {
        return typeof(IOptionalPort);
      }
    }

    #endregion
  }
}
