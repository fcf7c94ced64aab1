/*
 * Holds one DPI message addressed by port, real or virtual side, class, instance and attribute,
 * with a service code and a payload, and gives it value semantics. ToString renders a one-line
 * summary, while Equals and GetHashCode both cover every field and compare or hash Data by
 * content, so equal messages hash alike.
 */
using System;

namespace DALMELIO.DrvAPI.Protocols.LanviNix
{
    public class DpiMsg
    {
      public byte PortNumber { get; set; }
      public bool VirtualPort { get; set; }
      public byte Class { get; set; }
      public UInt16 Instance { get; set; }
      public byte Attribute { get; set; }
      public byte[] Data { get; set; }
      public byte Service { get; set; }

      public override string ToString()
      {
          string serviceType=string.Empty;

          // Only service codes 0x62 and 0x63 get names; any other code shows as "???".
          switch (Service)
          {
              case (0x62):
                  serviceType = "Get";
                  break;

              case (0x63):
                  serviceType = "Set";
                  break;

              default:
                  serviceType = "???";
                  break;
          }


              // Example: port 3, virtual, class 0x0F, instance 12, attribute 1 and service 0x62
              // give "3_Virt :: 15.12.1 (Get)", with the numbers in decimal.
              return string.Format("{0}_{1} :: {2}.{3}.{4} ({5})",
                  PortNumber,
                  VirtualPort ? "Virt" : "Real",
                  Class,
                  Instance,
                  Attribute,
                  serviceType);
      }

      public override bool Equals(object obj)
      {
          if (!(obj is DpiMsg) || obj==null)
              return false;
          
          DpiMsg dpiMsg=obj as DpiMsg;
          
          return this.PortNumber == dpiMsg.PortNumber &&
                this.VirtualPort == dpiMsg.VirtualPort &&
                this.Class == dpiMsg.Class &&
                this.Instance == dpiMsg.Instance &&
                this.Attribute == dpiMsg.Attribute &&
                this.Service == dpiMsg.Service &&
                SequenceEquals(this.Data, dpiMsg.Data);
          
      }

      public override int GetHashCode()
      {
          // The byte, bool and ushort fields go through the params object[] overload. Data is
          // folded in as a CRC of its bytes, or as 0 when it is null.
          return IntHashAlgorithm.GetHashCode(PortNumber, VirtualPort, Class, Instance, Attribute, Service, Data == null ? 0 : IntHashAlgorithm.GetHashCode(Data));
      }

      /// <summary>
      /// Two null arrays are equal, and null against non-null is not.
      /// </summary>
      private static bool SequenceEquals(byte[] first, byte[] second)
      {
          if (first == second)
              return true;

          if (first == null || second == null)
              return false;

          if (first.Length != second.Length)
              return false;

          for (int i = 0; i < first.Length; i++)
          {
              if (first[i] != second[i])
                  return false;
          }

          return true;
      }
   }
}
