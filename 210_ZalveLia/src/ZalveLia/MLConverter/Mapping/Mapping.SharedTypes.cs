using ZalveLia.Acf.Control;
using ZalveLia.MLConverter.Comments;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Text;
using ZalveLia.Acf;

namespace ZalveLia.MLConverter.Mapping
{
   /// <summary>
   /// Defines accessors for Init Value Tokens and Variable Initialisation of this author.
   /// </summary>
   public interface IBasicTokenProvider : IVariableInitialisation
   {
      /// <summary>
      /// Returned as a mutable List, so callers can change initial-value tokens directly as well as
      /// through AddToken and AddTokens.
      /// </summary>
      List<MicroLogixTokenData> InitValueTokens { get; }
   }
   /// <summary>
   /// Defines accessors of storage for various messages.
   /// </summary>
   public interface IMessagesStorage
   {
      /// <summary>
      /// Errors, warnings and plain messages sit in separate lists. The interface only hands the
      /// lists out, so adding or clearing entries happens on the returned lists.
      /// </summary>
      IList<IResourceAndMessage> Errors { get; }
      IList<IResourceAndMessage> Warnings { get; }
      IList<IResourceAndMessage> Messages { get; }
   }

   /// <summary>
   /// Defines accessors of a couple of resource and message(s).
   /// </summary>
   public interface IResourceAndMessage
   {
      /// <summary>
      /// Specifies the source of message(s).
      /// </summary>
      string ResourceName { get; }
      /// <summary>
      /// This is a single string, so several messages for one resource need either several entries
      /// or joined text.
      /// </summary>
      string Message { get; }
   }

   /// <summary>
   /// Defines accessors for Init Value Tokens, Variable Initialisation and StructureInitValueTokens of this author.
   /// </summary>
   public interface IStructureArrayTokenProvider : IVariableInitialisation
   {
      /// <summary>
      /// The tokens are nested: each inner list is its own group of initial-value tokens, and the
      /// outer list keeps the groups in order.
      /// </summary>
      List<List<MicroLogixTokenData>> StructureInitValueTokens { get; }
   }

   /// <summary>
   /// Defines accessors for Variable Initialisation of this author.
   /// </summary>
   public interface IVariableInitialisation : IEnumerable<MicroLogixTokenData>
   {
      #region Accessor
      /// <summary>
      /// Specifies the dictionary keeps Rslogix's comments in Data File.
      /// </summary>
      IDictionary<MicroLogixVariable, CommentEas> CommentsEas { get; }
      /// <summary>
      /// Specifies the dictionary keeps Rslogix's comments in Logic.
      /// </summary>
      IDictionary<MicroLogixVariable, List<CommentEic>> CommentsEic { get; }
      /// <summary>
      /// Specifies the list of aggregated comments aims to write for the first time using a target-language code writer.
      /// </summary>
      List<StringBuilder> CommentsAggregated { get; }
      /// <summary>
      /// Specifies the string of the variable being defined or initialized in one line.
      /// </summary>
      string SingleLineOfText { get; set; }
      /// <summary>
      /// Specifies the variable name in Rslogix.
      /// </summary>
      string RsLogixName { get; set; }
      /// <summary>
      /// Specifies whether the variable's present value is forced or not.
      /// </summary>
      bool Forced { set; }
      /// <summary>
      /// Specifies the cumulative number of usage for access the variable in any rung(s).
      /// </summary>
      uint NumUsed { get; set; }
      /// <summary>
      /// Specifies the target-data type name of the variable.
      /// </summary>
      string DataTypeName { get; set; }
      /// <summary>
      /// Specifies the describing arrangement based on dimensions of dynamic array.
      /// </summary>
      IAcfArrayDimension Dimension { get; }
      #endregion

      void AddTokens(List<MicroLogixTokenData> tokens);
      void AddToken(MicroLogixTokenData token);
      /// <summary>
      /// Declaring this on the interface means it takes precedence over the LINQ FirstOrDefault
      /// extension, because C# prefers instance members to extension methods for calls made through
      /// this type.
      /// </summary>
      MicroLogixTokenData FirstOrDefault();
   }
   /// <summary>
   /// Defines constans for MicroLogix's instruction name.
   /// </summary>
   public static class MicroLogixInstruction
   {
      /// <summary>
      /// A public const is copied into every assembly that uses it, so changing this value means
      /// rebuilding those assemblies.
      /// </summary>
      public const string INT_InterruptSubroutine = "INT";
   }

   /// <summary>
   /// Specifies the conjunction of the extends rung elements.<br />
   /// </summary>   
   public enum AndOr
   {
      /// <summary>
      /// Specifies the rung layout is in default (and) status.
      /// </summary>
      None,
      /// <summary>
      /// Specifies the layers of the extends rung elements conjuncted together.
      /// </summary>
      And,
      /// <summary>
      /// Specifies the layers of the extends rung elements conjuncted together.
      /// </summary>
      Or
   };
   /// <summary>
   /// Specifies the instantiating method of the function block instance.<br />
   /// </summary>   
   public enum FbInstanceType
   {
      /// <summary>
      /// Specifies no choice or default setting.
      /// </summary>
      None,
      /// <summary>
      /// Specifies the function block instance to be instantiated implicitly in Function call.
      /// </summary>
      Automatic,
      /// <summary>
      /// Specifies the function block instance to be instantiated explicitly in Rung.
      /// </summary>
      Manual,
      /// <summary>
      /// Specifies the function block instance to be instantiated in Global.
      /// </summary>
      GlobalManual,
      /// <summary>
      /// Specifies the standard function call is to be instantiated.
      /// </summary>
      Function
   }
}
