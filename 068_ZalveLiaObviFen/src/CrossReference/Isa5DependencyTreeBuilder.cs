/*
 * Fills a variable's dependency tree by running an external cross-reference tool and reading the
 * XML file it writes. GenerateFile builds an element path from the variable's configuration,
 * resource, program or global prefix, and reference name. It runs the tool on the project
 * directory and returns the expected file path. If that file exists, ReadFile loads the backward
 * and forward trees, and ReadTreeItem maps each treeItem recursively, resolving names against the
 * project's symbols and attaching locations.
 */
using System;
using System.Linq;
using System.Diagnostics;
using System.IO;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using System.Xml.Linq;
using ZalveLia.Workbench.Aam.Dependencies;
using ZalveLia.Acf;
using ZalveLia.Workbench.Aam.CrossReference;
using ZalveLia.ObviFen.Utilities;

namespace ZalveLia.ObviFen.CrossReference
{
  public class Isa5DependencyTreeBuilder : IWbDependencyTreeBuilder
  {
    /// <summary>
    /// XML names shared with the tool's output; the ones read here are backward, forward, treeItem,
    /// name, type, locations and location.
    /// </summary>
    public static readonly string DEPENDENCY_TREE = "dependencyTree";

    public static readonly string FILE_VERSION = "fileVersion";

    public static readonly string ROOT_ELEMENT = "rootElement";

    public static readonly string GRAPH_TIMER = "graphTimer";

    public static readonly string TREE_TIMER = "treeTimer";

    public static readonly string NB_ELEMENTS = "nbElements";

    public static readonly string PRJ_NAME = "prjName";

    public static readonly string FILTER_SAVED = "filterSaved";

    public static readonly string CREATION_DATETIME = "creationDateTime";

    public static readonly string NAME = "name";

    public static readonly string ALIAS = "alias";

    public static readonly string DATA_TYPE = "dataType";

    public static readonly string GROUP_NAME = "groupName";

    public static readonly string INITIAL_VALUE = "initialValue";

    public static readonly string TYPE = "type";

    public static readonly string COMMENT = "comment";

    public static readonly string ELEMENT_FILTER = "elementFilter";

    public static readonly string BACKWARD = "backward";

    public static readonly string FORWARD = "forward";

    public static readonly string LOCATIONS = "locations";

    public static readonly string LOCATION = "location";

    public static readonly string TREE_ITEM = "treeItem";

    /// <summary>
    /// Used instead of a program name for variables outside a program; TranslateFullName removes it
    /// again from names read back.
    /// </summary>
    private const string DTT_GLOBAL_PREFIX = "_GLOBAL";

    public void FillDependencyTree(IWbDependencyTree dependencyTree)
    {
      // Always requests the black-box file. An empty path, from a skipped or timed-out run, makes
      // File.Exists false and leaves the tree unfilled.
      string fileName = GenerateFile(dependencyTree.Variable, false);
      if (File.Exists(fileName))
      {
        ReadFile(dependencyTree, fileName);
      }
    }

