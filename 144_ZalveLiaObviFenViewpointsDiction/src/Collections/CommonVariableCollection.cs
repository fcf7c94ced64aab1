/*
 * Viewpoint collection of IAcfElement reference types that adds no members to
 * ViewpointCollection<T>.
 */
using System.Collections.Generic;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Viewpoints;
using ZalveLia.ObviFen.Viewpoints.Dictionary;

namespace ZalveLia.ObviFen.Viewpoints.Dictionary.Collections
{
    public class CommonVariableCollection<T> : ViewpointCollection<T>
        where T : class, IAcfElement 
    {       
    }
}
