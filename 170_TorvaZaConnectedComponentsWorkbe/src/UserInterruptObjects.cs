/*
 * Wraps a Micro800InterruptData object holding interrupt entries, interrupt types and the program
 * units (POUs) that entries are bound to. It is built either from a controller resource, which
 * reads POUs and interrupt type and instance info through Micro800Utility, or from data the caller
 * already has. Lookups filter entries and types by group, instance or POU. The two update methods
 * refresh the POU list and resync entries by name or by POU number. Commit checks the bindings and
 * then writes the data back to the resource. Every member reads or mutates the one shared _data
 * object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using ZalveLia.Acf.Control;
using SELDALOR.CCWShellUtilities;


namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    public class UserInterruptObjects
    {
        private Micro800InterruptData _data;

        /// <summary>
        /// The setters swap the list objects inside the shared data, so any list obtained earlier
        /// stops reflecting this object's data.
        /// </summary>
        public List<Micro800InterruptData.InterruptEntry> InterruptList
        {
            get { return _data.InterruptList; }
            set { _data.InterruptList = value; }
        }

        public List<Micro800InterruptData.InterruptType> InterruptTypes
        {
            get { return _data.InterruptTypes; }
            set { _data.InterruptTypes = value; }
        }

        public List<Micro800InterruptData.PouEntry> PouList
        {
            get { return _data.PouList; }
            set { _data.PouList = value; }
        }

        /// <summary>
        /// Groups come out in first-seen order over InterruptTypes, with duplicates dropped through
        /// the Contains check.
        /// </summary>
        public IEnumerable<string> InterruptGroups
        {
            get
            {
                var list = new List<string>();
                foreach (var type in _data.InterruptTypes)
                {
                    var group = type.GetGroup();
                    if (!list.Contains(group))
                    {
                        list.Add(group);
                    }
                }
                return list;
            }
        }

        public UserInterruptObjects(IAcfResource resource)
        {
            _data = this.RetriveInterruptData(resource);
        }

        public UserInterruptObjects(Micro800InterruptData data)
        {
            _data = data;
        }

        /// <summary>
        /// The three reads run in order and short-circuit, so a false from one skips the rest. Any
        /// exception they raise surfaces as a plain ArgumentException without the original
        /// attached.
        /// </summary>
        public bool ReadUserIterrupt()
        {
            bool flag = false;
            try
            {
                if (ReadInstanceOfInterrupts()
                    && ReadInterruptTypes()
                    && ReadPOUList()
                    )
                {
                    flag = true;
                }
            }
            catch
            {
                throw new ArgumentException();
            }   
            
            return flag;
            
        }

        public bool ReadInstanceOfInterrupts()
        {

            return false;
        }

        public bool ReadInterruptTypes()
        {

            return false;
        }

        public bool ReadPOUList()
        {

            return false;
        }

        public bool ApplyData()
        {

            return true;
        }
        

        /// <summary>
        /// When the resource reports no POUs, the returned data is empty and no interrupt type or
        /// instance info is read. POU ids are converted to 64-bit numbers for PouNumber.
        /// </summary>
        private Micro800InterruptData RetriveInterruptData(IAcfResource resource)
        {
            var data = new Micro800InterruptData();
            var pous = resource.GetResourcePous();
            if (pous != null)
            {
                data.PouList.AddRange(pous.Cast<IAcfPou>().Select(pou => new Micro800InterruptData.PouEntry() { Name = pou.Name, PouNumber = pou.Id.ToInt64() }).ToList());

                Micro800Utility.GetAamInterruptTypeInfo(resource, data);
                Micro800Utility.GetAamInterruptInstances(resource, data);
            }
            return data;
        }

        public Micro800InterruptData.InterruptType GetInterruptType(Micro800InterruptData.InterruptEntry entry)
        {
            return _data.InterruptTypeOf(entry);
        }

        /// <summary>
        /// Returns an empty string rather than null when the entry's type cannot be resolved.
        /// </summary>
        public string InterruptTypeNameOf(Micro800InterruptData.InterruptEntry entry)
        {
            var type = _data.InterruptTypeOf(entry);
            return type != null ? type.Name : "";
        }

        public string PouNameAssignedTo(Micro800InterruptData.InterruptEntry entry)
        {
            var pou = _data.PouAssignedTo(entry);
            return pou != null ? pou.Name : "";
        }

        public List<Micro800InterruptData.InterruptEntry> GetSpecificTypeEntryList(string groupName)
        {
            var list = new List<Micro800InterruptData.InterruptEntry>();
            foreach (var entry in _data.InterruptList)
            {
                var type = _data.InterruptTypeOf(entry);
                if (type != null && type.IsInGroup(groupName))
                {
                    list.Add(entry);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the first entry with that instance number, or null when none matches.
        /// </summary>
        public Micro800InterruptData.InterruptEntry GetSpecificEntryInstance(int _refInstance)
        {

            return _data.InterruptList.FirstOrDefault(entry => entry.InterruptInstance == _refInstance);
        }

        public List<Micro800InterruptData.InterruptType> GetSpecificTypelist(string groupName)
        {
            var list = new List<Micro800InterruptData.InterruptType>();
            foreach (var type in _data.InterruptTypes)
            {
                if (type.IsInGroup(groupName))
                {
                    list.Add(type);
                }
            }
            return list;
        }

        /// <summary>
        /// Returns true when some other interrupt instance with a resolvable type is bound to the
        /// POU id; entries of the queried instance itself are ignored. For example, with entries
        /// 1→POU 5 and 2→POU 5, IsPOUUsed(1, 5) is true because of instance 2.
        /// </summary>
        public bool IsPOUUsed(int interruptInstance, long POUid)
        {
            bool result = false;            
            foreach (var entry in _data.InterruptList)
            {
                if (entry.PouNumber == POUid)
                {
                    if (_data.InterruptTypeOf(entry) != null)
                    {
                        if (entry.InterruptInstance != interruptInstance)
                            result = true;
                    }
                }
            }
            return result;
        }


        /// <summary>
        /// Types are matched by name rather than by reference, so an equal-named type from another
        /// list still counts.
        /// </summary>
        public bool IsInterruptUsed(Micro800InterruptData.InterruptType type)
        {
            bool result = false;
            foreach (var entry in _data.InterruptList)
            {
                var t = _data.InterruptTypeOf(entry);
                if (t != null && t.Name == type.Name)
                {
                    result = true;
                }
            }
            return result;
        }
        
        /// <summary>
        /// Clear plus AddRange refills the existing POU list in place, so references to PouList
        /// stay valid. Each bound entry then takes the number of the POU with the same exact name;
        /// entries whose name no longer exists keep their old number.
        /// </summary>
        public void UpdatePrograms(IAcfResource resource)
        {
            var data = this.RetriveInterruptData(resource);
            if (data == null)
            {
                return;
            }
            _data.PouList.Clear();
            _data.PouList.AddRange(data.PouList);
            foreach (var entry in _data.InterruptList)
            {
                if (String.IsNullOrEmpty(entry.AssignedPou))
                {
                    continue;
                }
                var pou = _data.PouList.Find(data1 => data1.Name == entry.AssignedPou);
                if (pou != null && entry.PouNumber != pou.PouNumber)
                {
                    entry.PouNumber = pou.PouNumber;
                }
            }
        }

        /// <summary>
        /// This is the inverse of UpdatePrograms: entries are matched by POU number and take the
        /// POU's current name. Names differing only in letter case are left unchanged.
        /// </summary>
        public void UpdateProgramsWhenNameChanges(IAcfResource resource)
        {
            var data = this.RetriveInterruptData(resource);
            if (data == null)
            {
                return;
            }
            _data.PouList.Clear();
            _data.PouList.AddRange(data.PouList);
            foreach (var entry in _data.InterruptList)
            {
                if (String.IsNullOrEmpty(entry.AssignedPou))
                {
                    continue;
                }
                var pou = _data.PouList.Find(data1 => data1.PouNumber.Equals(entry.PouNumber));
                if (pou != null && !entry.AssignedPou.Equals(pou.Name, StringComparison.OrdinalIgnoreCase))
                {
                    entry.AssignedPou = pou.Name;
                }
            }
        }

        /// <summary>
        /// UpdatePrograms runs first so numbers are realigned by name. Any entry whose PouNumber
        /// then matches no POU, including an entry with no assigned POU, is reported in the output
        /// window with its type name, and the method returns false.
        /// </summary>
        private bool VerifyUserInterrupt(IAcfResource resource)
        {
            this.UpdatePrograms(resource);
            var bRet = true;
            foreach (var entry in _data.InterruptList)
            {
                if (_data.PouList.Find(data => data.PouNumber == entry.PouNumber) == null)
                {
                    ZalveLia.Acf.VsxBase.Utility.VsOutput.PrintToOutputWindow(String.Format(SELDALOR.Micro800.Globalization.DataAndMetadataRes.UserInterruptInvalidMessage, this.InterruptTypeNameOf(entry)), true);
                    bRet = false; 
                }   
            }
            return bRet;
        }

        /// <summary>
        /// Verification reports mismatches before the full interrupt data is written to the
        /// resource.
        /// </summary>
        public void Commit(IAcfResource resource)
        {
            this.VerifyUserInterrupt(resource);
            Micro800Utility.SetAamInterrupts(resource, _data);
        }
    }
}
