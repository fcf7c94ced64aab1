/*
 * Picks one of two block library layouts: expanders or tabs.
 */
namespace ZalveLia.Workbench.Controls.BlockLibrary {
    public enum BlockLibraryDisplayMode {
        Expanders,
        Tabs
    }
}
