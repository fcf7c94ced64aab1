/*
 * Maps one defined word to and from a "DefineWord" XML element, storing its name, equivalent text,
 * comment and access level as attributes named after the properties. Export fills the attributes
 * from the word and its data row, and Import copies them back.
 */
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml
{
    public class XDefineWord : XmlBase
    {
        public override string ElementName { get { return "DefineWord"; } }

        #region Properties

        public string Name
        {
            get { return ReadAttribute(() => Name); }
            set { WriteAttribute(() => Name, value); }
        }

        public string Define
        {
            get { return ReadAttribute(() => Define); }
            set { WriteAttribute(() => Define, value); }
        }

        public string Comment
        {
            get { return ReadAttribute(() => Comment); }
            set { WriteAttribute(() => Comment, value); }
        }

        public Isa5Access Access
        {
            get { return ReadAttribute(() => Access); }
            set { WriteAttribute(() => Access, value); }
        }

        #endregion

        public void Export(Isa5DefinedWord definedWord, ExportOptions options)
        {
            Name = definedWord.Name;
            Define = definedWord.Equivalent;
            Comment = definedWord.Comment;

            DefinesRow definesRow = definedWord.GetRow();
            // When the row's access field is null, 1 is written instead; for example, an unset row
            // exports Access as (Isa5Access)1.
            Access = (Isa5Access) (!definesRow.IsRefTypeAccessNull() ? definesRow.RefTypeAccess : 1);
        }

        public virtual void Import(Isa5DefinedWord definedWord, ImportOptions options)
        {
            definedWord.Name = Name;
            definedWord.Equivalent = Define;
            definedWord.Comment = Comment;

            DefinesRow definesRow = definedWord.GetRow();
            // The enum is stored back as its integer value, replacing whatever the row held.
            definesRow.RefTypeAccess = (int) Access;
        }
    }
}
