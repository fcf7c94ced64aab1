using System;
using System.IO;
using System.Windows;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Internal.Core.Shell;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Core.DistributedComponents;
using ZalveLia.ObviFen.Workbench.ImportExport.GUI.Options;
using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
    using ImportExport = ZalveLia.ObviFen.Globalization.ImportExport;

    /// <summary>
    /// Model of the export tab (ExportUC): the selected element is written, with its project, into
    /// an exchange file that ImportedData reads back (Summary.xml and the project's XML, packed and
    /// protected by the optional password).
    /// </summary>
    public class ExportedData : NotifyItem, IDisposable
    {
        private readonly ImportExportData _parent;
        private IAcfServiceProviderElement _element;
        private string _password = string.Empty;
        private string _password2 = string.Empty;

        public ExportedData(ImportExportData parent)
        {
            _parent = parent;
        }

        public ImportExportData Parent
        {
            get { return _parent; }
        }

        /// <summary>The element selected in the solution tree: the one exported.</summary>
        public IAcfServiceProviderElement Element
        {
            get { return _element; }
            set
            {
                if (_element != value)
                {
                    _element = value;
                    RaisePropertyChanged("Element");
                    RaisePropertyChanged("IsValid");
                }
            }
        }

        public string Password
        {
            get { return _password; }
            set
            {
                _password = value ?? string.Empty;
                RaisePropertyChanged("Password");
                RaisePropertyChanged("IsPasswordConfirmed");
            }
        }

        public string Password2
        {
            get { return _password2; }
            set
            {
                _password2 = value ?? string.Empty;
                RaisePropertyChanged("Password2");
                RaisePropertyChanged("IsPasswordConfirmed");
            }
        }

        /// <summary>Both password boxes hold the same text (both empty: no password).</summary>
        public bool IsPasswordConfirmed
        {
            get { return _password == _password2; }
        }

        public bool IsValid
        {
            get { return _element is IAcfSymbolicElement; }
        }

        /// <summary>
        /// Asks for the exchange file and writes it. Nothing is written while the passwords differ
        /// or no element is selected.
        /// </summary>
        public void Export()
        {
            if (!IsValid)
            {
                ShowMessage(ImportExport.MessageNothingToExport, MessageBoxImage.Warning);
                return;
            }
            if (!IsPasswordConfirmed)
            {
                ShowMessage(ImportExport.InvalidPassword, MessageBoxImage.Error);
                return;
            }

            var dlg = new System.Windows.Forms.SaveFileDialog();
            dlg.Filter = ImportExport.ExportFileFilter;
            dlg.FileName = ((IAcfSymbolicElement)_element).Name;
            dlg.OverwritePrompt = true;
            if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
            {
                return;
            }

            ExportTo(dlg.FileName);

            if (Parent != null && Parent.IsFloating && IeOptions.Instance.AutomaticClosing)
            {
                Close();
            }
        }

        /// <summary>
        /// Writes the exchange file outputFile for Element, protected by Password when one is set.
        /// </summary>
        public void ExportTo(string outputFile)
        {
            var element = (IAcfSymbolicElement)_element;
            var portFactory = _element.GetService(typeof(IAcfPortFactory)) as IAcfPortFactory;
            WaitCursorHelper.Show();
            AdviseImportExportSessionChange(AcfImportExportStatus.ExportLaunched);
            try
            {
                if (File.Exists(outputFile))
                {
                    File.Delete(outputFile);
                }
                new Isa5DistributedWrappersHost(portFactory).ExportElement(element, outputFile, _password);
                VsOutput.PrintToOutputWindow(string.Format(ImportExport.MessageExportCompleted, outputFile), true, ImportExport.OutputWindowPaneName);
            }
            finally
            {
                AdviseImportExportSessionChange(AcfImportExportStatus.Idle);
            }
        }

        internal void Close()
        {
            Parent.Close();
        }

        private void AdviseImportExportSessionChange(AcfImportExportStatus status)
        {
            if (Parent != null)
            {
                Parent.ImportExportStatus = status;
            }
        }

        private static void ShowMessage(string message, MessageBoxImage image)
        {
            var messageBox = AcfShell.Shell.GetService(typeof(SAcfMessageBox)) as IAcfMessageBox;
            if (messageBox != null)
            {
                messageBox.Show(message, ImportExport.ToolWindowCaption, MessageBoxButton.OK, image);
                return;
            }
            throw new InvalidOperationException(message);
        }

        public void Dispose()
        {
        }
    }
}
