/*
 * Pairs one user-set command with a source byte and a destination byte, all fixed at construction,
 * and renders them as one comma-separated line.
 */
using System;
using System.Globalization;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class UserSetCommandData
    {
        public UserSetCommandData(UserSetCommand command, byte source, byte destination)
        {
            Command = command;
            Source = source;
            Destination = destination;
        }

        public UserSetCommand Command
        {
            get;
            private set;
        }

        public byte Source
        {
            get;
            private set;
        }

        public byte Destination
        {
            get;
            private set;
        }

        public override String ToString()
        {
            // Bytes use the X2 format, so a source of 5 prints as 05 and 255 as FF. The command is
            // written with its own ToString.
            return Command.ToString() + "," + Source.ToString("X2", CultureInfo.InvariantCulture) + "," + Destination.ToString("X2", CultureInfo.InvariantCulture);
        }
    }
}
