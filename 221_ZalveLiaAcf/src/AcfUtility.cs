using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shell;
using System.Windows.Threading;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Graphical;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.Fieldbus.Debug;
using Bitmap = System.Drawing.Bitmap;
using Graphics = System.Drawing.Graphics;
using Metafile = System.Drawing.Imaging.Metafile;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Utility methods for acf elements, rendering and streams.
    /// </summary>
    public static class AcfUtility
    {
        /// <summary>
        /// Get breakpoint manager form element.
        /// </summary>
        /// <param name="element">
        /// Element in project.
        /// </param>
        /// <returns>
        /// Breakpoint manager else null if not found.
        /// </returns>
        public static IAcfBreakpointManager GetBreakpointManager(IAcfElement element)
        {
            if (element == null)
            {
                throw new ArgumentNullException("element");
            }

            IAcfBreakpointManager bpManager = null;
            var project =
                SearchInParent<IAcfCamProject>(element);
            if (project != null && project.BreakpointManager != null)
            {
                bpManager = project.BreakpointManager;
            }

            return bpManager;
        }

        /// <summary>
        /// Copies the all stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public static void CopyAllStream(Stream input, Stream output)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }

            // Both streams are rewound before copying, so input and output must be seekable; data
            // already in output is overwritten from offset 0 but never truncated if it is longer
            // than input.
            input.Seek(0, SeekOrigin.Begin);
            output.Seek(0, SeekOrigin.Begin);
            CopyStream(input, output);
        }

        /// <summary>
        /// Copies the stream.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="output">The output.</param>
        public static void CopyStream(Stream input, Stream output)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }
            if (output == null)
            {
                throw new ArgumentNullException("output");
            }

            int read;
            // A 32768-byte buffer; a 100000-byte input takes four reads (32768, 32768, 32768,
            // 1696).
            byte[] buffer = new byte[32768];
            // Read returning 0 marks end of stream; a short read with a positive count is still
            // written and the loop continues.
            while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
            {
                output.Write(buffer, 0, read);
            }
        }

        /// <summary>
        /// Searches for a specific acf element in parents.
        /// </summary>
        /// <typeparam name="T"> Type of the acf element to search for in parents.</typeparam>
        /// <param name="acfElt">
        /// The acf element from wich we start the search.
        /// </param>
        /// <returns>
        /// The acf element of the acfElt parent that have the desired type.
        /// </returns>
        public static T SearchInParent<T>(this IAcfElement acfElt)
        {
            if (acfElt == null)
            {
                throw new ArgumentNullException("acfElt");
            }

            var element = default(T);
            // Recurses up the Parent chain and returns the nearest ancestor of type T, never
            // acfElt itself; default(T) (null for reference types) when the root is reached
            // without a match.
            if (acfElt.Parent != null)
            {
                // The cast goes through object because a generic type parameter cannot be cast
                // directly from the Parent's static type.
                element = acfElt.Parent is T
                       ? (T)(object)acfElt.Parent
                       : SearchInParent<T>
                                  (acfElt.Parent);
            }
            return element;
        }

        /// <summary>
        /// Create bitmap emetafile stream.
        /// </summary>
        /// <param name="image">Bitmap image.</param>
        /// <returns>
        /// Memory stream contains 32-bit palette or direct color
        /// device-independent bitmap.
        /// </returns>
        public static MemoryStream CreateBitmapMetafileStream(Bitmap image)
        {
            // Declared outside the using blocks so the finally block can reach them; the second
            // using already disposes imageGraphics, so the finally only repeats that disposal.
            Graphics imageGraphics = null;
            Metafile metafile = null;

            var metafileStream = new MemoryStream();
            try
            {
                // Get a Graphics object object for image.
                using (imageGraphics = Graphics.FromImage(image))
                {
                    // Get a handle for image's Graphics object.
                    IntPtr imageDc = imageGraphics.GetHdc();
                    // The metafile takes its reference device context from the image's Graphics,
                    // so it must be created while the HDC is held and before ReleaseHdc is called.
                    metafile = new Metafile(metafileStream, imageDc);
                    // Release the image Graphics handle.
                    imageGraphics.ReleaseHdc(imageDc);
                }

                // draw image in enhance metafile
                using (imageGraphics = Graphics.FromImage(metafile))
                {
                    // The bitmap is drawn into the metafile so the stream ends up holding the
                    // image; the metafile must be disposed before the stream is complete, which
                    // the finally block does.
                    imageGraphics.DrawImage(image, 0, 0);
                }
            }
            finally
            {
                if (imageGraphics != null)
                {
                    imageGraphics.Dispose();
                }
                if (metafile != null)
                {
                    metafile.Dispose();
                }
            }

            // The returned stream is owned by the caller, who must dispose it.
            return metafileStream;
        }

        /// <summary>
        /// Creates the render target bitmap.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns>
        /// Rendered UI in a bitmap object.
        /// </returns>
        private static RenderTargetBitmap CreateRenderTargetBitmap(UIElement element)
        {
            // Measure with infinite space lets the element take its natural size, and Arrange at
            // that size sets RenderSize; without this layout an element that was never shown would
            // render at zero size.
            element.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            element.Arrange(new Rect(new Point(0, 0), element.DesiredSize));

            Size size = element.RenderSize;
            // Sizes are rounded up so fractional layout sizes are not clipped, for example 100.2
            // by 50.7 gives 101 by 51 pixels at 96 DPI, one pixel per device-independent unit.
            var wpfBitmap = new RenderTargetBitmap(
                (int)Math.Ceiling(size.Width),
                (int)Math.Ceiling(element.RenderSize.Height),
                96d,
                96d,
                PixelFormats.Pbgra32);
            wpfBitmap.Render(element);
            return wpfBitmap;
        }

        /// <summary>
        /// Create bitmap from a render target bitmap.
        /// </summary>
        /// <param name="wpfBitmap">Render target bitmap.</param>
        /// <returns>Transformed render target bitmap.</returns>
        private static Bitmap CreateBitmap(RenderTargetBitmap wpfBitmap)
        {
            // Transform in bitmap object
            var encoder = new BmpBitmapEncoder();
            // The WPF bitmap is round-tripped through BMP encoding because System.Drawing cannot
            // read a RenderTargetBitmap directly.
            encoder.Frames.Add(BitmapFrame.Create(wpfBitmap));

            var ms = new MemoryStream();
            encoder.Save(ms);

            Bitmap wfBitmap;
            using (var streamBitmap = new Bitmap(ms))
            {
                wfBitmap = new Bitmap(streamBitmap);
            }

            // The stream is closed right after the Bitmap is constructed from it.
            ms.Close();
            ms.Dispose();

            return wfBitmap;
        }

        /// <summary>
        /// Renders UIElement into <see cref="Bitmap"/>. Lazzy solution.
        /// </summary>
        /// <remarks>
        /// Lazzy solution.
        /// </remarks>
        /// <param name="element">Element to be rendered.</param>
        /// <returns>
        /// Rendered <paramref name="element"/> in a bitmap object.
        /// </returns>
        public static Bitmap CreateBitmap(UIElement element)
        {
            RenderTargetBitmap wpfBitmap = CreateRenderTargetBitmap(element);

            return CreateBitmap(wpfBitmap);
        }

        /// <summary>
        /// Creates a <see cref="Metafile"/> from a specified <see cref="UIElement"/>.
        /// </summary>
        /// <param name="element">Element to be rendered.</param>
        /// <returns>
        /// Rendered <paramref name="element"/> in a metafile object.
        /// </returns>
        public static Metafile CreateMetafile(UIElement element)
        {
            Metafile metafile;

            // create bitmap and metafile
            using (var bmp = CreateBitmap(element))
            {
                // Get a Graphics object object for image.
                using (Graphics imageGraphics = Graphics.FromImage(bmp))
                {
                    // Get a handle for image's Graphics object.
                    IntPtr imageDc = imageGraphics.GetHdc();
                    // The backing MemoryStream is not kept and stays alive as long as the returned
                    // metafile; the caller owns and must dispose the metafile.
                    metafile = new Metafile(new MemoryStream(), imageDc);
                    // Release the image Graphics handle.
                    imageGraphics.ReleaseHdc(imageDc);
                }

                // draw image in enhance metafile
                using (Graphics metafileGraphics = Graphics.FromImage(metafile))
                {
                    metafileGraphics.DrawImage(bmp, 0, 0);
                }
            }

            return metafile;
        }

        /// <summary>
        /// Copies the <paramref name="element"/> to clipboard.
        /// </summary>
        /// <param name="element">Element to copied.</param>
        /// <returns>true if success; false otherwise.</returns>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public static bool CopyToClipboard(UIElement element)
        {
            // Returns false instead of throwing for any failure in rendering or clipboard access;
            // the exception is logged.
            bool clipboardCopied = true;

            Bitmap wfBitmap = null;
            MemoryStream metaFileStream = null;
            try
            {
                var wpfBitmap = CreateRenderTargetBitmap(element);

                // Transform in bitmap object
                wfBitmap = CreateBitmap(wpfBitmap);

                metaFileStream = CreateBitmapMetafileStream(wfBitmap);

                // Copy to clipboard
                var dataObject = new DataObject();
                // Both a bitmap and an enhanced-metafile format are offered, so the paste target
                // can pick whichever it supports.
                dataObject.SetData(DataFormats.Bitmap, wfBitmap);
                dataObject.SetData(DataFormats.EnhancedMetafile, metaFileStream);

                // The second argument asks for the data to stay on the clipboard after the
                // application exits.
                Clipboard.SetDataObject(dataObject, true);
            }
            catch (Exception e)
            {
                clipboardCopied = false;
                AcfLog.Logger.Error(e);
            }
            finally
            {
                // The bitmap and stream are disposed here, after SetDataObject has been called
                // with them.
                if (wfBitmap != null)
                {
                    wfBitmap.Dispose();
                }
                if (metaFileStream != null)
                {
                    metaFileStream.Dispose();
                }
            }

            return clipboardCopied;
        }

        /// <summary>
        /// Gets the default proposals.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="localContext">The local context.</param>
        /// <param name="filters">The filters.</param>
        /// <returns>Default symbols.</returns>
        public static System.Collections.Generic.List<IAcfSymbolicElement>
            GetAcfIntellipromptSymbols(
                string token,
                IAcfLanguageContainer localContext,
                params System.Type[] filters)
        {
            if (localContext == null)
            {
                throw new ArgumentNullException("localContext");
            }

            // A null or empty filter list means no filtering, and all three symbol kinds are
            // returned.
            var filter = filters != null
                             ? new System.Collections.Generic.HashSet<Type>(filters)
                             : new System.Collections.Generic.HashSet<Type>();
            IAcfSymbolicElementTable table = localContext.CreateSymbolicElementTable();
            var symbols = new System.Collections.Generic.List<IAcfSymbolicElement>();

            if (filter.Count == 0 || filter.Contains(typeof(IAcfPou)))
            {
                foreach (var pou in
                        table.FindAll<IAcfPou>(null))
                {
                    // Corner and program POUs are left out of the proposals.
                    if (!(pou is IAcfCorner || pou is IAcfProgram))
                    {
                        symbols.Add(pou);
                    }
                }
            }

            if (filter.Count == 0 || filter.Contains(typeof(IAcfVariable)))
            {
                foreach (var variable in
                    table.FindAll<IAcfVariable>(null))
                {
                    // A variable equal to its own channel is skipped.
                    if (variable.Channel != null && variable.Equals(variable.Channel))
                    {
                        continue;
                    }

                    // Name clashes are resolved in favour of the variable whose parent is not a
                    // resource, so a local variable hides a resource-level one with the same name.
                    IAcfSymbolicElement existingVariable =
                        symbols.FirstOrDefault(
                            v => v.Name == variable.Name);
                    if (existingVariable != null)
                    {
                        // The existing resource variable is removed only when the new variable has
                        // a different parent; with the same parent both are kept.
                        if (existingVariable.Parent is IAcfResource &&
                            !ReferenceEquals(
                                variable.Parent,
                                existingVariable.Parent))
                        {
                            // remove the one is resource
                            symbols.Remove(existingVariable);
                        }
                        else if (variable.Parent is IAcfResource)
                        {
                            // there is already a variable inside resource
                            continue;
                        }
                    }

                    symbols.Add(variable);
                }
            }

            if (filter.Count == 0 || filter.Contains(typeof(IAcfDefinedWord)))
            {
                foreach (var value in
                    table.FindAll<IAcfDefinedWord>(null))
                {
                    symbols.Add(value);
                }
            }

            return symbols;
        }

        /// <summary>
        /// Gets the intellisense proposal.
        /// </summary>
        /// <typeparam name="T">Type of intellisense proposal.</typeparam>
        /// <param name="context">Context.</param>
        /// <returns>Intellisense proposal collection.</returns>
        public static IEnumerable<T> GetAcfSymbol<T>(IAcfElement context)
            where T : class, IAcfSymbolicElement
        {
            AcfSymbolicElementTable acfSymbolicElementTable =
                GetSymbolicElementTable(context);

            if (acfSymbolicElementTable == null)
            {
                return Enumerable.Empty<T>();
            }

            return acfSymbolicElementTable.FindAll<T>(null);
        }

        /// <summary>
        /// Gets the acf symbol.
        /// </summary>
        /// <typeparam name="T">Type of symbolic element.</typeparam>
        /// <param name="context">Sumbolic element context.</param>
        /// <param name="symbolName">Name of the symbol.</param>
        /// <returns>Symbol.</returns>
        public static T GetAcfSymbol<T>(
            this IAcfElement context,
            string symbolName)
            where T : class, IAcfSymbolicElement
        {
            AcfSymbolicElementTable acfSymbolicElementTable =
                GetSymbolicElementTable(context);

            if ((acfSymbolicElementTable == null) || (string.IsNullOrEmpty(symbolName)))
            {
                return null;
            }

            return acfSymbolicElementTable.Find<T>(symbolName);
        }

        /// <summary>
        /// Gets the acf defined word from a string value.
        /// </summary>
        /// <param name="context">Context element.</param>
        /// <param name="stringValue">Value to retrieve</param>
        /// <returns>Acf defined word found, else null.</returns>
        public static IAcfDefinedWord GetAcfDefinedWordFromValue(IAcfElement context, string stringValue)
        {
            AcfSymbolicElementTable acfSymbolicElementTable =
                GetSymbolicElementTable(context);

            // Like the other lookups, a context without an Aam viewpoint yields null.
            if (acfSymbolicElementTable == null)
            {
                return null;
            }

            var propositions = acfSymbolicElementTable.FindAll<IAcfDefinedWord>(null).ToList();
            if (!propositions.Any())
            {
                return null;
            }

            // Matching on Equivalent ignores case using ordinal comparison; a defined word with a
            // null Equivalent would throw.
            return propositions.FirstOrDefault(definedWord => definedWord.Equivalent.Equals(stringValue, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Gets the symbolic element table.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>Acf symbolic element table.</returns>
        public static AcfSymbolicElementTable GetSymbolicElementTable(this IAcfElement context)
        {
            // For a variable the table is built from its outermost enclosing variable, so nested
            // members resolve in the same scope as their root.
            var symbolicContext = context as IAcfVariable != null
                                  ? GetTopLevelParent(context as IAcfVariable)
                                  : context;

            if ((symbolicContext != null) &&
                symbolicContext.HasViewpoint(AcfViewpoint.Aam))
            {
                var element = symbolicContext.GetViewpoint(AcfViewpoint.Aam) as
                              IAcfSymbolicElement;

                if (element == null)
                {
                    return null;
                }

                // Null is returned when the table is not the concrete AcfSymbolicElementTable
                // type.
                return element.CreateSymbolicElementTable() as AcfSymbolicElementTable;
            }
            return null;
        }

        /// <summary>
        /// Recursely get the top level parent if existing.
        /// </summary>
        /// <typeparam name="T">Type of the instance.</typeparam>
        /// <param name="instance">The instance.</param>
        /// <returns>If parent found, top level parent instance is return, else <paramref name="instance"/> is returned.</returns>
        private static T GetTopLevelParent<T>(T instance) where T : class, IAcfSymbolicElement
        {
            // Climbing stops at the first parent that is not of type T.
            if (instance == null || instance.Parent == null || !(instance.Parent is T))
            {
                return instance;
            }

            return GetTopLevelParent(instance.Parent as T);
        }

        /// <summary>
        /// Returns <paramref name="d"/> rounded to <paramref name="digits"/>
        /// significant digits.
        /// </summary>
        /// <param name="d">Number to be rounded.</param>
        /// <param name="digits">Significant digits</param>
        /// <returns>
        /// <paramref name="d"/> rounded to <paramref name="digits"/>
        /// significant digits.
        /// </returns>
        public static double RoundToSignificantDigits(this double d, int digits)
        {
            // Zero is handled separately because Log10(0) is negative infinity.
            if (d.Equals(0))
            {
                return 0d;
            }

            // The scale is the power of ten just above the magnitude; for d = 1234.5 and digits 2,
            // the scale is 10000, 0.12345 rounds to 0.12, and the result is 1200.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1);
            // Math.Round uses banker's rounding, so a midpoint such as 0.125 with two digits
            // becomes 0.12.
            return scale * Math.Round(d / scale, digits);
        }

        /// <summary>
        /// Truncate of the specified <paramref name="d"/> to specified significant
        /// <paramref name="digits"/>.
        /// </summary>
        /// <param name="d">Decimal to be truncated.</param>
        /// <param name="digits">Significant digits.</param>
        /// <returns>
        /// Truncated value of the specified <paramref name="d"/> to
        /// specified significant <paramref name="digits"/>.
        /// </returns>
        public static double TruncateToSignificantDigits(this double d, int digits)
        {
            // Zero is handled separately because Log10(0) is negative infinity.
            if (d.Equals(0))
            {
                return 0d;
            }

            // For d = 1234.5 and digits 2, the scale is 100 and the result is 1200.
            double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1 - digits);
            // Truncate goes toward zero, so -1299 with two digits gives -1200.
            return scale * Math.Truncate(d / scale);
        }

        #region CodeAnalysis Generated
        /// <summary>
        /// Gets the caption of the window.
        /// </summary>
        /// <param name="window">The window.</param>
        /// <returns>
        /// The caption of the specified window, else empty <see cref="string"/>.
        /// </returns>
        public static string GetCaption(System.Windows.Forms.IWin32Window window)
        {
            string captionText = string.Empty;
            if (window != null)
            {
                // Windows Forms controls report their own Text; other windows are read through
                // Win32.
                System.Windows.Forms.Control ctrl =
                    System.Windows.Forms.Control.FromHandle(window.Handle);

                if (ctrl == null)
                {
                    var sb = new StringBuilder(2000);
                    // The caption is capped at 2000 characters, and a zero return (an empty
                    // caption or a failure) leaves the result empty.
                    if (GetWindowText(window.Handle, sb, 2000) != 0)
                    {
                        captionText = sb.ToString();
                    }
                }
                else
                {
                    captionText = ctrl.Text;
                }
            }
            return captionText;
        }
        #endregion CodeAnalysis Generated
        #region CodeAnalysis Generated

        [DllImport("user32.dll", SetLastError = true, CharSet = CharSet.Auto)]
        private static extern int GetWindowText(IntPtr hWnd, System.Text.StringBuilder lpString, int nMaxCount);

        #endregion

        /// <summary>
        /// Alias for a variable.
        /// </summary>
        public class AliasItem
        {
            /// <summary>
            /// Gets or sets the name of the variable.
            /// </summary>
            /// <value>The name of the variable.</value>
            public string VariableName { get; set; }

            /// <summary>
            /// Gets or sets the name of the alias.
            /// </summary>
            /// <value>The name of the alias.</value>
            public string AliasName { get; set; }

            /// <summary>
            /// Initializes a new instance of the <see cref="AliasItem" /> class.
            /// </summary>
            /// <param name="variableName">Name of the variable.</param>
            /// <param name="aliasName">Name of the alias.</param>
            public AliasItem(string variableName, string aliasName)
            {
                this.VariableName = variableName;
                this.AliasName = aliasName;
            }

            /// <summary>
            /// Returns a <see cref="System.String"/> that represents this instance.
            /// </summary>
            /// <returns>
            /// A <see cref="System.String"/> that represents this instance.
            /// </returns>
            public override string ToString()
            {
                return this.AliasName;
            }
        }

        /// <summary>
        /// Gets the relative name based on the ancestor.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <param name="ancestor">The ancestor.</param>
        /// <returns>
        /// <em>Relative name</em> in the context of the <paramref name="ancestor"/>.
        /// </returns>
        public static string GetRelativeName(this IAcfSymbolicElement element, IAcfSymbolicElement ancestor)
        {
            string fullName = element.FullName;
            // The trailing dot stops a sibling whose name shares a prefix, such as "A.Bx" under
            // "A.B", from matching.
            string ancestorFullName = ancestor.FullName + ".";
            if (fullName.StartsWith(ancestorFullName))
            {
                return fullName.Substring(ancestorFullName.Length);
            }

            // Thrown when ancestor is the element itself or is not on its dotted name path.
            throw new ArgumentException("Not a valid ancestor");
        }

        /// <summary>
        /// Selects the VSC provider files.
        /// </summary>
        /// <param name="vscInfoProvider">The VSC info provider.</param>
        /// <returns>An enumerable collection of file info for a vsc info provider.</returns>
        public static IEnumerable<FileInfo> SelectVscProviderFiles(IAcfVscInfoProvider vscInfoProvider)
        {
            // Recurses with SelectVscFiles to flatten the whole provider tree, taking each node's
            // own file before its children's.
            return vscInfoProvider != null ? vscInfoProvider.VscInfo.SelectMany(SelectVscFiles) : Enumerable.Empty<FileInfo>();
        }

        /// <summary>
        /// Selects the VSC files.
        /// </summary>
        /// <param name="vscInfo">The VSC info.</param>
        /// <returns>An enumerable collection of file info for a vsc info.</returns>
        public static IEnumerable<FileInfo> SelectVscFiles(IAcfVscInfo vscInfo)
        {
            if (vscInfo == null)
            {
                return Enumerable.Empty<FileInfo>();
            }

            var list = new List<FileInfo>();
            if (vscInfo.FileInfo != null)
            {
                list.Add(vscInfo.FileInfo);
            }
            // Each IAcfVscInfo is treated as a provider of nested infos, so the result is gathered
            // depth-first.
            list.AddRange(SelectVscProviderFiles(vscInfo));
            return list;
        }
    }
}
