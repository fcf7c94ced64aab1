using System;

namespace ZalveLia.MLConverter.MicroLogix1000Parser
{
   /// <summary>
   /// Defines the body production of MicroLogix
   /// </summary>
   public enum MicroLogixBodyProd { Init, ForceSection, Ladder, DataSection, Projects };
   /// <summary>
   /// Defines types of tokens which MicroLogix parser generates.
   /// </summary>
   public enum MicroLogixTokenType
   {
#region Init
      /// <summary>
      /// Init is first, so it is the default value of any MicroLogixTokenType field that has not
      /// been assigned. Members count up from 0 with no explicit values, so inserting or reordering
      /// one shifts every later number wherever token types are cast to int or stored.
      /// </summary>
      Init,
#endregion
#region Type of atom
      /// <summary>
      /// Data token in binary format, such as #02AF
      /// </summary>
      Binary,
      /// <summary>
      /// Data token in real format
      /// </summary>
      Real,
      /// <summary>
      /// Data token in decimal format
      /// </summary>
      Int32,
      /// <summary>
      /// Data token in decimal format
      /// </summary>
      Int16,
      /// <summary>
      /// Data token in octal format
      /// </summary>
      Octal,
      /// <summary>
      /// Data token in BCD format
      /// </summary>
      Bcd,
      /// <summary>
      /// Data token in hexa-decimal format
      /// </summary>
      Hexa,
      /// <summary>
      /// Data token in string format
      /// </summary>
      String,
#endregion
#region Various tokens
      /// <summary>
      /// Token for identifier
      /// </summary>
      Identifier,
      /// <summary>
      /// Token for NOT specified in data file, called pure expression.
      /// </summary>
      Expression,
      /// <summary>
      /// Token for opt code
      /// </summary>
      OptCode,
      /// <summary>
      /// Token for logic keyword
      /// </summary>
      KeyWord,
      /// <summary>
      /// Token for target keyword
      /// </summary>
      KeyWordOutput,
      /// <summary>
      /// Token for rung keyword
      /// </summary>
      KeyWordRung,
      /// <summary>
      /// Token for variable
      /// </summary>
      Variable,
      /// <summary>
      /// Token for bulletin
      /// </summary>
      Bulletin,
      /// <summary>
      /// Token for Catalog
      /// </summary>
      Catalog,
#endregion
#region Extended
      /// <summary>
      /// Token for parameter or I/O port number
      /// </summary>
      ParameterLiteral,
      /// <summary>
      /// Token for empty byte of parameter (conjunction of [ and ] )
      /// </summary>
      Empty,
      /// <summary>
      /// Token for index of the array access
      /// </summary>
      Array,
#endregion
#region Rung comment
      /// <summary>
      /// Text of a rung comment title that is the word RUNG
      /// </summary>
      Rung,
      /// <summary>
      /// Text of a rung comment title that labels the rung
      /// </summary>
      RungLabel
#endregion
   }

   /// <summary>
   /// Defines micrologix types
   /// </summary>
   public enum MicroLogixVariableType
   {
      /// <summary>
      /// Error condition detection
      /// </summary>
      None,
      /// <summary>
      /// Input
      /// </summary>
      Input,
      /// <summary>
      /// Output
      /// </summary>
      Output,
      /// <summary>
      /// Status
      /// </summary>
      Status,
      /// <summary>
      /// Binary 
      /// </summary>
      Binary,
      /// <summary>
      /// Timer 
      /// </summary>
      Timer,
      /// <summary>
      /// Counter 
      /// </summary>
      Counter,
      /// <summary>
      /// Control 
      /// </summary>
      Control,
      /// <summary>
      /// Integer
      /// </summary>
      Integer,
      /// <summary>
      /// Float 
      /// </summary>
      Float,
      /// <summary>
      /// PID
      /// </summary>
      Pid,
      /// <summary>
      /// String 
      /// </summary>
      String,
      /// <summary>
      /// MSG
      /// </summary>
      Mg,
      /// <summary>
      /// Programmable Limit Switch
      /// </summary>
      Pls,
      /// <summary>
      /// Real Time Interrupt
      /// </summary>
      Ri,
      /// <summary>
      /// Real Time Interrupt Input
      /// </summary>
      Rix
   }

   /// <summary>
   /// Eng is first, so it is the default value. Eng, Error, Warning and Info are implicitly 0 to 3,
   /// and reordering them changes any numeric value already cast or stored.
   /// </summary>
   public enum ParserLog
   {
      Eng, Error, Warning, Info
   }
}
