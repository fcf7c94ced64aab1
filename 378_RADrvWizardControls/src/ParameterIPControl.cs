using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// Box for an IP address held in four consecutive parameters, one octet each, starting at
    /// FirstParameterID. A legal address (four numbers, each within its parameter's limits) goes
    /// into the wizard's cache.
    /// </summary>
    public class ParameterIPControl : TextBox, IParameterControl
    {
        private ParameterID first = new ParameterID();

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ParameterID FirstParameterID
        {
            get { return first; }
            set { first = value; }
        }

        public bool KeepFocusWhenInvalid { get; set; }

        public int PortNumber
        {
            get { return first.Port; }
            set { first = new ParameterID(value, first.Number, ParameterType.RealParameter); }
        }

        public int ParameterNumber
        {
            get { return first.Number; }
            set { first = new ParameterID(first.Port, value, ParameterType.RealParameter); }
        }

        [Browsable(false)]
        public CachedParameter CachedParameter
        {
            get
            {
                CachedParameter[] octets = Octets();
                return octets == null ? null : octets[0];
            }
        }

        /// <summary>The cached parameters of the four octets, or null outside a wizard.</summary>
        public CachedParameter[] Octets()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            if (form == null || first.Number <= 0) return null;
            CachedParameter[] octets = new CachedParameter[4];
            for (int i = 0; i < 4; i++) octets[i] = form.GetCachedParameter(first.Port, first.Number + i);
            return octets;
        }

        public void LoadFromCache()
        {
            CachedParameter[] octets = Octets();
            if (octets == null) return;
            Text = string.Format("{0}.{1}.{2}.{3}", octets[0].InternalValue, octets[1].InternalValue, octets[2].InternalValue, octets[3].InternalValue);
        }

        public bool IsValid()
        {
            CachedParameter[] octets = Octets();
            if (octets == null) return true;
            string[] parts = (Text ?? "").Trim().Split('.');
            int[] values = new int[4];
            bool ok = parts.Length == 4;
            for (int i = 0; ok && i < 4; i++)
                ok = int.TryParse(parts[i], out values[i]) && octets[i].IsLegal(values[i]);
            ParameterControl.ShowError(this, ok ? "" : "Enter an address as four numbers from 0 to 255");
            if (ok)
                for (int i = 0; i < 4; i++) octets[i].SetInternalValue(values[i]);
            return ok;
        }

        /// <summary>Checks the address and writes the four octets to the drive at once.</summary>
        public WriteResult WriteToParameter()
        {
            RADrvAPIForm form = ParameterControl.FindWizard(this);
            CachedParameter[] octets = Octets();
            WriteResult result = new WriteResult();
            if (octets == null) return result;
            if (!IsValid())
            {
                result.MajorErrorCount = 1;
                return result;
            }
            foreach (CachedParameter cp in octets) result += form.WriteCached(cp, true);
            return result;
        }

        public List<ParameterID> GetUsedParameterIDs()
        {
            List<ParameterID> ids = new List<ParameterID>();
            for (int i = 0; i < 4; i++) ids.Add(new ParameterID(first.Port, first.Number + i, ParameterType.RealParameter));
            return ids;
        }

        public ArrayList GetPendingChanges()
        {
            ArrayList list = new ArrayList();
            foreach (CachedParameter cp in Octets() ?? new CachedParameter[0]) list.AddRange(ParameterControl.Pending(this, cp));
            return list;
        }

        public ArrayList GetAppliedChanges()
        {
            ArrayList list = new ArrayList();
            foreach (CachedParameter cp in Octets() ?? new CachedParameter[0]) list.AddRange(ParameterControl.Applied(this, cp));
            return list;
        }

        protected override void OnValidating(CancelEventArgs e)
        {
            if (!IsValid() && KeepFocusWhenInvalid) e.Cancel = true;
            base.OnValidating(e);
        }
    }
}
