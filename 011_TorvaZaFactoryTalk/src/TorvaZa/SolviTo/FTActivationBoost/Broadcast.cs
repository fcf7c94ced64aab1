/*
 * Turns license-service events (search path updates, rereads, feature borrows and returns, dongle
 * insertion or removal) into packets of string keys and values. Each packet goes to the
 * ServerTransceiver for broadcast and gets one trace line. Every public method sets the
 * "notification" key to a fixed event name, adds keys for that event, and passes the packet to the
 * private Send(Packet). Sending and tracing happen only in Send(Packet). The class keeps no state
 * beyond the tracer and transceiver it is given, so its methods may be called in any order.
 */
using System.Timers;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
   internal class Broadcast
   {
      ITrace              tracer;
      ServerTransceiver   transceiver;


      public Broadcast(
       ITrace              tracer,
       ServerTransceiver   transceiver)
      {
         this.tracer      = tracer;
         this.transceiver = transceiver;
      }

      public void Close()
      {
      }

      /// <summary>
      /// Only packets with a non-empty "notification" are broadcast and traced; any other packet is
      /// dropped without a trace. The trace names the feature only when the packet has a non-empty
      /// one. For example, BorrowStarted("pc1", "X") traces notification "borrowstarted", feature
      /// "X", while RereadStarted traces the notification alone.
      /// </summary>
      void Send(Packet packet)
      {
         string notification = packet["notification"];
         if (!string.IsNullOrEmpty(notification))
         {
            transceiver.Broadcast(packet);

            if (string.IsNullOrEmpty(packet["feature"]))
            {
               tracer.Trace("Broadcast.Send notification \"{0}\"", notification);
            }
            else
            {
               tracer.Trace("Broadcast.Send notification \"{0}\", feature \"{1}\"", notification, packet["feature"]);
            }
         }
      }

      /// <summary>
      /// Wraps the bare event names of the parameterless notifications in a packet that holds only
      /// the notification key.
      /// </summary>
      void Send(string notification)
      {  
         Packet  packet = new Packet();

         packet["notification"] = notification;

         Send(packet);
      }

      public void SearchPathUpdated()
      {
         Send("searchpathupdated");
      }

      public void RereadStarted()
      {
         Send("rereadstarted");
      }

      public void RereadCompleted()
      {
         Send("rereadcompleted");
      }

      /// <summary>
      /// Carries the client and feature so listeners can match this event to the later
      /// BorrowCompleted for the same pair.
      /// </summary>
      public void BorrowStarted(string client, string featureName)
      {
         Packet  packet = new Packet();

         packet["notification"] = "borrowstarted";
         packet[        "client"] = client;
         packet[       "feature"] = featureName;

         Send(packet);
      }

      /// <summary>
      /// Error keys are added only when error is non-null. exceptionMessage and crutchException are
      /// then each added only if non-null, and both are ignored on success even if passed. Days and
      /// hours are sent as decimal text, so 3 becomes "3".
      /// </summary>
      public void BorrowCompleted(string client, string featureName, string version, string serialNumber, string serverName, int days, int hours, string error, string exceptionMessage, CrutchException crutchException)
      {
         Packet  packet = new Packet();

         packet["notification"] = "borrowcompleted";
         packet[        "client"] = client;
         packet[       "feature"] = featureName;
         packet[       "version"] = version;
         packet[  "serialnumber"] = serialNumber;
         packet[    "servername"] = serverName;
         packet[          "days"] = days.ToString();
         packet[         "hours"] = hours.ToString();

         if (error != null)
         {
            packet["error"] = error;
            if (exceptionMessage != null)
            {
               packet["exceptionmsg"] = exceptionMessage;
            }
            // The status, context and error-info values of the CrutchException are each sent as
            // text under their own key.
            if (crutchException != null)
            {
               packet[       "status"] = crutchException.Status.ToString();
               packet[      "context"] = crutchException.StatusContext.ToString();
               packet["errorinfomajor"] = crutchException.ErrorInfoMajorError.ToString();
               packet["errorinfominor"] = crutchException.ErrorInfoMinorError.ToString();
               packet["errorinfosystem"] = crutchException.ErrorInfoSystemError.ToString();
               packet["errorinfostring"] = crutchException.ErrorInfoString;
            }
         }

         Send(packet);
      }

      public void BorrowListCompleted()
      {
         Send("borrowlistcompleted");
      }

      public void ReturnStarted(string client, string featureName)
      {
         Packet  packet = new Packet();

         packet["notification"] = "returnstarted";
         packet[        "client"] = client;
         packet[       "feature"] = featureName;

         Send(packet);
      }

      /// <summary>
      /// Uses the same error layout as BorrowCompleted, but without the version, serial number,
      /// server and duration keys.
      /// </summary>
      public void ReturnCompleted(string client, string featureName, string error, string exceptionMessage, CrutchException crutchException)
      {
         Packet  packet = new Packet();

         packet["notification"] = "returncompleted";
         packet[        "client"] = client;
         packet[       "feature"] = featureName;

         if (error != null)
         {
            packet["error"] = error;
            if (exceptionMessage != null)
            {
               packet["exceptionmsg"] = exceptionMessage;
            }
            if (crutchException != null)
            {
               packet[       "status"] = crutchException.Status.ToString();
               packet[      "context"] = crutchException.StatusContext.ToString();
               packet["errorinfomajor"] = crutchException.ErrorInfoMajorError.ToString();
               packet["errorinfominor"] = crutchException.ErrorInfoMinorError.ToString();
               packet["errorinfosystem"] = crutchException.ErrorInfoSystemError.ToString();
               packet["errorinfostring"] = crutchException.ErrorInfoString;
            }
         }

         Send(packet);
      }

      public void ReturnListCompleted()
      {
         Send("returnlistcompleted");
      }

      public void DongleChange
      (
         bool                      isInsertion,
         DongleWatcher.DongleTech  dongleTech
      )
      {
         string dongleTechString = null;

         Packet  packet = new Packet();

         packet["notification"] = "donglechange";
         packet[    "action"] = isInsertion ? "insert" : "remove";

         // A dongle technology other than FlexNet or CodeMeter leaves "tech" set to null, and the
         // packet is still sent.
         switch (dongleTech)
         {
            case DongleWatcher.DongleTech.FlexNet:    dongleTechString = "flexnet";    break;
            case DongleWatcher.DongleTech.CodeMeter:  dongleTechString = "codemeter";  break;
         }

         packet[    "tech"] = dongleTechString;

         Send(packet);
      }
   }
}
