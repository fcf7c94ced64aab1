/*
 * Forwards an OutputMessage to the error task service held by the CCW bridge manager, as a
 * Micro800BuildError carrying the message text and a mapped severity. If either the bridge manager
 * or the service is missing, the message is silently dropped.
 */
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.CCWShellUtilities
{
   public static class ErrorListOutputUtility
    {
       public static void Show(OutputMessage outputmessage)
       {
           var bridgeManagerServer = CCWSingleton.Instance.GetCCWBridgeManagerServer();
           if (bridgeManagerServer == null)
           {
               return;
           }
           var errorService = bridgeManagerServer.GetValue(CCWBridgeManagerConstants.ErrorTaskService) as IErrorTaskService;
           if (errorService != null)
           {
               // A new error task is added for every call; messages are not merged or deduplicated
               // here.
               var errorTask = new Micro800BuildError();
               errorTask.Type = GetMessageType(outputmessage.GetMessageType());
               errorTask.Description = outputmessage.GetMessage();
               errorService.AddErrorTask(errorTask);
           }
       }

       /// <summary>
       /// Error and Warning map directly; every other MessageType is reported as Message.
       /// </summary>
       private static CCWBuildErrorType GetMessageType(MessageType Type)
       {
           switch (Type)
           {
               case MessageType.Error:
                   return CCWBuildErrorType.Error;
               case MessageType.Warning:
                   return CCWBuildErrorType.Warning;
               default:
                   return CCWBuildErrorType.Message;
           }
       }

    }
}
