namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel.DLGRCP
{
    /// <summary>
    /// Numeric values are stored as names in the XML file. An unknown name parses as UNDEFINED,
    /// which is 0. Declared values run from 0 to 19 with no gaps, so any renumbering changes what
    /// older files mean when they hold numeric text.
    /// </summary>
    public enum DLGRCP_VAR_DATATYPE
    {
        UNDEFINED = 0,//Undefined  
        ISA_TYPBOOL = 1,//1-bit boolean     
        ISA_TYPSINT = 2,//8-bit signed integer       
        ISA_TYPDINT = 3,//32-bit signed integer     
        ISA_TYPTIME = 4, //32-bit unsigned integer, in millisecond unit       
        ISA_TYPREAL = 5,//32-bit float
        ISA_TYPSTRING = 6,
        ISA_TYPBLOCK = 7, //struct instance reference
        ISA_TYPUSINT = 8, //8-bit unsigned integer       
        ISA_TYPINT = 9, //16-bit signed integer        
        ISA_TYPUINT = 10,//16-bit unsigned integer      
        ISA_TYPUDINT = 11,//32-bit unsigned integer      
        ISA_TYPLINT = 12,//64-bit signed integer       
        ISA_TYPULINT = 13,//64-bit unsigned integer         
        ISA_TYPDATE = 14,//32-bit unsigned integer, in second unit        
        ISA_TYPLREAL = 15,//64-bit float
        ISA_TYPBYTE = 16,//8-bit untyped bitfield
        ISA_TYPWORD = 17,//16-bit untyped bitfield
        ISA_TYPDWORD = 18,//32-bit untyped bitfield
        ISA_TYPLWORD = 19,//64 bit untyped bitfield
    }
}
