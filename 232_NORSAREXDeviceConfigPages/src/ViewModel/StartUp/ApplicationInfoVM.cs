/*
 * Computes values for an application-information page from text the user enters: a total response
 * time from four component times, a safety distance from that total, the resolution and the
 * application type, and a reflective-surface distance from the transmitter-to-receiver distance.
 * The starting resolution comes from the device's catalog number, read from the system information
 * file that is fetched lazily from the device configuration for this window. Each input setter
 * ignores unchanged values and then raises change notifications for the computed properties that
 * depend on it, which recompute on every get. The four time setters all go through
 * UpdateTotalResponseTime and then the TotalResponseTime setter, which stores a nullable double
 * and notifies both the total and the safety distance.
 */
using System;
using System.Globalization;
using NORSAREX.Base;
using NORSAREX.Device.Configurations;
using NORSAREX.Device.Interfaces;
using NORSAREX.Device.Interfaces.CIPDef;
using NORSAREX.Device.Services;
using NORSAREX.Enums;
using NORSAREX.ViewModelCommon;
using NORSAREX.Device.Interfaces.CIPFullName;

namespace NORSAREX.DeviceConfigPages.ViewModel.StartUp
{
    public class ApplicationInfoVM : ConfigViewModelBase
    {
        #region Constant definition
        /// <summary>
        /// Text shown by the computed properties when they have no usable result.
        /// </summary>
        private const string InvalidValue = "?";
        /// <summary>
        /// The limits below are in millimetres, as the property summaries state; FingerResolution
        /// is subtracted from the resolution before multiplying by ResolutionTimes in the
        /// regular-resolution formulas.
        /// </summary>
        private const int FingerResolution = 14;
        private const double HandResolution = 30;
        private const double Resolution70 = 70;
        private const double ResponseTimes1_6 = 1.6;
        private const double IndTwoHandDistance250 = 250;
        private const double ReducedResolutionDistance850 = 850;
        private const double NoIndNeedDistance75 = 75;
        private const double NoIndDistance176 = 176;
        private const double IndDistance101 = 101;
        private const double IndStrokeNormalDistance151 = 151;
        private const double IndRegularResolutionMaxDistance501 = 501;
        private const double DistanceFromTxToRx3000 = 3000;
        private const double MiniS2Distance72 = 72;
        private const double S2DistanceUnit0_024 = 0.024;

        private const int ResolutionTimes = 8;
        private const int Resolution40 = 40;
        private const int ResponseTimes2 = 2;
        #endregion

        #region Private members
        private ICIPFile systemInfoFile_;
        /// <summary>
        /// Starts true, so the industrial formulas apply until the page sets this to false.
        /// </summary>
        private bool industrialApplication_=true;
        private string resolution_;
        private string distanceTxToRx_;

        private string lightCurtainTime_;
        private string safetyRelayTime_;
        private string stopRelayTime_;
        private string machineRelayTime_;
        /// <summary>
        /// Null means there is no valid total; TotalResponseTime and SafetyDistance then both show
        /// InvalidValue.
        /// </summary>
        private double? totalResponseTime_;
        #endregion

        #region Constructors

        public ApplicationInfoVM(int windowId) : base(windowId)
        {
            // Reading SystemInfoFile here loads it on first use and throws LcException when the
            // configuration has none, so construction fails for a device without that file.
            var major = Helper.GetCatalogNumber(SystemInfoFile);
            var stick = LcUtilities.GetStickResolution(major);
            var resolution = EnumUtil<HwResolution>.GetEnumFromString(stick);
            // When the stick resolution text matches no HwResolution value, Resolution stays null
            // and SafetyDistance shows InvalidValue.
            if (resolution!= null)
            {
                // Stores the enum's numeric value as text, which SafetyDistance later parses back
                // into a double.
                Resolution = ((uint) resolution).ToString();
            }
        }

        #endregion

        #region Private properties

        private ICIPFile SystemInfoFile
        {
            get
            {
                // Cached after the first successful lookup; a failed lookup throws without
                // caching, so the next access tries again.
                if (systemInfoFile_ != null)
                {
                    return systemInfoFile_;
                }

                var deviceConfiguration = DeviceServices.DevicesDataMgr.GetDeviceConfiguration(WindowId);
                systemInfoFile_ =
                    deviceConfiguration.GetConfigObject(ConfigObjectKeys.SystemInfoFile) as ICIPFile;

                if (systemInfoFile_ == null)
                {
                    var info = string.Format("Failed to get the system information file for device Id {0}", WindowId);
                    throw new LcException(ToString(), info);
                }
                return systemInfoFile_;
            }
        }
        #endregion

