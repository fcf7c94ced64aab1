/*
 * Extension method that asks a selection container how many objects it holds, then reads exactly
 * that many into a new array.
 */
using Microsoft.VisualStudio.Shell.Interop;

/// <summary>
/// Copied and adapted from http://stackoverflow.com/questions/2412296/how-to-get-active-user-selection-in-visual-studio-extension
/// </summary>
static class ExtISelectionContainer
{
  public static object[] GetObjects(this ISelectionContainer container)
  {
    uint objects = 1;
    uint fetched = 0;
    // The count and the fetch use the same flag value.
    container.CountObjects(objects, out fetched);
    object[] selectedObjects = new object[fetched];
    container.GetObjects(objects, fetched, selectedObjects);
    return selectedObjects;
  }
}
