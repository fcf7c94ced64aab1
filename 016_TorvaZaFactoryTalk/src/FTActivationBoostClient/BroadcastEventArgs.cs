/*
 * Gives notification handlers read access to a packet's key-value data. A missing key returns null
 * instead of throwing.
 */
using System;
using System.Collections.Generic;

namespace TorvaZa.FactoryTalk.FTActivationBoostClient
{
    public class BroadcastEventArgs : EventArgs
    {
        private Dictionary<string, string> data;

        public string this[string key]
        {
            get 
            {
                // When the packet supplied no dictionary, every key reads as absent.
                if (null == data)
                {
                    return null;
                }

                if (data.ContainsKey(key))
                {
                    return data[key];
                }

                return null;
            }
        }

        internal BroadcastEventArgs(FTActivationBoost.Packet packet)
        {
            data = packet.PacketDictionary;
        }
    }
}