        #region Properties

        /// <summary>
        ///     Resolution in mm
        /// </summary>
        public string Resolution
        {
            get { return resolution_; }
            set
            {
                if (value.Equals(resolution_))
                {
                    return;
                }

                resolution_ = value;
                // SafetyDistance is notified because it is the computed property that reads the
                // resolution; ReflectiveSurfaces does not depend on it.
                OnPropertyChanged("SafetyDistance");
            }
        }
        /// <summary>
        ///     Distance from the transmitter to the receiver in mm
        /// </summary>
        public string DistanceTxToRx
        {
            get { return distanceTxToRx_; }
            set
            {
                if (value.Equals(distanceTxToRx_))
                {
                    return;
                }

                distanceTxToRx_ = value;
                // ReflectiveSurfaces is the property computed from this distance, so it is the one
                // notified.
                OnPropertyChanged("ReflectiveSurfaces");
            }
        }
        /// <summary>
        ///     Response time of Light Curtain in ms
        /// </summary>
        public string LightCurtainTime
        {
            get { return lightCurtainTime_; }
            set
            {
                if (value.Equals(lightCurtainTime_))
                {
                    return;
                }

                lightCurtainTime_ = value;
                // Recomputes the total from all four times; the TotalResponseTime setter then
                // raises notifications for the total and SafetyDistance.
                TotalResponseTime = UpdateTotalResponseTime();
            }
        }

        /// <summary>
        ///     Response time of Safety Relay in ms
        /// </summary>
        public string SafetyRelayTime
        {
            get { return safetyRelayTime_; }
            set
            {
                if (value.Equals(safetyRelayTime_))
                {
                    return;
                }

                safetyRelayTime_ = value;
                TotalResponseTime = UpdateTotalResponseTime();
            }
        }
        /// <summary>
        ///     Response time of Stop Relay in ms
        /// </summary>
        public string StopRelayTime
        {
            get { return stopRelayTime_; }
            set
            {
                if (value.Equals(stopRelayTime_))
                {
                    return;
                }

                stopRelayTime_ = value;
                TotalResponseTime = UpdateTotalResponseTime();
            }
        }

        /// <summary>
        ///     Response time of Machine Relay in ms
        /// </summary>
        public string MachineRelayTime
        {
            get { return machineRelayTime_; }
            set
            {
                if (value.Equals(machineRelayTime_))
                {
                    return;
                }

                machineRelayTime_ = value;
                TotalResponseTime = UpdateTotalResponseTime();
            }
        }

        public string TotalResponseTime
        {
            get
            {
                if (totalResponseTime_.HasValue)
                {
                    return totalResponseTime_.ToString();
                }
                return InvalidValue;
            }
            set
            {
                // Null comes from UpdateTotalResponseTime when a time is blank or unparsable; it
                // clears the total and notifies in every case.
                if (value == null)
                {
                    totalResponseTime_ = null;
                    OnPropertyChanged("TotalResponseTime");
                    OnPropertyChanged("SafetyDistance");
                }
                else
                {
                    var convertValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                    // Stores and notifies when the new value differs from the stored one or
                    // nothing is stored yet.
                    if (convertValue != totalResponseTime_ || !totalResponseTime_.HasValue)
                    {
                        totalResponseTime_ = convertValue;
                        OnPropertyChanged("TotalResponseTime");
                        OnPropertyChanged("SafetyDistance");
                    }
                }
            }
        }

