/*
 * A configuration object that holds class-level and instance-level attributes; each kind can be
 * added one at a time, fetched by integer ID or read as a list.
 */
using System.Collections.Generic;

namespace TORLELIX.ModelInterface.Common
{
    public interface ICIPObject : IConfigObject
    {
        void AddClassAttribute(ICIPAttribute attribute);
        ICIPAttribute GetClassAttribute(int id);

        void AddInstanceAttribute(ICIPAttribute attribute);
        ICIPAttribute GetInstanceAttribute(int id);

        List<ICIPAttribute> ClassAttributesList { get;}
        List<ICIPAttribute> InstanceAttributesList { get;}
    }
}