    private string GenerateFile(IAcfVariable variable, bool isWhiteBox)
    {
      Isa5Library project = variable.GetThreadElements<Isa5Library>().FirstOrDefault();
      Isa5Configuration configuration = variable.GetThreadElements<Isa5Configuration>().FirstOrDefault();
      Isa5Resource resource = variable.GetThreadElements<Isa5Resource>().FirstOrDefault();
      Isa5Program program = variable.GetThreadElements<Isa5Program>().FirstOrDefault();

      // Without a project, configuration and resource, the tool is not run and an empty string is
      // returned. For example, Conf, Res, program Main and variable Speed give
      // Conf.Res.Main.Speed, and outside a program the path is Conf.Res._GLOBAL.Speed.
      if ((project != null) && (configuration != null) && (resource != null))
      {
        string prjDir = Path.GetDirectoryName(project.Document.Moniker);

        string eltName = configuration.Name + "." + resource.Name + ".";
        if (program != null)
        {
          eltName += program.Name;
        }
        else
        {
          eltName += DTT_GLOBAL_PREFIX;
        }
        eltName += "." + GetReferenceName(variable);

        ProcessStartInfo psi = new ProcessStartInfo();
        psi.FileName = Path.Combine(ZalveLia.ObviFen.Legacy.Home.BinPath, Isa5CrossReferenceBuilder.ApplicationName);
        psi.Arguments = string.Format("\"{0}\" -hide -dependency {1}", prjDir, eltName);
        psi.WorkingDirectory = ZalveLia.ObviFen.Legacy.Home.BinPath;
        psi.UseShellExecute = false;
        psi.CreateNoWindow = true;
        if (isWhiteBox)
        {
          psi.Arguments += " -WhiteBox";
        }
        using (Process child = new Process())
        {
          child.StartInfo = psi;
          child.Start();
          // Waits at most 20000 ms. A tool still running is killed and an empty string is
          // returned. If the tool exits in time, the path is returned whatever its exit code.
          bool hasExited = child.WaitForExit(20000);
          if (hasExited)
          {
            // For example, the DTT subfolder of the project directory gets
            // Conf.Res.Main.Speed._BB.xml for a black-box run, or ._WB.xml for a white-box run.
            string returnPath = prjDir + "\\DTT\\" + eltName;
            if (isWhiteBox)
            {
              returnPath += "._WB.xml";
            }
            else
            {
              returnPath += "._BB.xml";
            }
            return returnPath;
          }
          else
          {
            child.Kill();
          }
        }
      }

      return string.Empty;
    }

    private static void ReadFile(IWbDependencyTree tree, string fileName)
    {
      // Both sections must contain a treeItem, or ArgumentException is thrown. Each section's top
      // treeItem fills the matching root item, and the scope comes from the variable's resource.
      XDocument document = XDocument.Load(fileName);
      XElement backward = document.Root.Element(BACKWARD);
      if (backward == null || backward.Element(TREE_ITEM) == null)
      {
        throw new ArgumentException("Expenting backward element");
      }
      ReadTreeItem(tree, backward.Element(TREE_ITEM), tree.BackwardDependency);

      XElement forward = document.Root.Element(FORWARD);
      if (forward == null || forward.Element(TREE_ITEM) == null)
      {
        throw new ArgumentException("Expenting forward element");
      }
      ReadTreeItem(tree, forward.Element(TREE_ITEM), tree.ForwardDependency);

      IAcfResource resource = tree.Variable.GetThreadElements<IAcfResource>().FirstOrDefault();
      if (resource != null)
      {
        tree.ScopeName = resource.FullName;
      }

    }

    private static void ReadTreeItem(IWbDependencyTree tree, XElement xElement, IWbDependencyItem item)
    {
      Isa5Library project = tree.Variable.GetThreadElements<Isa5Library>().FirstOrDefault();

      item.FullName = TranslateFullName(project, ReadAttribute(xElement, NAME, ""));
      // The type falls back to 0 when the attribute is missing or is not an integer.
      item.Type = (WbDependencyItemType)ReadIntAttribute(xElement, TYPE, 0);

      // A new symbol table is built for each item. When the name is not found, the else branch
      // uses the full name as Name with an empty scope.
      IAcfSymbolicElementTable symTable = project.CreateSymbolicElementTable();
      IAcfSymbolicElement symbolicElement = symTable.Find<IAcfSymbolicElement>(item.FullName);

      if (symbolicElement != null)
      {
        IAcfResource eltResource = symbolicElement.GetThreadElements<IAcfResource>().FirstOrDefault();
        if (eltResource != null)
        {
          item.ScopeName = eltResource.FullName;
        }

        // The item is resolved again within its POU, or within its resource when it has no POU.
        // The name after the POU's project-relative prefix is parsed as a variable access, and a
        // variable found this way replaces the element.
        IAcfServiceProviderElement localPou = symbolicElement.GetThreadElements<IAcfPou>().FirstOrDefault();
        string eltName = symbolicElement.Name;

        if (localPou == null)
        {
          localPou = eltResource;
        }

        if (localPou != null)
        {
          IAcfSymbolicElementTable pouTable = symbolicElement.CreateSymbolicElementTable();
          // For example, project Prj and POU Prj.Conf.Res.Main give the prefix Conf.Res.Main. Item
          // Conf.Res.Main.Speed.X then leaves Speed.X, with the +1 skipping the dot.
          string pouPrefix = ((IAcfSymbolicElement)localPou).FullName.Replace(project.FullName + ".", "");
          if (pouPrefix.Length < item.FullName.Length)
          {
            eltName = item.FullName.Substring(pouPrefix.Length + 1);
          }
          IAcfExpressionParser parser = (IAcfExpressionParser)localPou.GetService(typeof(IAcfExpressionParser));
          IAcfVariableAccess varAccess = (IAcfVariableAccess)parser.ParseExpression(pouTable, eltName);
          if ((varAccess != null) && (varAccess.Variable != null))
          {
            symbolicElement = varAccess.Variable;
          }
        }

        item.SymbolicElement = symbolicElement;
        item.Name = eltName;
      }
      else
      {
        item.Name = item.FullName;
        item.ScopeName = "";
      }

      // Child treeItem elements are created, added to Dependencies and then filled recursively,
      // following the XML nesting depth first.
      foreach (XElement node in xElement.Elements(TREE_ITEM))
      {
        IWbDependencyItem child = tree.CreateDependencyItem();
        item.Dependencies.Add(child);
        ReadTreeItem(tree, node, child);
      }

      XElement xLocations = xElement.Element(LOCATIONS);
      if (xLocations != null)
      {
        foreach (XElement xLocation in xLocations.Elements(LOCATION))
        {
          ReadLocation(project, item, xLocation);
        }
      }
    }

