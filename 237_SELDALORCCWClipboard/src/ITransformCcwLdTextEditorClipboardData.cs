/*
 * Contract for passing clipboard text through a theme-dependent step.
 */
namespace SELDALOR.CCWClipboard
{
    public interface ITransformCcwLdTextEditorClipboardData
    {
        string TransformData(string clipboardData, string theme);
    }
}
