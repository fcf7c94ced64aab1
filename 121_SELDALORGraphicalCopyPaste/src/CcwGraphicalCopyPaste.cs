using System.ComponentModel.Composition;

using System.Windows.Forms;

using ZalveLia.Workbench.Mlge.LD.Internal;

using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using System.Collections.Generic;
using SELDALOR.CCWClipboard;
using SELDALOR.TextBaseLadderEditor;
using System;
using System.Linq;
using CliCpp;

namespace SELDALOR.GraphicalCopyPaste
{
    /// <summary>
    /// Paste handler class to take care of the paste action results from Logix and RsLogix 500 designer.
    /// </summary>
    [Export(typeof(IWbLdPasteHandler))]
    public class CcwGraphicalCopyPaste : IWbLdPasteHandler
    {
        #region Constructors


        /// <summary>
        /// Default constructor.
        /// Required to do any initialization with the constructor.
        /// </summary>
        /// <param name="serviceProvider"></param>
        [ImportingConstructor]
        public CcwGraphicalCopyPaste(IServiceProvider serviceProvider)
        {

        }
        #endregion
        private IDataObject copiedDataObject;

        private string copiedText;

        /// <summary>
        /// The format (generated from where the copy is initiated) in string list.
        /// </summary>
        private List<string> formatsList;

        /// <summary>
        /// The source from where the copy is initiated: Logix/RsLogix500, rung/instruction.
        /// </summary>
        private CopySource copySource;

        /// <summary>
        /// True: the copied text is a rung; false: the copied text is the instruction(s).
        /// </summary>
        private bool rungCopy;

        #region IWbLdPasteHandler interface implementation.
        /// <inheritdoc cref="IWbLdPasteHandler.CanPaste"/>
        public bool CanPaste(IWbLdLanguageContainerView view)
        {
            if (view == null) return false;

            // An empty or unreadable clipboard gives no data object, so nothing is pasteable.
            copiedDataObject = Clipboard.GetDataObject();

            if (copiedDataObject == null) return false;
                        
            // Text is captured here, and OnPaste replaces it with the converted ladder text.
            copiedText = Clipboard.GetText();



            formatsList = new List<string>();

            string[] formats = copiedDataObject.GetFormats();
            formatsList.AddRange(formats);

            return CanPasteToCcwGraphicalLadder(formatsList);
        }


        /// <summary>
        /// Determine whether the clipboard data can be paste to CCW graphical ladder logic.
        /// </summary>
        /// <param name="formats"></param>
        /// <returns></returns>
        private bool CanPasteToCcwGraphicalLadder(List<string> formats)
        {

            var identifier = new LadderGraphicalCopyiedSourceIdentifier();
            // Runs as a side effect of CanPaste. It sets copySource and rungCopy, which OnPaste
            // uses later.
            copySource = identifier.IsRecognizedSource(formats);



            // Any source that is not an instruction copy is treated as a rung copy, including
            // UnKnown and routine.
            if (copySource == CopySource.LogixDesignerInstruction || copySource == CopySource.RsLogix500Instruction)
            {
                rungCopy = false;
            }
            else
            {
                rungCopy = true;
            }

            // Routine copies are recognised but refused here, so OnPaste never builds the routine
            // handler through this path.
            return copySource != CopySource.UnKnown && copySource != CopySource.LogixDesignerRoutine;
        }

        /// <inheritdoc cref="IWbLdPasteHandler.OnPaste"/>
        public void OnPaste(IWbLdLanguageContainerView view)
        {
            if(view == null) return;

            ICcwClipboardHandler clipboardHandler = new CcwClipboardHandler
            {
                ClipboardDataForConvert = copiedText,
                CurrentTheme = Common.DefaultTheme,
                ClipboardFormats = formatsList               
            };
            // Replaces the raw clipboard text with the converted text before it goes to the
            // editor.
            copiedText = clipboardHandler.ExportDataToCcwTextEditor();

            try
            {
                // Only messages about unconvertible elements are written out. Any failure while
                // reporting them is ignored so that the paste still happens.
                var informationIfAny = string.Join("", clipboardHandler.OutputMessages);
                //only show the elements which are not known
                if (!string.IsNullOrWhiteSpace(informationIfAny))
                {
                    OutputWindowUtility.WriteToGeneralOutputPane(informationIfAny, true, true);
                }
            }
            catch (NullReferenceException)
            {
                //do nothing
            }
            catch (Exception)
            {
                //do nothing
            }


            // instantiate the right copy/paste class
            ICcwGraphicalPasteFactory copyPasteFactory = new CcwGraphicalPasteFactory();

            ICcwGraphicalPaste pasteAction = copyPasteFactory.InstantiateGraphicalPaste(copySource);

            // An unmapped copy source ends the paste quietly.
            if (pasteAction == null) return;

            pasteAction.LdTextEditorPasteGraphics = new PastedGraphics(view)
            {
                Text = copiedText,
                RungCopy = rungCopy
            };


            // paste
            pasteAction.DoPaste();
        }
        #endregion
    }



}
