/*
 * Adapts an IIsa5Target for display, offering its POUs ordered by name, its I/O devices, and a
 * list of feature name/value rows. Pous and IODevices return empty lists when no target is set.
 * Features builds its rows lazily: three fixed rows labelled from the DeviceView resources come
 * first, then one row for each entry in the target's TargetFeatures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.DotNet.Util;
using ZalveLia.Workbench.Controls.Parameters;

namespace ZalveLia.ObviFen.Workbench.DeviceView.Model
{
    public class Isa5TargetInfo
    {
        private readonly IIsa5Target _target;

        public Isa5TargetInfo(IIsa5Target target)
        {
            _target = target;
        }

        public IIsa5Target Target
        {
            get { return _target; }
        }

        public IEnumerable<WbPouInfo> Pous
        {
            get
            {
                // A null target gives an empty list instead of throwing; otherwise the query is
                // deferred, and the sort runs each time the result is enumerated.
                return Target == null
                           ? new List<WbPouInfo>()
                           : from p in Target.Pous orderby p.Name select new WbPouInfo(p);
            }
        }

        /// <summary>
        /// Return a collection of SM and is enhanced ...
        /// </summary>
        public IEnumerable<Isa5TargetFeatureInfo> Features
        {
            get
            {
                // In this iterator block nothing runs until the caller enumerates, and each
                // enumeration reads the target again.
                yield return new Isa5TargetFeatureInfo(ZalveLia.ObviFen.Globalization.DeviceView.Name, Target.Name);
                yield return new Isa5TargetFeatureInfo(ZalveLia.ObviFen.Globalization.DeviceView.MemorySize, Target.SM.ToString());
                yield return new Isa5TargetFeatureInfo(ZalveLia.ObviFen.Globalization.DeviceView.IsEnhanceTarget, Target.IsEnhancedTarget.ToString());

                foreach (var targetFeature in Target.TargetFeatures)
                {
                    var name = targetFeature.Name;
                    Isa5TargetFeatureDefinition feature;
                    // The name is matched against Isa5TargetFeatureDefinition ignoring case; on a
                    // match the row shows the member's string conversion, while an unmatched name
                    // is shown exactly as given.
                    if (Enum.TryParse(name, true, out feature))
                    {
                        var fName = feature.ConvertTo<string>();
                        yield return new Isa5TargetFeatureInfo(fName, targetFeature.IsSupported.ToString());
                    }
                    else
                    {
                        yield return new Isa5TargetFeatureInfo(targetFeature.Name, targetFeature.IsSupported.ToString());
                    }
                }
            }
        }

        public IEnumerable<IIsa5IODevice> IODevices
        {
            // ToList takes a snapshot when the property is read, so later changes to the target's
            // devices do not appear in a list already returned.
            get { return Target == null ? new List<IIsa5IODevice>() : Target.IODevices.ToList(); }
        }
    }
}
