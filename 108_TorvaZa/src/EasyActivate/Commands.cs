/*
 * Defines shared routed commands that name the application's user actions. Each command is an
 * empty RoutedCommand with no handler or input gesture of its own, so what it does depends on the
 * command bindings of the element it reaches.
 */
using System.Windows.Input;

namespace TorvaZa.EasyActivate
{
    public static class Commands
    {
        public static RoutedCommand FetchActivation = new RoutedCommand();
        public static RoutedCommand StartFTAM = new RoutedCommand();
        public static RoutedCommand CloseApp = new RoutedCommand();
        public static RoutedCommand SetFetchForThisComputer = new RoutedCommand();
        public static RoutedCommand SetFetchForDongle = new RoutedCommand();
        public static RoutedCommand CancelDongleSearch = new RoutedCommand();
        public static RoutedCommand ExploreLicenseFile = new RoutedCommand();
        public static RoutedCommand UpdateVersions = new RoutedCommand();
    }
}
