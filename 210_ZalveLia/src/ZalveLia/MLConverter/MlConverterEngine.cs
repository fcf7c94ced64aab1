using ZalveLia.MLConverter.MicroLogix1000Parser;
using Microsoft.Build.Framework;
using System.Collections.Generic;
using System.Text;
using log4net;


namespace ZalveLia.MLConverter
{
   /// <summary>
   /// None is first, so an unset FinishState reads None rather than Success.
   /// </summary>
   public enum FinishState
   {
      None,
      Error,
      CancelledByUser,
      Success,
   }


   public interface IMlConverterEngine
   {
      /// <summary>
      /// The parameters come in here rather than through Start, so Start has no input of its own.
      /// </summary>
      void Init(IMlConverterParameter parameters);

      void Start();

      void Shutdown();
   }

   public interface IMlConverterParameter
   {
      /// <summary>
      /// specifies the destination project directory
      /// </summary>
      string DestinationProjectDirectory { get; }

      /// <summary>
      /// specifies the ML1400/ML1500 source project file full path
      /// </summary>
      string SlcSourceProjectFilePath { get; }
      string EasSourceProjectAddressDescriptionsFilePath { get; }
      string EicSourceProjectInstructionCommentsFilePath { get; }
      string ErpSourceProjectRungDescriptionFilePath { get; }
      string EsgSourceProjectSymbolGroupsFilePath { get; }


      string TargetCatalogId { get; }

      /// <summary>
      /// Specifies whether the conversion concatenates multiple lines of double-length variable name into a single-line equation.
      /// </summary>
      bool OptionConcatenate { get; }

      /// <summary>
      /// Specifies the encoding of comments in the source project file.
      /// </summary>
      Encoding SourceProjectCommentsEncoding { get; }
      /// <summary>
      /// Specifies whether the array-type data file is to be expanded into multiple array-type variables.
      /// </summary>
      bool ConvertDataFilesToSimpleDataTypeVariables { get; }
      /// <summary>
      /// Specifies whether the clean-up action of leftover files / data of temporary use after CCTW kicks.
      /// </summary>
      bool CleanUpTemporaryFiles { get; }
      /// <summary>
      /// Specifies the desired number of expected tokens that the MicroLogix1000 parser recognized in ODL having included. Depreciate later.
      /// </summary>
      int ShowNumberOfExpectedTokens { get; }
      /// <summary>
      /// Specifies the conversion report directory beneath the destination directory.<br />
      /// </summary>
      string ConversionReportDirectoryPath { get; }
      /// <summary>
      /// Specifies the instruction-mapping file path.
      /// </summary>
      string InstructionMappingFilePath { get; }
      /// <summary>
      /// Specifies the product version of CCW into which you want to convert.
      /// </summary>
      string CcwProductVersion { get; }

      /// <summary>
      /// Validates and displays all invalid data in the current <see cref="IMlConverterParameter"/>
      /// </summary>
      /// <returns>Returns a <see cref="IEnumerable{T}"/> collection of <see cref="System.ComponentModel.DataAnnotations.ValidationResult"/> items that represents validation results.
      /// Only valid items are saved; invalid items are not. The return value must evaluate to true before continuing.<br />
      /// </returns>
      IEnumerable<System.ComponentModel.DataAnnotations.ValidationResult> Validate();

      /// <summary>
      /// Specifies that UDFBs in Global no matter instantiated or not will be imported.
      /// </summary>
      bool ImportAllUdfbIntoConvertedProject { get; }

      /// <summary>
      /// This is the only member with a setter, so it is the only setting that can be changed
      /// through this interface once an instance exists.
      /// </summary>
      bool GenerateReportResourceUsage { get; set; }
   }

   /// <summary>
   /// Each method takes a specific Microsoft.Build.Framework event-args type, so progress is
   /// reported with the same event classes an MSBuild logger receives.
   /// </summary>
   public interface IReportGenerator
   {
      void LogConversionStartedEvent(ProjectStartedEventArgs e);
      void LogConversionFinishedEvent(ProjectFinishedEventArgs e);
      void LogErrorEvent(BuildErrorEventArgs e);
      void LogWarningEvent(BuildWarningEventArgs e);
      void LogMessageEvent(BuildMessageEventArgs e);
      void LogCustomEvent(CustomBuildEventArgs e);
   }
}
