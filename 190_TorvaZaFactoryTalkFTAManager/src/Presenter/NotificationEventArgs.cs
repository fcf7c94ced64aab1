/*
 * Event handler signature taking a sender and NotificationEventArgs; visible only within this
 * assembly.
 */
using TorvaZa.FactoryTalk.FTAManager.View;

namespace TorvaZa.FactoryTalk.FTAManager.Presenter
{
    internal delegate void NotificationHandler(object sender, NotificationEventArgs e);
}
