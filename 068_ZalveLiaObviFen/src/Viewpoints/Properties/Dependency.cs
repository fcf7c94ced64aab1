/*
 * Exposes a library reference to a property grid. Init stores the wrapped Isa5LibraryReference,
 * Name and FullPath read and write through it, and GetClassName builds the grid caption from Name.
 * FullPath is edited through the nested editor, which opens a file dialog seeded from the current
 * path and hands the chosen file back to the FullPath setter.
 */
namespace ZalveLia.ObviFen.Viewpoints.Properties
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.ComponentModel;
    using ZalveLia.ObviFen.Control;
    using ZalveLia.ObviFen.Globalization;
    using System;
    using System.ComponentModel;
    using System.Drawing.Design;
    using System.IO;
    using System.Windows.Forms;
    using CategoryAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.CategoryAttribute;
    using DescriptionAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DescriptionAttribute;
    using DisplayNameAttribute = ZalveLia.ObviFen.Globalization.SRIsa5.DisplayNameAttribute;

    public class Dependency : ITypeProxy
    {
        private Isa5LibraryReference _element;

        public void Init(object component)
        {
            // A component of another type leaves _element as it was, which is null until a
            // matching component has been passed in; Name and FullPath both read _element.
            Isa5LibraryReference reference = component as Isa5LibraryReference;
            if (reference != null)
            {
                this._element = (Isa5LibraryReference) component;
            }
        }

        public string GetClassName()
        {
            return string.Format(Viewpoints.ClassNameConfig, this.Name);
        }

        [DisplayName("Name"), Category("CategoryInfo"), Description("NameElement")]
        public virtual string Name
        {
            get
            {
                // A resolved library supplies its own name; otherwise the last segment of FullPath
                // is used, so a FullPath of C:\libs\Motors gives Motors.
                if (this._element.Library != null)
                {
                    return this._element.Library.Name;
                }
                try
                {
                    return new DirectoryInfo(this._element.FullPath).Name;
                }
                catch (ArgumentException)
                {
                }
                catch (NotSupportedException)
                {
                }
                catch (PathTooLongException)
                {
                }
                // Reached when the path holds invalid characters, is in an unsupported format or
                // is too long; the property then shows a fixed caption instead of throwing into
                // the grid.
                return "Library";
            }
        }

        [Category("CategoryInfo"), Description("PathElement"), Editor(typeof(FilteredFileNameEditor), typeof(UITypeEditor)), DisplayName("Path")]
        public virtual string FullPath
        {
            get
            {
                return Path.Combine(this._element.FullPath, this._element.FileName);
            }
            // Only the directory of the chosen file is stored and FileName is not changed, so the
            // getter then combines the new directory with the existing file name.
            set
            {
                this._element.FullPath = Path.GetDirectoryName(value);
            }
        }

        internal class FilteredFileNameEditor : UITypeEditor
        {
            /// <summary>
            /// Held per editor instance, so the same dialog object is reused across edits.
            /// </summary>
            private OpenFileDialog ofd = new OpenFileDialog();

            public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
            {
                return UITypeEditorEditStyle.Modal;
            }

            public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
            {
                string path = value.ToString();
                // A relative value is resolved against the folder of the parent's physical file;
                // for example, parent file D:\proj\app.cfg and value lib\a.lib give
                // D:\proj\lib\a.lib.
                if (!Path.IsPathRooted(path))
                {
                    Isa5LibraryReference instance = context.Instance as Isa5LibraryReference;
                    if ((instance != null) && (instance.Parent is IAcfFileSystemBound))
                    {
                        string directoryName = Path.GetDirectoryName(((IAcfFileSystemBound) instance.Parent).GetFileSystemPath(AcfFileSystemBindingKind.Physical).FullName);
                        path = Path.GetFullPath(Path.Combine(directoryName, path));
                    }
                }
                this.ofd.InitialDirectory = Path.GetDirectoryName(path);
                this.ofd.FileName = path;
                this.ofd.Title = ImportExport.ImportTemplateTitle;
                this.ofd.Filter = ImportExport.ImportTemplateFilter;
                if (this.ofd.ShowDialog() == DialogResult.OK)
                {
                    return this.ofd.FileName;
                }
                // On cancel the base editor hands back the incoming value, so the property keeps
                // its old path.
                return base.EditValue(context, provider, value);
            }
        }
    }
}
