/*
 * Choice for rehost connection settings; Unknown, being first, is the default value.
 */
namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
    public enum ConnectionType
    {
        Unknown,
        InternetOnThisComputer,
        InternetOnAnotherComputer,
        NoInternet
    }
}
