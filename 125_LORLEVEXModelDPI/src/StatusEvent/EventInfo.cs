/*
 * Holds one recorded status event: a code, its text, a severity, a timestamp and a list of
 * (ushort, uint) data pairs, all set once in the constructor. Equality and hashing use the code,
 * timestamp, severity and data sequence, and ignore the text.
 */
namespace LORLEVEX.Model.DPI.StatusEvent
{
   using System;
   using System.Collections.Generic;
   using Utilities;
   using Time;

   public class EventInfo : IEquatable<EventInfo>
   {
      public ushort Code { get; private set; }
      public string Text { get; private set; }
      public EventSeverity Severity { get; private set; }
      public TimerData TimeStamp { get; private set; }
      public IReadOnlyList<Tuple<ushort, uint>> Data { get; private set; }

      /// <summary>
      /// Text, timeStamp and data are checked through Guard before use. Data is copied into a new
      /// list, so later changes to the caller's sequence do not reach this event.
      /// </summary>
      public EventInfo(ushort code, string text, EventSeverity severity, TimerData timeStamp, IEnumerable<Tuple<ushort, uint>> data)
      {
         Guard.ArgumentNotNull(text, nameof(text));
         Guard.ArgumentNotNull(timeStamp, nameof(timeStamp));
         Guard.ArgumentNotNull(data, nameof(data));

         Code = code;
         Text = text;
         Severity = severity;
         TimeStamp = timeStamp;
         Data = new List<Tuple<ushort, uint>>(data);
      }

      public static bool operator ==(EventInfo first, EventInfo second)
      {
         return Equals(first, second);
      }

      public static bool operator !=(EventInfo first, EventInfo second)
      {
         return !Equals(first, second);
      }

      public override bool Equals( object obj )
      {
         return Equals(obj as EventInfo);
      }

      public override int GetHashCode()
      {
         return IntHashAlgorithm.GetHashCode(Code, TimeStamp, Severity, IntHashAlgorithm.GetSequenceHash(Data));
      }

      /// <summary>
      /// Two events with the same code, timestamp, severity and data but different text compare
      /// equal. An instance of a derived type never equals a base instance, because the runtime
      /// types must match.
      /// </summary>
      public virtual bool Equals( EventInfo other )
      {
         if (other.IsNull() || GetType() != other.GetType())
         {
            return false;
         }
         return Code == other.Code &&
                TimeStamp == other.TimeStamp &&
                Severity == other.Severity &&
                Data.SequenceEqual2(other.Data);
      }
   }
}
