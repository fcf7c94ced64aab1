/*
 * Static helpers that query the Visual Studio shell through the service provider returned by
 * ServiceProviderHelper. Two methods walk the running document table in batches of cookies and
 * report whether any document, or any document that lacks the edit-lock flag and whose data is an
 * IAcfEditorDocument, has unsaved changes. The third joins the solution base name and the
 * activation service's product name into the WPF main window title. A missing provider or service
 * makes a method return false or leave the title alone, but failed enumeration calls throw through
 * ErrorHandler.ThrowOnFailure.
 */
using System;
using System.Diagnostics;
using System.Windows;
using ZalveLia.Acf.Core.Graphical;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using SELDALOR.ActivationPkg;
using ServiceProviderHelper = TorvaZa.ConnectedComponentsWorkbench.CCWUtilities.SolutionItemsUtil;

namespace TorvaZa.ConnectedComponentsWorkbench.ShellUtilities
{
    /// <summary>
    /// This class exposes several static operations that relate to the VS shell.
    /// </summary>
    /// <seealso cref="ServiceProviderHelper"/>
    /// <seealso cref="ServiceProvider"/>
    public static class ShellUtilities
    {
        #region Public Methods

        #region Document Operations

        /// <summary>
        /// This method can be used to determine if there is any dirty document in the shell.
        /// </summary>
        /// <returns>true if there are any dirty document; false if there are no dirty documents.</returns>
        public static bool IsAnyDocumentDirty()
        {
        	ServiceProvider serviceProvider = ServiceProviderHelper.GetServiceProvider();
        	if(serviceProvider == null)
        	{
        		// With no service provider, the method reports that no document is dirty instead
        		// of failing.
        		return false;
        	}
        	
            IVsRunningDocumentTable runningDocTable	= serviceProvider.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            IVsRunningDocumentTable4 runningDocTable4 = runningDocTable as IVsRunningDocumentTable4;
            // Both views are needed: the base table supplies the enumerator, and the version 4
            // interface answers dirty-state and flag queries per cookie.
            if ((runningDocTable == null) || (runningDocTable4 == null))
                return false;

            // Cookies are fetched 100 at a time, so 250 open documents come back as batches of
            // 100, 100 and 50.
            uint[] docCookies = new uint[100];
            IEnumRunningDocuments enumDocuments;
            ErrorHandler.ThrowOnFailure(runningDocTable.GetRunningDocumentsEnum(out enumDocuments));
            ErrorHandler.ThrowOnFailure(enumDocuments.Reset());
            int hr;
            do
            {
                uint numDocsFetched;
                // Next fills up to the array length and sets numDocsFetched to the number of valid
                // entries. S_FALSE is a success code, so ThrowOnFailure lets it pass and the loop
                // ends after processing that last batch.
                hr = enumDocuments.Next((uint)docCookies.Length, docCookies, out numDocsFetched);
                ErrorHandler.ThrowOnFailure(hr);

                // Only the first numDocsFetched entries are read, because entries after them may
                // still hold cookies from the previous batch.
                for (int i = 0; i < numDocsFetched; ++i)
                {
                    if (runningDocTable4.IsDocumentDirty(docCookies[i]))
                    {
                        // The scan stops at the first dirty document, and the remaining documents
                        // are never enumerated.
                        return true;
                    }
                }
            } while (hr != VSConstants.S_FALSE);
			
            return false;
        }
        
