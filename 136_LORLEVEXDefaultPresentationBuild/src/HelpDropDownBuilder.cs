using System;
using LORLEVEX.Model.Core;

using LORLEVEX.PresentationModels.Repository;

namespace LORLEVEX.DefaultPresentationBuilders
{
    /// <summary>
    ///     A presentation builder for HelpDropDownTool for which an INode is the source object.
    /// </summary>
    public class HelpDropDownBuilder : IRepositoryItemBuilder
    {

        public Type GetInterfaceItemType
        {
            get { return typeof(HelpDropDownTool); }
        }

        public IRepositoryItem Create(object source)
        {
            // A source that is not an INode is passed on as null.
            return new HelpDropDownTool(source as INode, true);
        }
    }
}
