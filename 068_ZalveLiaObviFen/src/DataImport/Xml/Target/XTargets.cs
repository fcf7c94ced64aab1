/*
 * Keeps the list of target references under a "Targets" element and matches them by name to the
 * Isa5Target entries among the library's device infos. Export adds one reference per target, and
 * in a partial project it skips targets that no exported configuration refers to. Import imports
 * each selected reference into the target with the same name, or into a newly created one. Clean
 * cleans every listed target. It then deletes from the library each target whose name does not
 * appear in the XML.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control.Network;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;


namespace ZalveLia.ObviFen.DataImport.Xml.Target
{
    public class XTargets : XmlBase
    {
        #region Attributes

        public override string ElementName
        {
            get { return "Targets"; }
        }

        public XmlCollection<XTargetRef> Collection
        {
            get
            {
                // The collection is created on first use over the current Element and reused after
                // that.
                if (_targets == null) { _targets = new XmlCollection<XTargetRef>(Element); }
                return _targets;
            }
        }

        #endregion

        #region Private field(s)

        private XmlCollection<XTargetRef> _targets;

        #endregion

        #region Methods
        public void Export(Isa5Library library, ExportOptions options)
        {
            // This query is deferred, so it is evaluated again for every target tested below.
            var configurations = options.RootElements.OfType<IIsa5Configuration>();

            foreach (var target in library.DeviceInfos.OfType<Isa5Target>())
            {
                if (options.IsPartialProject)
                {
                    // In a partial project a target is exported only if some configuration's Info
                    // is that target; e.g. with targets A and B and one configuration on A, only A
                    // is written.
                    if (!configurations.Any(c => c.Info == target)) { continue; }
                }
                var xTarget = new XTargetRef();
                xTarget.Export(target, options);
                Collection.Add(xTarget);
            }
        }

        public void Import(Isa5Library library, ImportOptions options, string targetName = null)
        {
            foreach (var xTargetRef in Collection)
            {
                // A null targetName imports every reference; otherwise only references with
                // exactly that name are imported.
                if (targetName == null || xTargetRef.Name == targetName)
                {
                    var target = library.DeviceInfos.OfType<Isa5Target>().FirstOrDefault(t => t.Name == xTargetRef.Name);
                    if (target != null) { xTargetRef.Import(target, options); }
                    else
                    {
                        // When no target has this name, a new one is created as a device info
                        // part. It is named from the reference and added to the library before its
                        // file is imported.
                        target = (Isa5Target)library.CreatePart(typeof(IAcfDeviceInfo));
                        target.Name = xTargetRef.Name;
                        library.DeviceInfos.Add(target);
                        xTargetRef.Import(target, options);
                    }
                }
            }
        }

        public void Clean(Isa5Library library, ImportOptions options)
        {
            foreach (var xTargetRef in Collection)
            {
                // The matched target can be null when no library target has this reference's name.
                var target = library.DeviceInfos.OfType<Isa5Target>().FirstOrDefault(t => t.Name == xTargetRef.Name);
                xTargetRef.Clean(target, options);
            }

            // ToArray takes a snapshot, so removing from DeviceInfos in the loop does not disturb
            // the query. E.g. library A, B, C and XML A, C removes only B.
            var targetsToRemove = library.DeviceInfos.OfType<Isa5Target>().Where(t => !Collection.Any(c => c.Name == t.Name)).ToArray();
            foreach (var target in targetsToRemove)
            {
                // A new XTarget without a loaded element is used to clean the target before it
                // leaves the library.
                var xTarget = new XTarget();
                xTarget.Clean(target, options);

                library.DeviceInfos.Remove(target);
            }
        }
        #endregion
    }
}
