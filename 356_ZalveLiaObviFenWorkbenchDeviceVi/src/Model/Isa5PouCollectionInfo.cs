/*
 * Wraps an Isa5Target and exposes its POUs as WbPouInfo items sorted by name.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Workbench.Controls.Parameters;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using Isa5Pou = ZalveLia.ObviFen.Control.Isa5Pou;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Model
{
    public class Isa5PouCollectionInfo
    {
        private readonly Isa5Target _target;
        public Isa5PouCollectionInfo(Isa5Target target)
        {
            _target = target;
        }
        public Isa5Target Target { get { return _target; } }

        public IEnumerable<WbPouInfo> Pous
        {
            // Each element is cast to IAcfPou and then to Isa5Pou, so an element of another type
            // throws InvalidCastException during enumeration; the sort runs again on every
            // enumeration.
            get { return from IAcfPou p in Target.Pous orderby p.Name select new WbPouInfo((IAcfPou) (Isa5Pou) p); }
        }
    }
}
