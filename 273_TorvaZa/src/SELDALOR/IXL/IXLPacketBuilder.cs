using TorvaZa.ConnectedComponentsWorkbench.IXL;

namespace SELDALOR.IXL
{
    /// <summary>
    /// Every packet starts with the same ten-byte frame: two-byte destination resource (high byte
    /// first), a message type pair, two sequence bytes, a length pair, a header status byte and an
    /// 0xAA check byte.
    /// </summary>
    public static class IXLPacketBuilder
    {
        public static byte[] CheckPasswordPacket(uint toResource, byte[] encryptedPassword)
        {
            // Twelve bytes of frame and trailer plus the password; an empty password still yields
            // a valid twelve-byte packet with the command at index 10 and 0xAA at index 11.
            byte[] packet = new byte[12 + encryptedPassword.Length];

            int i = 0;

            // Destination Resource
            packet[0] = (byte)((toResource >> 8) & 0xFF);
            packet[1] = (byte)(toResource & 0xFF);

            // Send Data Packet
            packet[2] = 0x06;
            packet[3] = 0x00;

            // Sequence Count: Not In Use
            packet[4] = 0x00;
            packet[5] = 0x00;

            // Length counts everything after the first two bytes: a 4-byte password gives 14 of
            // the 16 bytes. The cast wraps once the password reaches 246 bytes, so longer input
            // gives a wrong length byte.
            packet[6] = (byte)(10 + encryptedPassword.Length);     // Status : RQ + 01/02
            packet[7] = 0x00;

            packet[8] = 0x00;      // Status : Header Error ( 00 )
            packet[9] = 0xAA;

            // Only the low byte of toResource and bits 8-15 are sent; higher bits of the uint are
            // dropped.
            packet[10] = (byte)IXLStandard.ISA_RQ_CONFPASSWD_CHECK;   // Command

            for (i = 0; i < encryptedPassword.Length; i++)
            {
                packet[11 + i] = encryptedPassword[i];
            }

            // After the loop i equals the password length, so this writes the last slot of the
            // array.
            packet[11 + i] = 0xAA;

            return packet;
        }

       
        public static byte[] SetPasswordPacket(uint toResource, byte[] oldPassword, byte[] newPassword)
        {
            // A null old or new password throws here before any byte is written.
            byte[] packet = new byte[12 + oldPassword.Length + newPassword.Length];
            int i = 0, j = 0;
          
            // Destination Resource
            packet[0] = (byte)((toResource >> 8) & 0xFF);
            packet[1] = (byte)(toResource & 0xFF);

            // Send Data Packet
            packet[2] = 0x06;
            packet[3] = 0x00;

            // Sequence Count: Not In Use
            packet[4] = 0x00;
            packet[5] = 0x00;

            // Same length rule as CheckPasswordPacket: 10 plus the payload, so 4-byte old and
            // 6-byte new passwords give 20 in a 22-byte packet.
            packet[6] = (byte)(10 + (oldPassword.Length + newPassword.Length));     // Status : RQ + 01/02
            packet[7] = 0x00;

            packet[8] = 0x00;      // Status : Header Error ( 00 )
            packet[9] = 0xAA;

            packet[10] = (byte)IXLStandard.ISA_RQ_CONFPASSWD_CHANGE;   // Command

            // Old and new passwords are placed back to back with no separator or length of their
            // own, so the receiver must split them by some other means.
            for (i = 0; i < oldPassword.Length; i++)
            {
                packet[11 + i] = oldPassword[i];
            }

            for (j = 0; j < newPassword.Length; j++)
            {
                packet[11 + i + j] = newPassword[j];
            }

            // i and j hold the two lengths after their loops, so this is the final index of the
            // array.
            packet[11 + i + j] = 0xAA;

            return packet;
        }

        

        #region IXL SYSTEM PACKETS
        /// <summary>
        /// Thirteen bytes: the frame, a two-byte request code and a closing 0xAA; the start,
        /// restore and stop packets differ only in that request code.
        /// </summary>
        public static byte[] GetStartResourcePacket(uint toResource)
        {
            // The length byte of 10 does not equal the 11 bytes after the address, unlike the
            // password packets; keep it matched to what the controller accepts rather than
            // recomputing it.
            byte[] packet = new byte[]
            {
                (byte) ((toResource >> 8) & 0xFF),  // Destination Resource
                (byte) (toResource & 0xFF),

                0x06, 0x00,   // Send Data Packet

                0x00, 0x00,   // Sequence 

                10,      // Status: RQ + 01/02
                0x00,     // Status: (cRQST + 1)/2 MSB

                0x00,     // Status: SysHeader Error
                0xAA,     // Unsigned Short: Length CheckByte

                24,    //  Start Resource Request
                0x00,

                0xAA,  //Unsigned Short: State CheckByte
            };

            return packet;
        }

        public static byte[] GetRestoreResourcePacket(uint toResource)
        {
            byte[] packet = new byte[]
            {
                (byte) ((toResource >> 8) & 0xFF),  // Destination Resource
                (byte) (toResource & 0xFF),

                0x06, 0x00,   // Send Data Packet

                0x00, 0x00,   // Sequence 

                10,      // Status: RQ + 01/02
                0x00,     // Status: (cRQST + 1)/2 MSB

                0x00,     // Status: SysHeader Error
                0xAA,     // Unsigned Short: Length CheckByte

                27,    //  Restore Resource Request
                0x00,

                0xAA,  // Unsigned Short: State CheckByte
            };

            return packet;
        }

