using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// Form over one drive: holds the DeviceAccess that the host hands in, the port of the drive
    /// and a cache of the drive's parameters, which the wizard's pages and controls edit.
    /// </summary>
    public partial class RADrvAPIForm : Form
    {
        private readonly Dictionary<long, CachedParameter> cache = new Dictionary<long, CachedParameter>();
        private readonly Dictionary<long, string> applied = new Dictionary<long, string>();
        protected IContainer formComponents = new Container();
        public ToolTip WizardToolTip;
        public ErrorProvider WizardInfoProvider;
        public ParameterErrorProvider WizardErrorProvider;

        public RADrvAPIForm()
        {
            WizardToolTip = new ToolTip(formComponents);
            WizardInfoProvider = new ErrorProvider(formComponents);
            WizardErrorProvider = new ParameterErrorProvider(formComponents);
        }

        public RADrvAPIForm(DeviceAccess da) : this()
        {
            DeviceAccessObj = da;
            int port;
            if (da != null && da.GetPortValue(out port) == 0) PortNumber = port;
        }

        // The names the wizards built on the earlier form use for the same parts.
        protected ToolTip wizardToolTip
        {
            get { return WizardToolTip; }
        }

        protected ErrorProvider wizardInfoProvider
        {
            get { return WizardInfoProvider; }
        }

        protected ErrorProvider wizardErrorProvider
        {
            get { return WizardErrorProvider; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DeviceAccess DeviceAccessObj { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PortNumber { get; set; }

        public string WizardDescription
        {
            get { return Text; }
        }

        public string WizardToolTips
        {
            get { return Text; }
        }

        private static long Key(int port, int number)
        {
            return ((long)port << 32) | (uint)number;
        }

        public CachedParameter GetCachedParameter(int port, int number)
        {
            CachedParameter cp;
            if (!cache.TryGetValue(Key(port, number), out cp))
            {
                cp = new CachedParameter(DeviceAccessObj, port, number) { apiForm = this };
                cache[Key(port, number)] = cp;
                cp.ParameterValueChangeEvent += (s, e) => CheckWritesPending();
            }
            return cp;
        }

        private bool writesPending;

        /// <summary>True while some cached parameter holds a value that is not written yet.</summary>
        public bool CachedParameterWritesPending
        {
            get { return writesPending; }
        }

        /// <summary>Raised when CachedParameterWritesPending changes.</summary>
        public event EventHandler CPWritesPendingChanged;

        private void CheckWritesPending()
        {
            bool pending = false;
            foreach (CachedParameter cp in cache.Values)
                if (cp.IsChanged) pending = true;
            if (pending == writesPending) return;
            writesPending = pending;
            CPWritesPendingChanged?.Invoke(this, EventArgs.Empty);
        }

        public CachedParameter GetCachedParameter(ParameterID id)
        {
            return GetCachedParameter(id.Port, id.Number);
        }

        public CachedParameter RefreshAndGetCachedParameter(int port, int number)
        {
            CachedParameter cp = GetCachedParameter(port, number);
            cp.Refresh();
            return cp;
        }

        /// <summary>Sets the cached (not yet written) value from an engineering text.</summary>
        public bool SetCachedParameter(int port, int number, string engValue)
        {
            return GetCachedParameter(port, number).SetValue(engValue);
        }

        public bool SetCachedParameter(ParameterID id, string engValue)
        {
            return SetCachedParameter(id.Port, id.Number, engValue);
        }

        public void SetCachedParameter(int port, int number, int internalValue)
        {
            GetCachedParameter(port, number).SetInternalValue(internalValue);
        }

        public bool IsParameterInternalValueLegal(int value, int number, int port)
        {
            return GetCachedParameter(port, number).IsLegal(value);
        }

        public bool IsParameterStringLegal(string engValue, int number, int port)
        {
            CachedParameter cp = GetCachedParameter(port, number);
            int value;
            return cp.TryToInternal(engValue, out value) && cp.IsLegal(value);
        }

        /// <summary>Whether the parameter's cached value, with the bit set (state true) or cleared,
        /// stays within the parameter's limits.</summary>
        public bool IsParameterBitStateLegal(bool state, uint bit, ParameterID id)
        {
            CachedParameter cp = GetCachedParameter(id);
            int mask = unchecked((int)(1u << (int)bit));
            return cp.IsLegal(state ? cp.InternalValue | mask : cp.InternalValue & ~mask);
        }

        /// <summary>Writes a value to a parameter of the wizard's own port.</summary>
        public WriteResult WriteInternalValueToParameter(long value, int number)
        {
            return WriteInternalValueToParameter(value, number, PortNumber);
        }

        public WriteResult WriteInternalValueToParameter(long value, ParameterID id)
        {
            return WriteInternalValueToParameter(value, id.Number, id.Port);
        }

        /// <summary>All parameter controls on a page or control, nested ones included.</summary>
        public static void GetParameterControlsInControl(Control parent, out List<IParameterControl> controls)
        {
            controls = new List<IParameterControl>();
            foreach (Control c in parent.Controls)
            {
                IParameterControl pc = c as IParameterControl;
                if (pc != null) controls.Add(pc);
                List<IParameterControl> inner;
                GetParameterControlsInControl(c, out inner);
                controls.AddRange(inner);
            }
        }

        /// <summary>Writes a value to the drive now, through the cache. The drive checks it; when
        /// the drive refuses it, the cache reads the drive's value back.</summary>

        public WriteResult WriteInternalValueToParameter(long value, int number, int port, bool showErrors = false)
        {
            CachedParameter cp = GetCachedParameter(port, number);
            cp.SetInternalValue(unchecked((int)value));
            WriteResult result = WriteCached(cp, true);
            if (result.HasMajorErrors) cp.Refresh();
            return Report(result, showErrors);
        }

        public WriteResult WriteStringValueToParameter(string engValue, ParameterID id)
        {
            return WriteStringValueToParameter(engValue, id.Number, id.Port);
        }

        public WriteResult WriteInternalValueToParameter(long value, ParameterID id, bool showErrors)
        {
            return WriteInternalValueToParameter(value, id.Number, id.Port, showErrors);
        }

        public WriteResult WriteStringValueToParameter(string engValue, int number, int port, bool showErrors = false)
        {
            CachedParameter cp = GetCachedParameter(port, number);
            int value;
            if (!cp.TryToInternal(engValue, out value)) value = int.MinValue;
            return WriteInternalValueToParameter(value, number, port, showErrors);
        }

        /// <summary>Writes a cached parameter and keeps a line for the applied-changes list.</summary>
        public WriteResult WriteCached(CachedParameter cp, bool force)
        {
            string before = cp.DriveEngineeringValue;
            WriteResult r = cp.Write(force);
            CheckWritesPending();
            if (r.WriteCount > 0 && !r.HasMajorErrors)
                applied[Key(cp.PortNumber, cp.ParameterNumber)] = ChangeLine(cp, before, cp.piEng.strEngValue);
            return r;
        }

        private WriteResult Report(WriteResult r, bool show)
        {
            if (show && r.HasMajorErrors)
                MessageBox.Show(this, string.Join(Environment.NewLine, (string[])r.Errors.ToArray(typeof(string))), Text);
            return r;
        }

        private static string ChangeLine(CachedParameter cp, string from, string to)
        {
            return string.Format("P{0} - {1}: {2} -> {3} {4}", cp.ParameterNumber, (cp.pi.strName ?? "").Trim(), from, to, (cp.pi.strUnit ?? "").Trim()).TrimEnd();
        }

        /// <summary>The pending-change line for a parameter shown with the given text; empty when
        /// the cached value equals the drive's.</summary>
        public ArrayList GetPendingChangesForParameter(int number, string text, int port)
        {
            ArrayList list = new ArrayList();
            CachedParameter cp = GetCachedParameter(port, number);
            if (cp.IsChanged) list.Add(ChangeLine(cp, cp.DriveEngineeringValue, text));
            return list;
        }

        public ArrayList GetPendingChangesForParameter(int number, string text)
        {
            return GetPendingChangesForParameter(number, text, PortNumber);
        }

        public ArrayList GetPendingChangesForParameterRawValue(int number, int value)
        {
            CachedParameter cp = GetCachedParameter(PortNumber, number);
            return GetPendingChangesForParameter(number, cp.ToEng(value), PortNumber);
        }

        public ArrayList GetAppliedChangesForParameter(int number, int port)
        {
            ArrayList list = new ArrayList();
            string line;
            if (applied.TryGetValue(Key(port, number), out line)) list.Add(line);
            return list;
        }

        public ArrayList GetAppliedChangesForParameter(int number)
        {
            return GetAppliedChangesForParameter(number, PortNumber);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) formComponents.Dispose();
            base.Dispose(disposing);
        }
    }
}
