namespace ixmeRex.StandardModbus
{
    //Modbus register types.
    public enum IXMS_ModbusRegisterType : byte
    {
        /// <summary>
        /// Values are implicit, CS is 0 and INVALID 8; inserting members shifts every later value.
        /// </summary>
        CS,//Coil status (read only)
        IS,//Input status (read only)
        IR,//Input register (read only)
        HR,//Holding register (read write)
        En_BOOL,//Enron BOOLEAN: read write range 0-1
        En_SHORT,//Short read write range -32768 to 32767
        En_LONG,//Enron Long read write.
        En_FLOAT,//Floating point read write (IEEE)
        INVALID//invalid Modbus register type starts with prefigs that do not match.
    }
}
