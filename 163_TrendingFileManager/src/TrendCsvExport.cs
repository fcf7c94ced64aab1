using CsvHelper;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Trending.Common;
using Trending.Dto;
using ExportResources = Trending.FileManager.Properties.Resources;

namespace Trending.FileManager
{
	/// <summary>
	/// A general class for exporting trend data to a csv file.
	/// </summary>
	public class TrendCsvExport
	{
		/// <summary>
		/// "HH" is the 24-hour clock, so morning and afternoon times print
		/// distinctly.
		/// </summary>
		public const string DateFormatString = "yyyy-MM-dd HH:mm:ss.fff";

		/// <summary>
		/// Exports the specified trend data to csv.
		/// </summary>
		/// <param name="filePath">The file path.</param>
		/// <param name="configuration">The trend configuration.</param>
		/// <param name="parameterData">The parameters data.</param>
		/// <exception cref="System.ArgumentNullException">filePath</exception>
		public static void Export(string filePath, TrendConfiguration configuration, IEnumerable<ParameterData> parameterData)
		{
			GuardHelper.ThrowIfNull(filePath, nameof(filePath));
			using (StreamWriter file = File.CreateText(filePath))
			{
				CsvWriter csvWriter = new CsvWriter(file);

				WriteTrendConfigurationSection(csvWriter, configuration);
				WriteTrendDataSection(csvWriter, configuration, parameterData);
			}
		}

		private static void WriteTrendConfigurationSection(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			if (configuration == null)
			{
				return;
			}

			WriteSampleRate(csvWriter, configuration);
			WriteCaptureSize(csvWriter, configuration);
			WriteTrigger(csvWriter, configuration);
		}

		private static void WriteSampleRate(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			if (configuration.SampleRate == null)
			{
				return;
			}

			csvWriter.WriteField(ExportResources.SampleRate);
			csvWriter.WriteField(ExportResources.SampleRateValue);
			csvWriter.WriteField(ExportResources.SampleRateUnits);
			csvWriter.NextRecord();

			csvWriter.WriteField(String.Empty);
			// Leading empty field shifts the values under the headers written above.
			csvWriter.WriteRecord(configuration.SampleRate);
			csvWriter.NextRecord();
		}

		private static void WriteCaptureSize(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			if (configuration.CaptureSize == null)
			{
				return;
			}

			long captureSizeValue = 0;
			// Time captures export a duration in seconds, sample-count ones a size; any other type
			// exports 0.
			switch (configuration.CaptureSizeType)
			{
				case CaptureSizeType.Time:
					captureSizeValue = configuration.CaptureSize.TimeInSeconds;
					break;
				case CaptureSizeType.Samples:
					captureSizeValue = configuration.CaptureSize.Size;
					break;
				default:
					break;
			}

			csvWriter.WriteField(ExportResources.CaptureSize);
			csvWriter.WriteField(captureSizeValue);
			csvWriter.NextRecord();
		}

		private static void WriteTrigger(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			if (configuration.Trigger == null)
			{
				return;
			}

			csvWriter.WriteField(ExportResources.Trigger);
			// The header row is finished by the chosen trigger writer; an unknown type leaves this
			// row open.
			csvWriter.WriteField(ExportResources.TriggerType);

			switch (configuration.Trigger.TriggerType)
			{
				case TriggerType.Analog:
				case TriggerType.Bit:
					WriteParameterComparisonTrigger(csvWriter, configuration);
					break;
				case TriggerType.Time:
					WriteTimeTrigger(csvWriter, configuration);
					break;
				case TriggerType.Manual:
					WriteManuaTrigger(csvWriter, configuration);
					break;
				default:
					break;
			}
		}

		private static void WriteManuaTrigger(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			csvWriter.WriteField(ExportResources.AllowOverFlow);
			csvWriter.NextRecord();

			csvWriter.WriteField(String.Empty);
			csvWriter.WriteField(configuration.Trigger.TriggerType);
			csvWriter.WriteField(configuration.Trigger.AllowOverflow);
			csvWriter.NextRecord();
		}

		private static void WriteTimeTrigger(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			csvWriter.WriteField(ExportResources.TriggerTime);
			csvWriter.WriteField(ExportResources.Presampling);
			csvWriter.NextRecord();

			csvWriter.WriteField(String.Empty);
			csvWriter.WriteField(configuration.Trigger.TriggerType);
			csvWriter.WriteField(configuration.Trigger.Time.ToLocalTime());
			csvWriter.WriteField(configuration.PreSamplingPercentage);
			csvWriter.NextRecord();
		}

