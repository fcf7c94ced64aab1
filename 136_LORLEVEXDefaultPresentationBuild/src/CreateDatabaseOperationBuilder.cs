using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Node;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    ///     A presentation builder for ICreateDatabasesOperation for which an INode is the source object.
    /// </summary>
    public class CreateDatabaseOperationBuilder : IRepositoryItemBuilder
    {

        public Type GetInterfaceItemType
        {
            get { return typeof(ICreateDatabasesOperation); }
        }

        public IRepositoryItem Create(object source)
        {
            // A source that is not an INode becomes a null working node rather than an exception.
            return new CreateDatabaseOperationModel(source as INode);
        }
    }
}
