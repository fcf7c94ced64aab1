using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control.Network;

namespace ZalveLia.ObviFen.DeviceManagement
{
    /// <summary>
    /// Represents a factory used to create
    /// <see cref="IAcfSymbolicElement">device management</see>
    /// parts within a project.
    /// </summary>
    /// 
    public class Isa5ConnectionFactory : Isa5PartFactory
    {
        /// <summary>
        /// This is the device node that new connections are tied to; CreateConnection reads it as
        /// an Isa5Configuration.
        /// </summary>
        private IAcfDeviceNode _deviceNode;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="Isa5ConnectionFactory">Isa5ConnectionFactory</see>
        /// class with the specified context.
        /// </summary>
        /// <param name="context">
        /// The context in which to create the parts.
        /// </param>
        /// 
        public Isa5ConnectionFactory(IAcfElement context, IAcfDeviceNode deviceNode)
            : base(context)
        {
            // A null device node is accepted here and only fails later, when CreateConnection
            // dereferences it.
            _deviceNode = deviceNode;
        }

        #endregion

        #region Isa5PartFactory Implementation

        /// <summary>
        /// Creates a dictionary of part creators
        /// used by the <see cref="IAcfPartFactory">part factory</see>
        /// to create new parts.
        /// </summary>
        /// 
        /// <returns>
        /// Returns the creators used to create new parts
        /// together with the part type that the creators are targeted at.
        /// Key: The type parameter of <see cref="IAcfPartFactory.Create{T}">Create</see>.
        /// Value: A method that creates a part
        /// that constitute the results of the creation.
        /// </returns>
        /// 
        protected override IDictionary<System.Type, AcfPartFactory.PartCreator> CreateCreatorsCore()
        {
            // Only IAcfConnection has a creator, so Create for any other part type finds no entry
            // in this dictionary.
            return new Dictionary<System.Type, AcfPartFactory.PartCreator>(3)
            {
                { typeof(IAcfConnection), CreateConnection },
            };
        }

        #endregion

        public  IAcfConnection CreateConnection()
        {
            // The new row is made from the Connections table but is not added to it, so it stays
            // detached until it is attached somewhere else.
            ProjectStructure.ConnectionsRow newRow = ProjectDataset.Connections.NewConnectionsRow();
            // This uses an "as" cast, so a device node that is not an Isa5Configuration gives
            // null, and the next line then throws NullReferenceException.
            Isa5Configuration conf = _deviceNode as Isa5Configuration;
            // The connection takes the configuration reference of its device node.
            newRow.RefConfiguration = conf.GetRow().RefConfiguration;
            var connection = newRow.GetWrapper();
            return connection;
        }
    }

}
