using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.Model.DPI.ControlIo
{
  /// <summary>
  /// Scaling contract for one device's speed reference and feedback: converts between internal bus
  /// values and the scaled units shown to the user, in both directions.
  /// </summary>
  public interface IReferenceFeedbackInfo
  {
    #region Scaled Data - Reference

    /// <summary>
    /// Selects SI units for the scaled side; the Double overloads below take SI values.
    /// </summary>
    Boolean IsSi { get; }

    /// <summary>
    /// Preload, minimum and maximum are in internal units; scaled values are derived from them.
    /// </summary>
    Int32Float ReferencePreload { get; }

    Int32Float ReferenceMinimum { get; }

    Int32Float ReferenceMaximum { get; }

    String ReferenceUnits { get; }

    /// <summary>
    /// The limit pair may be narrower than minimum and maximum; conversions back to internal units
    /// should respect it.
    /// </summary>
    Int32Float ReferenceLimitMin { get; }

    Int32Float ReferenceLimitMax { get; }

    /// <summary>
    /// The Boolean paired with the parameter type travels with it as part of the internal type
    /// description; keep the two together when passing it on.
    /// </summary>
    Tuple<DpiParameterType, Boolean> ReferenceInternalParameterType { get; }

    #endregion

    /// <summary>
    /// Converts a reference value from internal DPI value to scaled data
    /// </summary>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Datum<Int32Float> GetReferenceData(Int32Float internalValue, DateTime utcTimeStamp);

    /// <summary>
    /// Converts a reference value from SI value (meters) to scaled data
    /// </summary>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Datum<Double> GetReferenceData(Double scaledValue, DateTime utcTimeStamp);

    /// <summary>
    /// Converts a reference value from internal data to the scaled value.
    /// </summary>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Datum<Double> GetReferenceScaled(Datum<Int32Float> internalData);

    /// <summary>
    /// When changing a field to enter the reference value, this provides conversion
    /// from the user's entered value of the scaled units back to the internal units. e.g. Percent to 20000 equivalent value.
    /// </summary>
    /// <param name="scaledData"></param>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Result TryGetReferenceInternal(Datum<Double> scaledData, out Datum<Int32Float> internalData);

    /// <summary>
    /// Converts a trend value.
    /// 
    /// NOTE: Scaling/unscaling this parameter would be very esoteric/time consuming, since the scaling of it depends on
    /// what is written via DPI write messages. Since this is purely a message analysis field, we will read the value from
    /// parameter 0 (for all values but input table write information, instances 248, 249, and 250. For this one, 
    /// we will look into only instance 248) and base what should be the correct units of this parameter on what was written. 
    /// The return will just be the value for a UI with unknown formatting.
    /// </summary>
    /// <param name="trendValue"></param>
    /// <returns></returns>
    Datum<Int32Float> GetReferenceData(DatumVariant trendValue, DateTime utcTimeStamp);

    /// <summary>
    /// Try to convert an input string into reference data.
    /// Accepted formats: "0-50%", "-1rad/s - 20 rad/s"
    /// </summary>
    /// <param name="valueString"></param>
    /// <returns></returns>
    Result TryGetReferenceData(String valueString, DateTime utcTimeStamp, out Datum<Int32Float> data);

    /// <summary>
    /// Try to convert an input string into reference data.
    /// Accepted formats: "0-50%", "-1rad/s - 20 rad/s"
    /// </summary>
    /// <param name="valueString"></param>
    /// <returns></returns>
    Result TryGetReferenceData(String valueString, DateTime utcTimeStamp, out Datum<Double> data);

    #region Scaled Data - Feedback

    /// <summary>
    /// Feedback has no SI flag or preload of its own; it shares IsSi with the reference.
    /// </summary>
    Int32Float FeedbackMinimum { get; }

    Int32Float FeedbackMaximum { get; }

    String FeedbackUnits { get; }

    /// <summary>
    /// Same role as the reference limits, applied to feedback values.
    /// </summary>
    Int32Float FeedbackLimitMin { get; }

    Int32Float FeedbackLimitMax { get; }

    /// <summary>
    /// Same pairing as ReferenceInternalParameterType, for the feedback value.
    /// </summary>
    Tuple<DpiParameterType, Boolean> FeedbackInternalParameterType { get; }

    #endregion

    /// <summary>
    /// Converts a feedback value from internal DPI value to scaled data
    /// </summary>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Datum<Int32Float> GetFeedbackData(Int32Float internalValue, DateTime utcTimeStamp);

    /// <summary>
    /// Converts a reference value from SI value (meters) to data
    /// </summary>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Datum<Double> GetFeedbackData(Double scaledValue, DateTime utcTimeStamp);

    /// <summary>
    /// Converts a reference value from internal data to the raw value.
    /// </summary>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Datum<Double> GetFeedbackScaled(Datum<Int32Float> internalData);

    /// <summary>
    /// When changing a field to enter the reference value, this provides conversion
    /// from the user's entered value of the raw units back to the internal units. e.g. Percent to 20000 equivalent value.
    /// </summary>
    /// <param name="scaledData"></param>
    /// <param name="internalData"></param>
    /// <returns></returns>
    Result TryGetFeedbackInternal(Datum<Double> scaledData, out Datum<Int32Float> internalData);

    /// <summary>
    /// Converts a trend value.
    /// 
    /// NOTE: Scaling/unscaling this parameter would be very esoteric/time consuming, since the scaling of it depends on
    /// what scaling is read back with the current network time operating speed. Since this is purely a message analysis field, we will read the value from
    /// parameter 0, 1 (full network), or omit the parameter (virtual) and base what should be the correct units of this parameter on 
    /// what was read back. 
    /// The return will just be the value for a UI with unknown formatting.
    /// </summary>
    /// <param name="trendValue"></param>
    /// <returns></returns>
    Datum<Int32Float> GetFeedbackData(DatumVariant trendValue, DateTime utcTimeStamp);
  }
}