    private static void ReadLocation(Isa5Library project, IWbDependencyItem item, XElement xLocation)
    {
      string refText = ReadAttribute(xLocation, NAME, "");

      // Locations of an item without a resolved element are tied to its parent's element.
      IAcfSymbolicElement symbolicElement = item.SymbolicElement;
      if (symbolicElement == null)
      {
        symbolicElement = item.Parent.SymbolicElement;
      }

      Isa5CrossReferenceInfo info = new Isa5CrossReferenceInfo(project, symbolicElement);
      info.ReferenceText = refText;
      item.Locations.Add(info);
    }

    private static string ReadAttribute(XElement element, string name, string defaultValue)
    {
      XAttribute attribute = element.Attribute(name);
      if (attribute == null)
      {
        return defaultValue;
      }
      return attribute.Value;
    }

    /// <summary>
    /// Missing or non-integer text gives the default, so type="abc" yields 0.
    /// </summary>
    private static int ReadIntAttribute(XElement element, string name, int defaultValue)
    {
      XAttribute attribute = element.Attribute(name);
      if (attribute == null)
      {
        return defaultValue;
      }
      int value;
      if (int.TryParse(attribute.Value, out value))
      {
        return value;
      }
      return defaultValue;
    }

    private static DateTime ReadDateTimeAttribute(XElement element, string name, DateTime defaultValue)
    {
      XAttribute attribute = element.Attribute(name);
      if (attribute == null)
      {
        return defaultValue;
      }
      // Unlike the other readers, text that does not match the pattern throws FormatException. A
      // null provider means the current culture is used.
      return DateTime.ParseExact(attribute.Value, "yyyy/M/d H:m:s", null);
    }

    private static string TranslateFullName(IIsa5Library project, string name)
    {
      string newName = name;
      // Removes every "._GLOBAL" occurrence, so Conf.Res._GLOBAL.Speed becomes Conf.Res.Speed.
      newName = newName.Replace("." + DTT_GLOBAL_PREFIX, "");
      return newName;
    }

    /// <summary>
    /// Recurses while the parent is a variable of complex structure or array type. A structure
    /// member is joined with a dot, so Motor.Speed, while an array element's name is appended with
    /// no separator. Any other parent ends the recursion with the plain name.
    /// </summary>
    public string GetReferenceName(IAcfVariable variable)
    {
      IAcfVariable parentElt = variable.Parent as IAcfVariable;
      if (parentElt != null)
      {
        IAcfStructureType parentStruct = parentElt.DataType as IAcfStructureType;
        IAcfArrayType parentArray = parentElt.DataType as IAcfArrayType;
        if ((parentStruct != null) && parentStruct.IsComplexType)
        {
          return GetReferenceName(parentElt) + "." + variable.Name;
        }
        if ((parentArray != null) && parentArray.IsComplexType)
        {
          return GetReferenceName(parentElt) + variable.Name;
        }
      }
      return variable.Name;
    }
  }
}
