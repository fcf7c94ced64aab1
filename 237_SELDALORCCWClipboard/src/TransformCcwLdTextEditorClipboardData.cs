/*
 * Returns the clipboard text unchanged when both it and the theme have non-whitespace content, and
 * an empty string otherwise.
 */
namespace SELDALOR.CCWClipboard
{
    public class TransformCcwLdTextEditorClipboardData: ITransformCcwLdTextEditorClipboardData
    {
        public string TransformData(string clipboardData, string theme)
        {
            if (string.IsNullOrWhiteSpace(clipboardData)) return string.Empty;
            if (string.IsNullOrWhiteSpace(theme)) return string.Empty;
            return clipboardData;
        }
    }
}
