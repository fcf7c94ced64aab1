namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;
    using ComTypes = System.Runtime.InteropServices.ComTypes;

    /// <summary>
    /// The data of a drag that starts in a hierarchy, handed to the shell as an OLE data object:
    /// it serves the formats of the Windows Forms data object that the project filled.
    /// </summary>
    internal sealed class OleDataObject : IDataObject
    {
        private readonly System.Windows.Forms.DataObject _data;

        public OleDataObject(System.Windows.Forms.DataObject data)
        {
            _data = data;
        }

        /// <summary>The data object that the project filled (for a drop into the same process).</summary>
        public System.Windows.Forms.DataObject Data
        {
            get { return _data; }
        }

        private ComTypes.IDataObject Com
        {
            get { return _data; }
        }

        public void GetData(FORMATETC[] pformatetcIn, STGMEDIUM[] pRemoteMedium)
        {
            ComTypes.FORMATETC format = ToCom(pformatetcIn[0]);
            ComTypes.STGMEDIUM medium;
            Com.GetData(ref format, out medium);
            pRemoteMedium[0] = ToOle(medium);
        }

        public void GetDataHere(FORMATETC[] pFormatetc, STGMEDIUM[] pRemoteMedium)
        {
            ComTypes.FORMATETC format = ToCom(pFormatetc[0]);
            ComTypes.STGMEDIUM medium = ToCom(pRemoteMedium[0]);
            Com.GetDataHere(ref format, ref medium);
            pRemoteMedium[0] = ToOle(medium);
        }

        public int QueryGetData(FORMATETC[] pFormatetc)
        {
            ComTypes.FORMATETC format = ToCom(pFormatetc[0]);
            return Com.QueryGetData(ref format);
        }

        public int GetCanonicalFormatEtc(FORMATETC[] pformatectIn, FORMATETC[] pformatetcOut)
        {
            ComTypes.FORMATETC format = ToCom(pformatectIn[0]);
            ComTypes.FORMATETC result;
            int hr = Com.GetCanonicalFormatEtc(ref format, out result);
            pformatetcOut[0] = ToOle(result);
            return hr;
        }

        public void SetData(FORMATETC[] pFormatetc, STGMEDIUM[] pmedium, int fRelease)
        {
            ComTypes.FORMATETC format = ToCom(pFormatetc[0]);
            ComTypes.STGMEDIUM medium = ToCom(pmedium[0]);
            Com.SetData(ref format, ref medium, fRelease != 0);
        }

        public int EnumFormatEtc(uint dwDirection, out IEnumFORMATETC ppenumFormatEtc)
        {
            ppenumFormatEtc = null;
            return VSConstants.E_NOTIMPL;
        }

        public int DAdvise(FORMATETC[] pFormatetc, uint ADVF, IAdviseSink pAdvSink, out uint pdwConnection)
        {
            pdwConnection = 0;
            return VSConstants.OLE_E_ADVISENOTSUPPORTED;
        }

        public void DUnadvise(uint dwConnection)
        {
        }

        public int EnumDAdvise(out IEnumSTATDATA ppenumAdvise)
        {
            ppenumAdvise = null;
            return VSConstants.OLE_E_ADVISENOTSUPPORTED;
        }

        private static ComTypes.FORMATETC ToCom(FORMATETC f)
        {
            return new ComTypes.FORMATETC
            {
                cfFormat = unchecked((short)f.cfFormat),
                ptd = f.ptd,
                dwAspect = (ComTypes.DVASPECT)f.dwAspect,
                lindex = f.lindex,
                tymed = (ComTypes.TYMED)f.tymed,
            };
        }

        private static FORMATETC ToOle(ComTypes.FORMATETC f)
        {
            return new FORMATETC
            {
                cfFormat = unchecked((ushort)f.cfFormat),
                ptd = f.ptd,
                dwAspect = (uint)f.dwAspect,
                lindex = f.lindex,
                tymed = (uint)f.tymed,
            };
        }

        private static ComTypes.STGMEDIUM ToCom(STGMEDIUM m)
        {
            return new ComTypes.STGMEDIUM { tymed = (ComTypes.TYMED)m.tymed, unionmember = m.unionmember, pUnkForRelease = m.pUnkForRelease };
        }

        private static STGMEDIUM ToOle(ComTypes.STGMEDIUM m)
        {
            return new STGMEDIUM { tymed = (uint)m.tymed, unionmember = m.unionmember, pUnkForRelease = m.pUnkForRelease };
        }
    }
}
