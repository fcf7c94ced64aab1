namespace TorvaZa.Client.Services.Query.Common
{
   /// <summary>
   /// All DIB constants are here
   /// </summary>
   public static class DIBConstants
   {
      /// <summary>
      /// Common constants for all DIB types.
      /// </summary>
      public static class Common
      {
         /// <summary>
         /// These values are data keys matched by exact text, so renaming one breaks lookups by
         /// that key; note DataType contains a space.
         /// </summary>
         public const string ID      = "Id";
         public const string RefTargetId     = "RefTargetId";
         public const string DataType = "Data Type";
         public const string Name    = "Name";
         public const string Description = "Description";
         public const string Location = "Location";
         public const string ResourceType = "ResourceType";
         public const string Owner   = "Owner";
         public const string RefTargetDBId   = "RefTargetDBId";
         public const string DBId    = "DBId";
         public const string AbsoluteName = "AbsoluteName";
         public const string DimensionsCount     = "DimensionsCount";
         public const string Hidden    = "Hidden";
      }

      /// <summary>
      /// Gui constants.
      /// </summary>
      public static class GUI
      {
         /// <summary>
         /// All GUI keys share the "GUI." prefix, which keeps them apart from the plain data keys
         /// in Common.
         /// </summary>
         public const string TreeView_ParentID = "GUI.TreeView.ParentID";
         public const string TreeView_ID = "GUI.TreeView.ID";
         public const string AutomationID = "GUI.AutomationID";
         public const string AutomationName = "GUI.AutomationName";
         public const string SmallImageHeight = "GUI.SmallImageHeight";
         public const string SmallImageWidth = "GUI.SmallImageWidth";
         public const string SmallImagePath = "GUI.SmallImagePath";
         public const string SmallImageByteArraySource = "GUI.SmallImageByteArraySource";
         public const string ToolTip = "GUI.ToolTip";
         public const string SupportsDrillIn = "GUI.SupportsDrillIn";
         public const string SupportsSelection = "GUI.SupportsSelection";
         /// <summary>
         /// Value should be one of the elements in <see cref="System.Windows.FontWeights"/> class.
         /// </summary>
         public const string TextFontWeight = "GUI.TextFontWeight";
         /// <summary>
         /// Indicates if the node should be expanded in the tree view.
         /// </summary>
         public const string IsExpanded = "GUI.IsExpanded";
         /// <summary>
         /// Indicates if the node should be initially highlighted in tree view or item view.
         /// </summary>
         public const string IsInitiallyHighlighted = "GUI.IsInitiallyHighlighted";
         /// <summary>
         /// Indicates that Data Items' children should be show in the breadcrumb trail when navigating down the tree - respectively,
         /// child items of the selected node should be show in the breadcrumb.
         /// </summary>
         public const string ShowChildrenInBreadCrumbTrail = "GUI.ShowChildrenInBreadCrumbTrail";

      }
   }
}
