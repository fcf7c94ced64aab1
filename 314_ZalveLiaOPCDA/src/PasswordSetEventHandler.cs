using System;

namespace ZalveLia.OPC.DA
{
    // password event
    internal delegate void PasswordSetEventHandler(String thePassword);
}