        /// <summary>
        /// Applications
        /// False:Non-Industrial
        /// True:Industrial
        /// </summary>
        public bool IndustrialApplication
        {
            get { return industrialApplication_; }
            set
            {
                if (industrialApplication_!=value)
                {
                    industrialApplication_ = value;
                    OnPropertyChanged("SafetyDistance");
                }
            }
        }
        public bool TwoHand { get; private set; }
        public string SafetyDistance 
        {
            get
            {
                // Needs both a total and a resolution; Resolution is parsed with double.Parse,
                // which throws on text that is not a number.
                if (totalResponseTime_.HasValue && !string.IsNullOrWhiteSpace(Resolution))
                {
                    var distance = SafetyDistanceCalculation(IndustrialApplication, totalResponseTime_.Value, double.Parse(Resolution), Stroke, TwoHand);
                    // A result of zero means no formula applied to the given inputs, so it is
                    // shown as InvalidValue; any other result is formatted with the invariant
                    // culture.
                    return Math.Abs(distance)>0 ? distance.ToString(CultureInfo.InvariantCulture) : InvalidValue;
                }
                
                return InvalidValue;
            }
        }
        public bool Stroke { get; private set; }
        public string ReflectiveSurfaces
        {
            get
            {
                // A blank distance gives InvalidValue; otherwise the text is parsed with
                // double.Parse in the current culture and handed to ReflectiveSurfacesCalculation.
                return !string.IsNullOrWhiteSpace(DistanceTxToRx)
                    ? ReflectiveSurfacesCalculation(double.Parse(DistanceTxToRx))
                    : InvalidValue;
            }
        }
        #endregion

        /// <summary>
        /// Returns null unless all four times are filled in. Text that fails to parse also gives
        /// null.
        /// </summary>
        private string UpdateTotalResponseTime()
        {
            string totalResponseTime = null;
            if (!string.IsNullOrWhiteSpace(LightCurtainTime) &&
                        !string.IsNullOrWhiteSpace(SafetyRelayTime) &&
                        !string.IsNullOrWhiteSpace(StopRelayTime) &&
                        !string.IsNullOrWhiteSpace(MachineRelayTime))
            {

                double lightCurtain;
                double safetyRelay;
                double stopRelay;
                double machineRelay;
                // The times are parsed in the current culture, while the sum is written in the
                // invariant culture for the setter to read back.
                if (!double.TryParse(LightCurtainTime, out lightCurtain) ||
                    !double.TryParse(SafetyRelayTime, out safetyRelay) ||
                    !double.TryParse(StopRelayTime, out stopRelay) ||
                    !double.TryParse(MachineRelayTime, out machineRelay))
                {
                    return null;
                }
                var time = lightCurtain + safetyRelay + stopRelay + machineRelay;
                // Rounds the sum up to one decimal place: 10.04 + 5 + 3 + 2 = 20.04, times 10 is
                // 200.4, its ceiling 201, divided by 10 gives 20.1.
                time = Math.Ceiling(time*10)/10;
                totalResponseTime = time.ToString(CultureInfo.InvariantCulture);
            }
            return totalResponseTime;
        }

 
        /// <summary>
        /// Calculates safety distance
        /// </summary>
        /// <param name="isIndustrial">Industrial or not</param>
        /// <param name="totalResponseTime">total response time</param>
        /// <param name="resolution">resolution</param>
        /// <param name="isStroke">is Stroke</param>
        /// <param name="isTwoHand">is two hand</param>
        /// <returns></returns>
        private double SafetyDistanceCalculation(bool isIndustrial, double totalResponseTime, double resolution,
                                                 bool isStroke = false, bool isTwoHand = false)
        {
            // Stays zero when no branch matches, for example industrial with both stroke and
            // two-hand set, and SafetyDistance turns zero into InvalidValue.
            double safetyDistance = 0;
            if (isIndustrial && !isStroke && !isTwoHand)
            {
                #region S=1.6*T+8(D-14)  S<=501

                safetyDistance = IndustrialSafetyDistance(totalResponseTime, resolution, safetyDistance);

                #endregion
            }
            else if (isIndustrial && isStroke && !isTwoHand)
            {
                #region Stroke

                // Only resolutions from 14 to 30 get a stroke distance: 2T + 8(D - 14), with a
                // floor of 101 when D is 14 and 151 otherwise; T = 20, D = 20 gives 40 + 48 = 88,
                // raised to 151.
                if (resolution <= HandResolution && resolution >= FingerResolution)
                {
                    safetyDistance = ResponseTimes2*totalResponseTime + ResolutionTimes*(resolution - FingerResolution);
                    if (Math.Abs(resolution - FingerResolution) < 0.001)
                    {
                        safetyDistance = safetyDistance < IndDistance101 ? IndDistance101 : safetyDistance;
                    }
                    else if (resolution <= HandResolution)
                    {
                        safetyDistance = safetyDistance < IndStrokeNormalDistance151
                                             ? IndStrokeNormalDistance151
                                             : safetyDistance;
                    }
                    //else do nothing
                }
                #endregion
            }
            else if (isIndustrial && !isStroke && isTwoHand)
            {
                #region Two-hand

                // Any resolution from 14 upward uses 1.6T + 250; below 14 the distance stays zero.
                if (resolution >= FingerResolution)
                {
                    safetyDistance = ResponseTimes1_6*totalResponseTime + IndTwoHandDistance250;
                }
                #endregion
            }
            else if (!isIndustrial)
            {
                #region Non-Industrial
                safetyDistance = NotIndustrialSafetyDistance(totalResponseTime, resolution, safetyDistance);

                #endregion
            }
            // Rounds up to a whole millimetre, so 282.4 becomes 283.
            return Math.Ceiling(safetyDistance);
        }

