/*
 * Routes the adding and removing of CIP objects for a plug-in module in a given slot to a fixed
 * set of creator objects. Adding goes only to the first creator whose VerifyCondition accepts the
 * module, while deleting is offered to every creator and each one decides what to drop.
 */
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using SuperTDB = TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.SuperTDB;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class UPCIPManager : IUPCIPManager
    {
        /// <summary>
        /// Order matters: AddCIPUP picks the first matching creator, so a module accepted by two
        /// creators is handled only by the one earlier in this list.
        /// </summary>
        IList<IUPCIPCreator> _cipCreators = new List<IUPCIPCreator>();

        public UPCIPManager()
        {
            InitializeCipCreator();
        }

        private void InitializeCipCreator()
        {
            _cipCreators.Add(new UPSerialPortCIPCreator());
            _cipCreators.Add(new UPTrimPotCIPCreator());
            _cipCreators.Add(new UPRTCCIPCreator());
            _cipCreators.Add(new UPMemoryModuleCIPCreator());
            _cipCreators.Add(new UPMotionHSCApplicationCIPCreator());
        }

        public void AddCIPUP(IUPModule upModule, int slot)
        {
            var creator = _cipCreators.FirstOrDefault(el => el.VerifyCondition(upModule));
            if (creator == null)
            {
                return;
            }

            creator.AddCIPObject(upModule, slot);
        }

        public void DeleteCIPUP(IUPModule iUP, int slot)
        {
            foreach (var iupCipCreator in _cipCreators)
            {
                iupCipCreator.RemoveCIPObject(iUP, slot);
            }
        }      
    }
    
}