        /// <summary>
        /// This method can be used to determine if there is any dirty POU document in the shell.
        /// </summary>
        /// <returns>true if there are any dirty POU documents; false if there are no dirty POU documents.</returns>
        public static bool IsAnyPouDocumentDirty()
        {
        	ServiceProvider serviceProvider = ServiceProviderHelper.GetServiceProvider();
        	if(serviceProvider == null)
        	{
        		return false;
        	}
        	
            IVsRunningDocumentTable runningDocTable	= serviceProvider.GetService(typeof(SVsRunningDocumentTable)) as IVsRunningDocumentTable;
            IVsRunningDocumentTable4 runningDocTable4 = runningDocTable as IVsRunningDocumentTable4;
            if ((runningDocTable == null) || (runningDocTable4 == null))
                return false;

            uint[] docCookies = new uint[100];
            IEnumRunningDocuments enumDocuments;
            ErrorHandler.ThrowOnFailure(runningDocTable.GetRunningDocumentsEnum(out enumDocuments));
            ErrorHandler.ThrowOnFailure(enumDocuments.Reset());
            int hr;
            do
            {
                uint numDocsFetched;
                hr = enumDocuments.Next((uint)docCookies.Length, docCookies, out numDocsFetched);
                ErrorHandler.ThrowOnFailure(hr);
				
                for (int i = 0; i < numDocsFetched; ++i)
                {
                	// Documents whose flags contain this bit are skipped before the type and dirty
                	// checks.
                	const uint RDT_EditLock = 0x00040000;
                	uint docFlags = runningDocTable4.GetDocumentFlags(docCookies[i]);
                	if((docFlags & RDT_EditLock) != 0)
                	{
                		continue;
                	}
                	
                	// The document's data object decides membership, so only documents whose data
                	// implements IAcfEditorDocument are checked for changes.
                	bool isPouDocument = (runningDocTable4.GetDocumentData(docCookies[i]) is IAcfEditorDocument);
                	if(isPouDocument == false)
                	{
                		continue;
                	}
                	
                    if (runningDocTable4.IsDocumentDirty(docCookies[i]))
                    {
                        return true;
                    }
                }
            } while (hr != VSConstants.S_FALSE);
			
            return false;
        }
	
        #endregion
        
        #region Title Bar Operations
        /// <summary>
        /// This method sets the title to the solution name followed by the product name.
        /// </summary>
        public static void UpdateTitlebarText()
        {
            ServiceProvider serviceProvider = ServiceProviderHelper.GetServiceProvider();
            if (serviceProvider == null)
            {
                return;
            }

            // The process is read so its MainWindowTitle can be compared with the new text before
            // anything is written.
            Process currentProcess = Process.GetCurrentProcess();

            IActivationService activationService = serviceProvider.GetService(typeof(SActivationService)) as IActivationService;
            if (activationService == null)
            {
                // Without the activation service there is no product name, so the title stays
                // unchanged.
                return;
            }

            string productName = activationService.GetProductName();
            string projectName = string.Empty;

            IVsSolution vsSolution = serviceProvider.GetService(typeof(SVsSolution)) as IVsSolution;
            
            if (vsSolution != null)
            {
                object nameObject;
                vsSolution.GetProperty((int)__VSPROPID.VSPROPID_SolutionBaseName, out nameObject);
                // If the property is not a string, projectName becomes null, and the IsNullOrEmpty
                // checks below treat that like an empty name.
                projectName = nameObject as string;
            }

            // For a solution named "Plant" and product "Tool", text becomes "Plant - Tool"; with
            // no name it is just "Tool".
            string text = string.IsNullOrEmpty(projectName) ? "" : projectName + " - ";
            
            text += productName;

            // The title is only written when it differs from the process's current main window
            // title under an invariant-culture comparison.
            if (string.Compare(text, currentProcess.MainWindowTitle, StringComparison.InvariantCulture) == 0)
            {
                //Do not set the title if it is same as the current title
                return;
            }

            // Application.Current.MainWindow is a WPF object, so this must run on the thread that
            // owns the application's dispatcher.
            var shellWindow = Application.Current.MainWindow;
            if (string.IsNullOrEmpty(projectName))
            {
                // This branch and the final assignment produce the same string that was built in
                // text for the comparison.
                shellWindow.Title = productName;
                return;
            }

            shellWindow.Title = projectName + " - " + productName;
        }
        #endregion

        #endregion
    }
}
