/*
 * Declares node-level catalog helpers: ID-based descriptions and images, mapping an ID to its
 * proper form, listing creatable new nodes, and an ID compatibility check.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Xml;

namespace LORLEVEX.Model.Core
{
    public interface INodeUtility
    {
        void Initialize( XmlNode catalogData );
        string GetDescription( IModule module );
        Image GetImage( IModule module );
        string GetDescription( ModuleId id );
        Image GetImage( ModuleId id );
        ModuleId GetProperId( ModuleId id );
        IList<INewDeviceData> GetNewNodes();
        bool AreIdsCompatible( ModuleId moduleId1, ModuleId moduleId2 );

    }
}