        /// <summary>
        /// Above a resolution of 40 the distance is 1.6T + 850 (T = 20 gives 882). From 14 to 40 it
        /// first tries 1.6T + 8(D - 14); if that is 500 or less it switches to 2T + 8(D - 14)
        /// clamped to 101..501, otherwise the 1.6T value stands. T = 50, D = 30 gives 208, then 100
        /// + 128 = 228; T = 20, D = 14 gives 40, raised to 101; T = 300, D = 30 gives 608, kept.
        /// Below 14 the passed-in value is returned unchanged.
        /// </summary>
        private double IndustrialSafetyDistance(double totalResponseTime, double resolution, double safetyDistance)
        {
            if (resolution > Resolution70)
            {
                safetyDistance = ResponseTimes1_6*totalResponseTime + ReducedResolutionDistance850;
            }
            else
            {
                if (resolution > Resolution40 && resolution <= Resolution70)
                {
                    safetyDistance = ResponseTimes1_6*totalResponseTime + ReducedResolutionDistance850;
                }
                else
                {
                    //14<=Resolution<=40
                    if (resolution >= FingerResolution && resolution <= Resolution40)
                    {
                        safetyDistance = ResponseTimes1_6*totalResponseTime + ResolutionTimes*(resolution - FingerResolution);
                        if (safetyDistance <= 500)
                        {
                            safetyDistance = ResponseTimes2*totalResponseTime + ResolutionTimes*(resolution - FingerResolution);
                            if (safetyDistance > IndRegularResolutionMaxDistance501)
                            {
                                safetyDistance = IndRegularResolutionMaxDistance501;
                            }
                            if (safetyDistance < IndDistance101)
                            {
                                safetyDistance = IndDistance101;
                            }
                        }
                        //else do nothing
                    }
                    //else do nothing
                }
            }
            return safetyDistance;
        }

        /// <summary>
        /// From 14 to 40 the distance is 2T + 8(D - 14) + 75 with a floor of 176 (T = 20, D = 14
        /// gives 115, raised to 176); above 40 up to 70 it is 1.6T + 850; outside 14..70 the
        /// passed-in value is returned.
        /// </summary>
        private double NotIndustrialSafetyDistance(double totalResponseTime, double resolution, double safetyDistance)
        {
            if (resolution >= FingerResolution && resolution <= Resolution70)
            {
                if (resolution <= Resolution40)
                {
                    safetyDistance = ResponseTimes2*totalResponseTime + ResolutionTimes*(resolution - FingerResolution) + NoIndNeedDistance75;
                    safetyDistance = safetyDistance>NoIndDistance176 ? safetyDistance : NoIndDistance176;
                }
                else
                {
                    safetyDistance = ResponseTimes1_6*totalResponseTime + ReducedResolutionDistance850;
                }
            }
            return safetyDistance;
        }

        private string ReflectiveSurfacesCalculation(double distanceTxRx)
        {
            double reflectiveSurface;
            // Up to 3000 the result is a fixed 72; beyond that it is 0.024 times the distance.
            if (distanceTxRx<=DistanceFromTxToRx3000)
            {
                reflectiveSurface = MiniS2Distance72;
            }
            else
            {
                reflectiveSurface = distanceTxRx * S2DistanceUnit0_024;
            }
            // Truncates to one decimal, then rounds up to a whole number, so a fraction below 0.1
            // is dropped: 3100 gives about 74.4, rounded up to 75, while 3001 gives 72.024,
            // truncated to 72.0 and staying 72.
            return (Math.Ceiling(Math.Floor(reflectiveSurface * 10) / 10)).ToString(CultureInfo.InvariantCulture);
        }
    }
}