		private static void WriteParameterComparisonTrigger(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			csvWriter.WriteField(ExportResources.Parameter);
			csvWriter.WriteField(ExportResources.ParameterValue);
			csvWriter.WriteField(ExportResources.Operator);
			csvWriter.WriteField(ExportResources.Hysteresis);
			csvWriter.WriteField(ExportResources.Presampling);
			csvWriter.NextRecord();

			csvWriter.WriteField(String.Empty);
			csvWriter.WriteField(configuration.Trigger.TriggerType);
			csvWriter.WriteField(FormatParameter(configuration.Trigger.Condition.Parameter));
			csvWriter.WriteField(configuration.Trigger.Condition.Value);
			csvWriter.WriteField(configuration.Trigger.Condition.Operator);
			csvWriter.WriteField(configuration.Trigger.Condition.Hysteresis);
			csvWriter.WriteField(configuration.PreSamplingPercentage);
			csvWriter.NextRecord();
		}

		/// <summary>
		/// Needs a non-null configuration here, although the settings section tolerates null.
		/// </summary>
		private static void WriteTrendDataSection(CsvWriter csvWriter, TrendConfiguration configuration, IEnumerable<ParameterData> parameterData)
		{
			//Only write data that was actually returned.  Also only write data 
			//if parameters were selected.
			if (parameterData == null
				|| configuration.SelectedParameters.Count() < 1)
			{
				return;
			}

			//Write the headers down the top
			WriteTrendDataHeader(csvWriter, configuration);

			WriteTrendData(csvWriter, configuration, parameterData);
		}

		private static void WriteTrendDataHeader(CsvWriter csvWriter, TrendConfiguration configuration)
		{
			//Time goes first
			csvWriter.WriteField(ExportResources.Time);

			//Write the rest of the parameter details at the top
			foreach (TraceDefinition parameter in configuration.SelectedParameters)
			{
				csvWriter.WriteField(FormatParameter(parameter));
			}

			csvWriter.NextRecord();
		}

		/// <summary>
		/// One row per distinct time. Each parameter's sample read at that time is put on the row,
		/// or an empty field when the parameter has no sample at that time.
		/// </summary>
		private static void WriteTrendData(CsvWriter csvWriter, TrendConfiguration configuration, IEnumerable<ParameterData> allParameterData)
		{
			Dictionary<Guid, IEnumerable<ParameterData>> individualParameterReads = new Dictionary<Guid, IEnumerable<ParameterData>>();

			//Our first pass, we need to compile all of the parameters and sort them however they all have a mismatched timestamps
			//Get a unique list of all of the datetimes we got back
			List<DateTime> allTimes = allParameterData.Select(x => x.ReadTime).Distinct().ToList();

			foreach (var parameter in configuration.SelectedParameters)
			{
				individualParameterReads.Add(parameter.Guid, allParameterData.Where(x => x.Guid == parameter.Guid));
			}

			for (int i = 0; i < allTimes.Count(); i++)
			{
				// Times are printed in local time.
				csvWriter.WriteField(allTimes[i].ToLocalTime().ToString(DateFormatString, CultureInfo.CurrentCulture));

				foreach (var parameter in configuration.SelectedParameters)
				{
					DateTime rowTime = allTimes[i];
					var read = individualParameterReads[parameter.Guid].FirstOrDefault(x => x.ReadTime == rowTime);
					var value = read?.Value;
					if (value != null)
					{
						csvWriter.WriteField(value);
					}
					else
					{
						csvWriter.WriteField(String.Empty);
					}
				}

				csvWriter.NextRecord();
			}
		}

		private static string FormatParameter(TraceDefinition parameter)
		{
			// Gives, e.g., "Drive Port 2: 10-Speed", plus ".3" when a bit is set.
			string formattedString = string.Format(CultureInfo.CurrentCulture, "{0} Port {1}: {2}-{3}", parameter.DeviceName, parameter.Port, parameter.ParameterId, parameter.ParameterName);

			if (parameter.Bit != null)
			{
				formattedString += string.Format(CultureInfo.CurrentCulture, ".{0}", parameter.Bit);
			}

			return formattedString;
		}
	}
}
