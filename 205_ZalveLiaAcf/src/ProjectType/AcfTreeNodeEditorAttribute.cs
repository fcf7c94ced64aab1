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
  public class AcfTreeNodeEditorAttribute : RegistrationAttribute
  {
    /// <summary>
    /// Editors are registered under the same root key as node types, one subkey per node and editor
    /// pair.
    /// </summary>
    public static readonly string RegKeyName = AcfTreeNodeTypeAttribute.RegKeyName;

    #region Fields

    private string _editorGuid;
    private string _nodeGuid;
    private int _priority;
    public static readonly string PriorityString = "Priority";

    #endregion

    #region Constructors

    /// <summary>
    /// Both strings must parse as GUIDs; a bad value only throws when a key name is built during
    /// registration.
    /// </summary>
    public AcfTreeNodeEditorAttribute(string editorGuid, string nodeGuid, int priority)
    {
      _editorGuid = editorGuid;
      _nodeGuid = nodeGuid;
      _priority = priority;
    }

    #endregion

    #region properties

    public string EditorGuid
    {
      get { return _editorGuid; }
    }

    public string NodeGuid
    {
      get { return _nodeGuid; }
    }

    public int Priority
    {
      get { return _priority; }
    }

    private Guid GuidEditor
    {
      get { return new Guid(_editorGuid); }
    }

    private Guid GuidNode
    {
      get { return new Guid(_nodeGuid); }
    }

    /// <summary>
    /// Example: AcfNodeTypes\{node guid}\{editor guid}, with both GUIDs in braces.
    /// </summary>
    public string RegKeyNameFormat
    {
      get { return string.Format("{0}\\{1}\\{2}", RegKeyName, GuidNode.ToString("B"), GuidEditor.ToString("B")); }
    }

    #endregion

    #region RegistrationAttribute Members

    public override void Register(RegistrationContext context)
    {
      //Log a simple piece of information that can help debugging.
      context.Log.WriteLine(string.Format("Register Editor {0} {1}", GuidEditor.ToString("B"), GuidNode.ToString("B")));

      using (Key subkey = context.CreateKey(RegKeyNameFormat))
      {
        // Sets a Priority value under each node and editor key.
        subkey.SetValue(PriorityString, Priority);
      }
    }

    /// <summary>
    /// Removes the whole node and editor key, including the Priority value.
    /// </summary>
    public override void Unregister(RegistrationContext context)
    {
      //Empty the key that has been created inside the Register method.
      context.RemoveKey(RegKeyNameFormat);
    }

    #endregion
  }
}
