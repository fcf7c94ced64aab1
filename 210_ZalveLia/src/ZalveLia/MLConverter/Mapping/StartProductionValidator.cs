/*
 * Checks that a parsed MicroLogix start production is complete enough to convert, reporting
 * problems as build errors against the SLC source project path. A missing heading, program header,
 * version token or empty body list ends the check with one generic invalid-SLC error. Otherwise
 * each ladder body entry is checked, and the scan continues after a failure so that all incomplete
 * or duplicate ladders are reported in one pass.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using Microsoft.Build.Framework;

namespace ZalveLia.MLConverter.Mapping
{
    public static class StartProductionValidator
    {
        /// <summary>
        /// Validates the start production.
        /// </summary>
        /// <param name="production">Production to validate.</param>
        /// <returns><c>true</c> if production is valid.</returns>
        public static bool IsValid(StartProduction production)
        {
            bool returnValue = true;
            if (production == null ||
                production.Heading == null ||
                production.Heading.ProgramHeader == null ||
                production.Heading.ProgramHeader.Version == null ||
                production.Heading.ProgramHeader.Version.TokValue == null ||
                production.BodyProds == null ||
                !production.BodyProds.Any())
            {
                returnValue = false;
                // Line and column are zero because no single token can be pointed at.
                Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath, 0, 0, 0, 0,
                    ConversionReportResource.InvalidSlc, null, ConversionReportResource.InvalidSlc));
            }
            else
            {
                // Records ladder numbers already seen; it serves only to detect duplicates within
                // this call.
                var ladders = new Dictionary<string, ParseLadder>();
                foreach (BodyProd bodyProd in production.BodyProds)
                {
                    // Body entries of other types are not checked here.
                    if (bodyProd.BodyProdType == MicroLogixBodyProd.Ladder)
                    {
                        if (bodyProd.Ladder == null || bodyProd.Ladder.Number == null)
                        {
                            returnValue = false;
                            Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath, 0, 0, 0, 0,
                                ConversionReportResource.InvalidSlc, null, ConversionReportResource.InvalidSlc));
                        }
                        else if (ladders.ContainsKey(bodyProd.Ladder.Number.TokValue))
                        {
                            returnValue = false;
                            // Keys are the raw token text compared ordinally, so "2" and "02"
                            // count as different ladders; the error points at the repeated
                            // occurrence's line and column.
                            var errorMessage = string.Format(ConversionReportResource.InvalidSlcDuplicateLadderNumber, bodyProd.Ladder.Number.TokValue);
                            Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath, 
                                bodyProd.Ladder.Number.Line, bodyProd.Ladder.Number.Column, 0, 0,
                                errorMessage, null, ConversionReportResource.InvalidSlcDuplicateLadderNumber));
                        }
                        else
                        {
                            // Only the first ladder with a given number is recorded, so every
                            // later repeat is reported as a duplicate.
                            ladders.Add(bodyProd.Ladder.Number.TokValue, bodyProd.Ladder);
                        }
                    }
                }
            }

            return returnValue;
        }
    }
}
