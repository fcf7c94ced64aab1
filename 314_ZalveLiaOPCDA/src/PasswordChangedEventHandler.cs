using System;

namespace ZalveLia.OPC.DA
{
    // password changed event
    internal delegate void PasswordChangedEventHandler(String theOldAndNewPassword);
}
