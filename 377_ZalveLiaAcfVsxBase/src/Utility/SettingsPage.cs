namespace ZalveLia.Acf.VsxBase.Utility
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;

    /// <summary>
    /// A project property page (COM IPropertyPage) that shows the public properties of the page
    /// itself in a property grid. The shell hands it the selected objects
    /// (<see cref="BindProperties"/> reads them), and Apply writes the edits back
    /// (<see cref="ApplyChanges"/>).
    /// </summary>
    [ComVisible(true)]
    public abstract class SettingsPage : IPropertyPage, IDisposable
    {
        private PropertyGrid _grid;
        private IPropertyPageSite _site;
        private bool _dirty;

        /// <summary>The title of the page.</summary>
        [Browsable(false)]
        public string Name { get; set; }

        /// <summary>The objects (project nodes or configurations) whose settings the page shows.</summary>
        [Browsable(false)]
        public object[] Objects { get; private set; }

        [Browsable(false)]
        public bool IsDirty
        {
            get { return _dirty; }
            set
            {
                if (_dirty != value)
                {
                    _dirty = value;
                    if (_site != null)
                    {
                        _site.OnStatusChange((uint)(_dirty ? PROPPAGESTATUS.PROPPAGESTATUS_DIRTY : PROPPAGESTATUS.PROPPAGESTATUS_CLEAN));
                    }
                }
            }
        }

        /// <summary>Reads the settings of <see cref="Objects"/> into the page's properties.</summary>
        protected abstract void BindProperties();

        /// <summary>Writes the page's properties back; returns an HRESULT.</summary>
        protected abstract int ApplyChanges();

        public virtual void SetPageSite(IPropertyPageSite pPageSite)
        {
            _site = pPageSite;
        }

        public virtual void Activate(IntPtr hWndParent, RECT[] pRect, int bModal)
        {
            if (_grid == null)
            {
                _grid = new PropertyGrid { ToolbarVisible = false, CommandsVisibleIfAvailable = false };
                _grid.PropertyValueChanged += (sender, e) => IsDirty = true;
            }
            _grid.SelectedObject = this;
            NativeMethods.SetParent(_grid.Handle, hWndParent);
            if (pRect != null && pRect.Length > 0)
            {
                Move(pRect);
            }
        }

        public virtual void Deactivate()
        {
            Dispose();
        }

        public virtual void GetPageInfo(PROPPAGEINFO[] pPageInfo)
        {
            if (pPageInfo == null || pPageInfo.Length == 0)
            {
                return;
            }
            PROPPAGEINFO info = new PROPPAGEINFO();
            info.cb = (uint)Marshal.SizeOf(typeof(PROPPAGEINFO));
            info.pszTitle = Name;
            info.SIZE.cx = 550;
            info.SIZE.cy = 300;
            pPageInfo[0] = info;
        }

        public virtual void SetObjects(uint cObjects, object[] ppunk)
        {
            Objects = cObjects == 0 || ppunk == null ? new object[0] : ppunk;
            if (Objects.Length > 0)
            {
                BindProperties();
                IsDirty = false;
            }
        }

        public virtual void Show(uint nCmdShow)
        {
            if (_grid != null)
            {
                _grid.Visible = nCmdShow != 0;
            }
        }

        public virtual void Move(RECT[] pRect)
        {
            if (_grid != null && pRect != null && pRect.Length > 0)
            {
                RECT r = pRect[0];
                _grid.SetBounds(r.left, r.top, r.right - r.left, r.bottom - r.top);
            }
        }

        public virtual int IsPageDirty()
        {
            return _dirty ? VSConstants.S_OK : VSConstants.S_FALSE;
        }

        public virtual int Apply()
        {
            if (!_dirty)
            {
                return VSConstants.S_OK;
            }
            int hr = ApplyChanges();
            if (ErrorHandler.Succeeded(hr))
            {
                IsDirty = false;
            }
            return hr;
        }

        public virtual void Help(string pszHelpDir)
        {
        }

        public virtual int TranslateAccelerator(MSG[] pMsg)
        {
            return VSConstants.S_FALSE;
        }

        public void Dispose()
        {
            if (_grid != null)
            {
                _grid.Dispose();
                _grid = null;
            }
        }

        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            public static extern IntPtr SetParent(IntPtr hWnd, IntPtr hWndParent);
        }
    }
}