        public static byte[] GetStopResourcePacket(uint toResource)
        {
            byte[] packet = new byte[]
            {
                (byte) ((toResource >> 8) & 0xFF),  // Destination Resource
                (byte) (toResource & 0xFF),

                0x06, 0x00,   // Send Data Packet

                0x00, 0x00,   // Sequence 

                10,      //RQ + 01/02
                0x00,     // Status: (cRQST + 1)/2 MSB

                0x00,     // Status: SysHeader Error
                0xAA,     // Unsigned Short: Length CheckByte

                25,    // Stop Resource Request
                0x00,

                0xAA,  // Unsigned Short: State CheckByte
            };

            return packet;
        }

        // Set RunMode of the Controller; i.e. the SYSVA RESMODE packet
        public static byte[] GetSetSYSResModePacket(uint toResource, uint in_ResMode)
        {
            // in_ResMode is cut to its low byte, so only values 0-255 arrive intact.
            byte[] packet = new byte[] 
                {
                    (byte) ((toResource >> 8) & 0xFF),  // Destination Resource
                    (byte) (toResource & 0xFF),

                    0x02, 0x00,   // Send Data Packet

                    0x00, 0x00,   // Sequence 

                    0x15, 0x00,      // RQ + 01/02
                    

                    0x1F,     // Status: SysHeader Error
                    0xAA,     // Unsigned Short: Length CheckByte


                    0x00,   // Command - Send Data
                  
                    0x01, 0x00, 0x00, 0x01,     // Path part: IXL "SYSTEM"  
                    0x24,      // Symbolic Segment

                    0x02, 0x00,   // Item Count 

                           0x00 ,0x00, 0x01, 
                       (byte)in_ResMode,               // CIP CmdExt and Data (Actual request)
                        0xAA,      //:Unsigned Short: State CheckByte 
                };

            return packet;
        }

        public static byte[] GetGetSYSResModeValuePacket(uint toResource)
        {
            // Twenty-seven bytes while the run-mode setter has twenty-five; the extra bytes sit in
            // the request data, so the length byte 0x18 is not derived from the array and must be
            // edited by hand if bytes change.
            byte[] packet = new byte[] 
                {
                    (byte)((toResource >> 8) & 0xFF),  // Destination Resource
                    (byte) (toResource & 0xFF),

                    0x01, 0x00,   // Send Data Packet

                    0x00, 0x00,   // Sequence 

                    0x18,0x00,      // RQ + 01/02
                    

                    0x1F,     // Status: SysHeader Error
                    0xAA,     // Unsigned Short: Length CheckByte


                    0x00,   // Command - Send Data
                  
                    0x01, 0x00, 0x00, 0x01,     // Path part: IXL "SYSTEM"  
                    0x24,      // Symbolic Segment

                    0x02, 0x00,   // Item Count 

                        0x00, 0x00 ,0x01 ,0x00 ,0x00, 
                        0x00, 0x04,       // CIP CmdExt and Data (Actual request)

                        0xAA,      //:Unsigned Short: State CheckByte
                };

            return packet;

        }

        /// <summary>
        /// The same layout as the run-mode read, but with segment byte 0x80 and an item count of 1.
        /// </summary>
        public static byte[] GetGetSysRemoteValuePacket(uint toResource)
        {
          byte[] packet = new byte[] 
                {
                     (byte) ((toResource >> 8) & 0xFF),  // Destination Resource
                    (byte) (toResource & 0xFF),

                    0x01, 0x00,   // Send Data Packet

                    0x00, 0x00,   // Sequence 

                    0x15, 0x00,      // RQ + 01/02
                    

                    0x1F,     // Status: SysHeader Error
                    0xAA,     // Unsigned Short: Length CheckByte


                    0x00,   // Command - Send Data
                  
                    0x01, 0x00, 0x00, 0x01,     // Path part: IXL "SYSTEM"  
                    0x80,      // Symbolic Segment

                    0x01,0x00,   // Item Count 

                         0x00, 0x00, 0x01, 0x01,  0xAA
                      // Unsigned Short: State CheckByte
                };

            return packet;
        }
        public static byte[] GetStartDialogPacket(uint toResource)
        {
            // The type byte 0x07 matches INL_ISXL_STARTDIALOG_QUE, and the stop dialog packet uses
            // 0x08, INL_ISXL_STOPDIALOG_QUE.
            byte[] packet = new byte[] 
            {
                (byte) ((toResource >> 8) & 0xFF),  // Destination Resource
                (byte) (toResource & 0xFF),

                0x07, 0x00,   // Message Packet

                0x00, 0x00,   // Sequence

                0x12, 0x00,      // RQ + 01/02
                

                0x1E,     // Status: SysHeader Error
                0xAA,     // Unsigned Short: Length CheckByte

                0x00, 0x01, 0xAA, // Path Length
         
                0x00, 0x01, 0x00, 0x01, // Path Part
 
                0x00, 0x00,       // Unused5
                0xAA,      // Unsigned Short: State CheckByte
            };

            return packet;

        }


        public static byte[] GetStopDialogPacket(uint toResource)
        {
            // The shortest packet, at seventeen bytes: the frame, five zero bytes and the closing
            // 0xAA.
            byte[] packet = new byte[]
            {
                (byte) ((toResource >> 8) & 0xFF),  // Destination Resource
                (byte) (toResource & 0xFF),

                0x08, 0x00,   // Message Packet

                0x00, 0x00,   // Sequence

                0x0E, 0x00,      // RQ + 01/02
                

                0x00,     // Status: SysHeader Error
                0xAA,     // Unsigned Short: Length CheckByte

                0x00, 0x00, 0x00, 0x00, 0x00, // Path Length + Unused1 + Path Part
                
                0xAA,      // Unsigned Short: State CheckByte
            };

            return packet;
        }

        #endregion
    }
}
