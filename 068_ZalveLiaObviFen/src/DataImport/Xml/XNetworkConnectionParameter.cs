/*
 * Maps one network connection parameter to a Parameter XML element with attributes for name,
 * format, default, access, comment and the two net flags. Export copies values from the parameter
 * and its ConnectParaRow into attributes, and Import writes the attributes back onto the same
 * objects. Format and Access are held as enums in the XML and as ints in the row, so the enum
 * values must match the row's codes.
 */
using System;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport.Xml
  {
  public class XNetworkConnectionParameter : XmlBase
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
      set { WriteAttribute(() => LocalNet, value); }
      }

    public bool DistributedNet
      {
      get { return ReadAttribute<bool>(() => DistributedNet); }
      set { WriteAttribute(() => DistributedNet, value); }
      }

    public void Export(Isa5ConnectionParameter parameter, ExportOptions options)
      {
      ConnectParaRow row = parameter.GetRow();
      Name = parameter.Name;
      Format = (Isa5Format)row.RefFormat;
      // Default can be null in the row, so the row's null test and String.Empty are passed to
      // GetValue together with the getter.
      Default = GetValue(() => row.Default, row.IsDefaultNull(), String.Empty);
      Access = (Isa5Access)row.RefAccess;
      // The comment text is stored in the SingleTextLine attribute.
      SingleTextLine = parameter.Comment;
      LocalNet = parameter.LocalNet;
      DistributedNet = parameter.DistributedNet;
      }

    public void Import(Isa5ConnectionParameter parameter, ImportOptions options)
      {
      // Name is also written from the XML; the caller matches on that name, so an existing
      // parameter keeps it unchanged.
      ConnectParaRow row = parameter.GetRow();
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
