using System;
using Microsoft.VisualStudio.Shell;


namespace ZalveLia.Acf.ProjectType
{
  /// <summary>
  /// Defines an attribute that can be associated to a package class and which will be used
  /// during the (un)registration process. This is the place where to define the
  /// data that will be written under the root VS key
  /// </summary>
  [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
  public class AcfTreeNodeTypeAttribute : RegistrationAttribute
  {
    public static readonly string RegKeyName = "AcfNodeTypes"; 

    #region Fields

    ///this el can be use to render a specific project type into the root tree.
    public Type AcfCamProjectType;

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the AcfTreeNodeAttribute class.
    /// </summary>
    public AcfTreeNodeTypeAttribute(Type acfNodeType)
    {
      // The node GUID comes from the node type's Guid attribute, so each node type needs a fixed
      // GUID to give a stable key.
      AcfNodeType = acfNodeType;
      NodeTypeGuid = AcfNodeType.GUID;
    }

    #endregion

    #region Properties

    public Type AcfNodeType
    {
      get;
      private set;
    }

    public Guid NodeTypeGuid
    {
      get;
      private set;
    }
        

    private string RegKeyNameFormat
    {
      get { return string.Format("{0}\\{1}", RegKeyName, NodeTypeGuid.ToString("B")); }
    }
    #endregion

    #region RegistrationAttribute Members

    public override void Register(RegistrationContext context)
    {
      //Log a simple piece of information that can help debugging.
      context.Log.WriteLine(string.Format("Register {0} {1}", RegKeyName, AcfNodeType.FullName));

      // One value per registering package: the name is the package GUID and the data is the full
      // name of the project type the node applies to.
      using (Key key = context.CreateKey(RegKeyNameFormat))
      {
        // Without AcfCamProjectType the node applies to IAcfCamProject.
        Type validValue = typeof (Core.Authoring.IAcfCamProject);
        if (AcfCamProjectType != null)
          validValue = AcfCamProjectType;

        key.SetValue(context.ComponentType.GUID.ToString("B"), validValue.FullName);
      } 
    }

    public override void Unregister(RegistrationContext context)
    {
      //Empty the key that has been created inside the Register method.
      context.RemoveKey(RegKeyNameFormat);
    }

    #endregion
  }
}
