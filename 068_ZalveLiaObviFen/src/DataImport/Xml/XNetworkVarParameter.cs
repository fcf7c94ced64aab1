/*
 * Maps one variable network parameter to a Parameter XML element with the same attributes as a
 * connection parameter. Export reads Name, Default and RefAccess from the VarNetParaRow through
 * GetValue with the row's null tests, and it reads Format directly. Import writes every attribute
 * back onto the parameter and its row, casting Format and Access to int.
 */
using ZalveLia.ObviFen.Control;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml
  {
  public class XNetworkVarParameter : XmlBase
    {
    #region Implement Abstract Members
    public override string ElementName
      {
      get { return "Parameter"; }
      }

    #endregion Implement Abstract Members


    public string Name
      {
      get { return ReadAttribute<string>(() => Name); }
      set { WriteAttribute(() => Name, value); }
      }

    public Isa5Format Format
      {
      get { return ReadAttribute<Isa5Format>(() => Format); }
      set { WriteAttribute(() => Format, value); }
      }

    public string Default
      {
      get { return ReadAttribute<string>(() => Default); }
      set { WriteAttribute(() => Default, value); }
      }

    public Isa5Access Access
      {
      get { return ReadAttribute<Isa5Access>(() => Access); }
      set { WriteAttribute(() => Access, value); }
      }

    public string SingleTextLine
      {
      get { return ReadAttribute<string>(() => SingleTextLine); }
      set { WriteAttribute(() => SingleTextLine, value); }
      }

    public bool LocalNet
      {
      get { return ReadAttribute<bool>(() => LocalNet); }
      set { 
        WriteAttribute(() => LocalNet, value); 
        }
      }

    public bool DistributedNet
      {
      get { return ReadAttribute<bool>(() => DistributedNet); }
      set { 
        WriteAttribute(() => DistributedNet, value);
        }
      }

    public void Export(Isa5VarNetPara parameter, ExportOptions options)
      {
      VarNetParaRow row = parameter.GetRow();
      Name = GetValue(() => row.Name, row.IsNameNull());
      Format = (Isa5Format)row.RefFormat;
      Default = GetValue(() => row.Default, row.IsDefaultNull());
      // RefAccess can be null in the row, so it goes through GetValue before the cast to
      // Isa5Access.
      Access = (Isa5Access)GetValue(() => row.RefAccess, row.IsRefAccessNull());
      SingleTextLine = parameter.Comment;
      LocalNet = parameter.LocalNet;
      DistributedNet = parameter.DistributedNet;
      }

    public void Import(Isa5VarNetPara parameter, ImportOptions options)
      {
      // Setting Name here also names the freshly created parameters that XNetworkVarParameters
      // passes in without a name.
      VarNetParaRow row = parameter.GetRow();
      parameter.Name = Name;
      parameter.GetRow().RefFormat = (int)Format;
      row.Default = Default;
      row.RefAccess = (int)Access;
      parameter.Comment = SingleTextLine;
      parameter.LocalNet = LocalNet;
      parameter.DistributedNet = DistributedNet;
      }

    }
  }
