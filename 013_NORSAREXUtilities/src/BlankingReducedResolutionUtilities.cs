/*
 * Computes a resulting resolution and a maximum object size as decimal lengths from the lens size
 * and lens pitch of a hardware resolution. Both public resolution overloads reduce their input to
 * a list of (reduced-resolution type, tolerance) pairs. The flag-only overload builds that list
 * straight from the flags. The zone overload sorts the given blanking zones, fills the lens gaps
 * around them with generated zones, and pairs each zone with its neighbour. The private overload
 * then turns each pair into a pitch amount, takes the largest and scales it as amount * pitch +
 * size. All members are static and hold no mutable state.
 */
namespace NORSAREX.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using NORSAREX.Device.Interfaces;
    using NORSAREX.Enums;

    using BlankingType = System.Tuple<NORSAREX.Enums.BlankingReducedResolutionEnum, int>;

    public static class BlankingReducedResolutionUtilities
    {
        /// <summary>
        /// Only ever read through Math.Abs, so each use adds 1 to a tolerance.
        /// </summary>
        private const Int32 ToleranceOne = -1;

        /// <summary>
        /// Tolerance given to the 2-1 reduced-mode entries; the 2-2 width below plays the same
        /// role.
        /// </summary>
        private const Int32 RRMO21ObjectWidth = 1;
        private const Int32 RRMO22ObjectWidth = 2;

        /// <summary>
        ///     Calculation Result Resolution
        /// </summary>
        /// <param name="hwResolution">HW Resolution</param>
        /// <param name="hasFixed">Has Fixed</param>
        /// <param name="hasRRMO21">Has RRM1 2-1</param>
        /// <param name="hasRRMO22">Has RRM1 2-2</param>
        /// <returns></returns>
        public static decimal CalculationResultingResolution(
            HwResolution hwResolution, bool hasFixed, bool hasRRMO21, bool hasRRMO22)
        {
            // The flags alone yield one or two pairs; no zone layout is involved.
            IEnumerable<BlankingType> blankingReducedResolutionTypes =
                GetBlankingReducedResolutionTypes(hasFixed, hasRRMO21, hasRRMO22);
            return CalculationResultingResolution(hwResolution, blankingReducedResolutionTypes);
        }

        private static IEnumerable<BlankingType>
            GetBlankingReducedResolutionTypes(bool hasFixed, bool hasRRMO21, bool hasRRMO22)
        {
            List<BlankingType> types = new List<BlankingType>();
            // A reduced mode is chosen only when exactly one of the two mode flags is set; both
            // set falls to the else branch, the same as neither. Example: hasFixed false,
            // hasRRMO21 true gives (ReducedResolutionModeType1, 1), which scores 2 + 1 = 3 and for
            // Finger resolves to 3 * 9.422 + 3.91 = 32.176.
            if (hasRRMO21 && !hasRRMO22) // Reduced Resolution Mode type 2-1 Object Minimum Size
            {
                types.Add(
                    new BlankingType(
                        hasFixed
                            ? BlankingReducedResolutionEnum.FixedWithMutingWith2I1
                            : BlankingReducedResolutionEnum.ReducedResolutionModeType1,
                        hasFixed ? RRMO21ObjectWidth + Math.Abs(ToleranceOne) : RRMO21ObjectWidth));
            }
            else if (!hasRRMO21 && hasRRMO22) // Reduced Resolution Mode type 2-2 Object Minimum Size
            {
                // Mirrors the 2-1 branch with a base tolerance of 2, or 3 with hasFixed.
                types.Add(
                    new BlankingType(
                        hasFixed
                            ? BlankingReducedResolutionEnum.FixedWithMutingWith2I2
                            : BlankingReducedResolutionEnum.ReducedResolutionModeType2,
                        hasFixed ? RRMO22ObjectWidth + Math.Abs(ToleranceOne) : RRMO22ObjectWidth));
            }
            else
            {
                // Without hasFixed this is (PureMode, 0), which scores 0, so the result is 0
                // unless another entry is added.
                types.Add(
                    new BlankingType(
                        hasFixed ? BlankingReducedResolutionEnum.Fixed : BlankingReducedResolutionEnum.PureMode,
                        hasFixed ? Math.Abs(ToleranceOne) : 0));
            }

            // Example: with hasFixed, FixedWithFixed with tolerance 2 scores 2 + 2 = 4, above the
            // 2.5 of the Fixed entry; for Finger that is 4 * 9.422 + 3.91 = 41.598.
            if (hasFixed)
            {
                types.Add(new BlankingType(BlankingReducedResolutionEnum.FixedWithFixed,
                    Math.Abs(ToleranceOne) + Math.Abs(ToleranceOne))); // +2
            }

            return types;
        }

        /// <summary>
        ///     Calculation Result Resolution
        /// </summary>
        /// <param name="hwResolution">HW Resolution</param>
        /// <param name="hasFixed">Has Fixed</param>
        /// <param name="hasRRMO21">Has RRM1 2-1</param>
        /// <param name="hasRRMO22">Has RRM1 2-2</param>
        /// <param name="firstLensNo">First Lens Number</param>
        /// <param name="lastLensNo">Last Lens Number</param>
        /// <param name="blankingZoneInfos">Blanking Zones</param>
        /// <returns></returns>
        public static decimal CalculationResultingResolution(HwResolution hwResolution, bool hasFixed, bool hasRRMO21,
            bool hasRRMO22, int firstLensNo, int lastLensNo, params BlankingZoneInfo[] blankingZoneInfos)
        {
            // ToList is needed because the pairing step indexes the zones and takes an
            // IReadOnlyList.
            List<BlankingZoneInfo> totalZones =
                SeparateAllZone(hasRRMO21, hasRRMO22, blankingZoneInfos, firstLensNo, lastLensNo).ToList();
            IEnumerable<BlankingType> blankingReducedResolutionTypes =
                GetBlankingReducedResolutionTypesByZones(totalZones, hasFixed, hasRRMO21, hasRRMO22);

            // An empty zone array, or a single zone that covers firstLensNo to lastLensNo, leaves
            // fewer than two zones, so no pairs are built and the result is 0.
            return CalculationResultingResolution(hwResolution, blankingReducedResolutionTypes);
        }

        /// <summary>
        /// Walks the zones in order of FirstLensBlanking with a cursor that starts at firstLensNo.
        /// It inserts a generated zone for each gap before a zone and for the tail after the last
        /// zone. Example: lenses 1 to 20 with one zone 5..10 give filler 1..4, the zone, then
        /// filler 11..20.
        /// </summary>
        private static IEnumerable<BlankingZoneInfo> SeparateAllZone(bool hasRRMO21, bool hasRRMO22,
            IEnumerable<BlankingZoneInfo> blankingZoneInfos, int firstLensNo, int lastLensNo)
        {
            List<BlankingZoneInfo> zones = new List<BlankingZoneInfo>();

            Int32 tempFirstLensNo = firstLensNo;

            // OrderBy is stable, so zones with equal start lenses keep their input order.
            List<BlankingZoneInfo> blankingZones =
                blankingZoneInfos.OrderBy(b => b.FirstLensBlanking).ToList();

            for (int i = 0; i < blankingZones.Count; i++)
            {
                BlankingZoneInfo zone = blankingZones[i];

                // No filler is added when a zone starts at or before the cursor, which is the case
                // for touching or overlapping zones.
                if (tempFirstLensNo < zone.FirstLensBlanking)
                {
                    // A filler's BlankingZoneIndex is its position in the output list, while the
                    // given zones keep their own indices.
                    BlankingZoneInfo beforeZone = CreatePureBlankingZone(hasRRMO21, hasRRMO22, zones.Count,
                        tempFirstLensNo, zone.FirstLensBlanking - 1);
                    zones.Add(beforeZone);
                }

                zones.Add(zone);

                // The cursor always comes from the latest zone's last lens, so a zone that ends
                // earlier than the one before it moves the cursor back.
                tempFirstLensNo = zone.LastLensBlanking + 1;

                // A trailing pure zone is added after the last zone only when lenses remain
                // between it and lastLensNo.
                if (i == blankingZones.Count - 1 && tempFirstLensNo <= lastLensNo)
                {
                    BlankingZoneInfo lastZone = CreatePureBlankingZone(hasRRMO21, hasRRMO22, zones.Count,
                        tempFirstLensNo, lastLensNo);

                    zones.Add(lastZone);
                }
            }

            return zones;
        }

        /// <summary>
        /// A filler's type and tolerance depend only on the mode flags. With exactly one flag set
        /// it is ReducedResolutionModeType2 with tolerance 1 or 2; with neither or both set it is
        /// NoBlanking with 0.
        /// </summary>
        private static BlankingZoneInfo CreatePureBlankingZone(bool hasRRMO21, bool hasRRMO22,
            int zoneIndex, int startLensNo, int lastLensNo)
        {
            Tuple<BlankingEnum, int> type = GetRRMO2TypeAndBeam(hasRRMO21, hasRRMO22);

            BlankingZoneInfo beforeZone = new BlankingZoneInfo
            {
                BlankingZoneIndex = zoneIndex,
                FirstLensBlanking = startLensNo,
                LastLensBlanking = lastLensNo,
                BlankingType = type.Item1,
                BeamTolerance = type.Item2
            };

            return beforeZone;
        }

        /// <summary>
        /// Builds one entry per adjacent pair, so n zones give n - 1 entries. Each type is the
        /// bitwise OR of the two converted types, and each tolerance is the sum of the absolute
        /// tolerances. Example: a filler with tolerance 1 beside a zone with BeamTolerance -1 gives
        /// 1 + 1 = 2.
        /// </summary>
        private static IEnumerable<BlankingType> GetBlankingReducedResolutionTypesByZones(
            IReadOnlyList<BlankingZoneInfo> totalZones, bool hasFixed, bool hasRRMO21, bool hasRRMO22)
        {
            List<BlankingType> types = new List<BlankingType>();

            for (Int32 i = 0; i < totalZones.Count - 1; i++)
            {
                BlankingZoneInfo prevZone = totalZones[i];
                BlankingZoneInfo nextZone = totalZones[i + 1];

                types.Add
                (
                    new BlankingType
                    (
                        ConvertToBlankingReducedResolution(prevZone.BlankingType, hasFixed, hasRRMO21, hasRRMO22) |
                        ConvertToBlankingReducedResolution(nextZone.BlankingType, hasFixed, hasRRMO21, hasRRMO22),

                        Math.Abs(prevZone.BeamTolerance) + Math.Abs(nextZone.BeamTolerance)
                    )
                );
            }

            return types;
        }

        /// <summary>
        /// Maps a zone's blanking type into the reduced-resolution enum. The Fixed types depend on
        /// hasFixed, and a ReducedResolutionModeType2 zone is resolved again from the current mode
        /// flags. Any type not listed, NoBlanking included, becomes PureMode.
        /// </summary>
        private static BlankingReducedResolutionEnum ConvertToBlankingReducedResolution(BlankingEnum type,
            bool hasFixed, bool hasRRMO21, bool hasRRMO22)
        {
            switch (type)
            {
                case BlankingEnum.Fixed:
                case BlankingEnum.FixedZoneMuting:
                    return hasFixed
                        ? BlankingReducedResolutionEnum.FixedWithFixed
                        : BlankingReducedResolutionEnum.PureMode;
                case BlankingEnum.FixedWithZoneMutingWith2I1:
                    return BlankingReducedResolutionEnum.FixedZoneMutingWith2I1;
                case BlankingEnum.FixedWithZoneMutingWith2I2:
                    return BlankingReducedResolutionEnum.FixedZoneMutingWith2I2;
                case BlankingEnum.DualZoneMuting:
                    return BlankingReducedResolutionEnum.DualZoneMuting;
                case BlankingEnum.ReducedResolutionModeType2:

                    // With neither flag set, a reduced-mode zone counts as pure.
                    if (!hasRRMO21 && !hasRRMO22)
                    {
                        return BlankingReducedResolutionEnum.PureMode;
                    }

                    // The beam is 1 for 2-1 only and 2 for 2-2 only, which selects Type1 or Type2
                    // below.
                    Int32 reduceBeam = GetRRMO2TypeAndBeam(hasRRMO21, hasRRMO22).Item2;

                    // This is reached when both flags are set, since GetRRMO2TypeAndBeam gives 0
                    // for that case.
                    if (reduceBeam == 0)
                    {
                        return BlankingReducedResolutionEnum.PureMode;
                    }

                    return reduceBeam == 1
                        ? BlankingReducedResolutionEnum.ReducedResolutionModeType1
                        : BlankingReducedResolutionEnum.ReducedResolutionModeType2;
                default:
                    return BlankingReducedResolutionEnum.PureMode;
            }
        }

        private static Tuple<BlankingEnum, int> GetRRMO2TypeAndBeam(bool hasRRMO21, bool hasRRMO22)
        {
            // Neither flag set and both flags set are treated alike, as no reduced mode.
            BlankingEnum type = hasRRMO21 && hasRRMO22 || !hasRRMO21 && !hasRRMO22
                ? BlankingEnum.NoBlanking
                : BlankingEnum.ReducedResolutionModeType2;

            int beam;

            if (hasRRMO21 && hasRRMO22 || !hasRRMO21 && !hasRRMO22)
            {
                beam = 0;
            }
            else
            {
                // Example: hasRRMO21 alone gives (ReducedResolutionModeType2, 1); hasRRMO22 alone
                // gives (ReducedResolutionModeType2, 2).
                beam = hasRRMO21 ? 1 : 2;
            }


            return new Tuple<BlankingEnum, int>(type, beam);
        }

        /// <summary>
        ///     Calculation Object Maximum Size
        /// </summary>
        /// <param name="hwResolution">HW Resolution</param>
        /// <param name="objectWidth">Object Minimum Size</param>
        /// <returns>Object Maximum Size</returns>
        public static decimal CalculationObjectMaxSize(HwResolution hwResolution, int objectWidth)
        {
            decimal lensSize = GetLensSize(hwResolution);
            decimal lensPitch = GetLensPitch(hwResolution);

            // Example: Hand with objectWidth 2 gives 2 * 18.844 - 5.7 = 31.988.
            return objectWidth * lensPitch - lensSize;
        }

        private static decimal CalculationResultingResolution(HwResolution hwResolution,
            IEnumerable<BlankingType> blankingReducedResolutionType)
        {
            decimal lensSize = GetLensSize(hwResolution);
            decimal lensPitch = GetLensPitch(hwResolution);
            decimal maxPitchAmount = GetMaxPitchAmount(blankingReducedResolutionType);
            // A zero amount returns 0 rather than the bare lens size; otherwise, for example, an
            // amount of 2.5 with Hand gives 2.5 * 18.844 + 5.7 = 52.81.
            return maxPitchAmount == 0 ? 0 : maxPitchAmount * lensPitch + lensSize;
        }

        private static decimal GetMaxPitchAmount(IEnumerable<BlankingType> blankingReducedResolutionTypes)
        {
            // Appending 0 keeps Max from throwing on an empty sequence and sets a floor of 0 on
            // the result.
            return blankingReducedResolutionTypes.Select(GetSingleZonePitchAmount).Concat(new[] { 0m }).Max();
        }

        private static decimal GetSingleZonePitchAmount(BlankingType blankingReducedResolutionType)
        {
            BlankingReducedResolutionEnum type = blankingReducedResolutionType.Item1;
            Int32 tolerance = blankingReducedResolutionType.Item2;

            // Pure and no-blanking entries score 0 whatever their tolerance.
            if (type == BlankingReducedResolutionEnum.NoBlanking || type == BlankingReducedResolutionEnum.PureMode)
            {
                return 0;
            }

            // Each type has a base of 1.5, 2 or 1, and the absolute tolerance is added to it. Any
            // type not listed scores 0.
            switch (type)
            {
                case BlankingReducedResolutionEnum.Fixed:
                case BlankingReducedResolutionEnum.FixedZoneMuting:

                    // Example: Fixed with tolerance 1 scores 1.5 + 1 = 2.5.
                    return 1.5m + Math.Abs(tolerance);
                case BlankingReducedResolutionEnum.FixedWithFixed:
                case BlankingReducedResolutionEnum.FixedWithFixedZoneMuting:
                case BlankingReducedResolutionEnum.ReducedResolutionModeType1WithFixed:

                    return 2 + Math.Abs(tolerance);
                case BlankingReducedResolutionEnum.DualZoneMuting:
                case BlankingReducedResolutionEnum.DualZoneMutingFixed:
                case BlankingReducedResolutionEnum.DualZoneMutingReducedResolutionModeType2:
                case BlankingReducedResolutionEnum.DualZoneMutingERCB2:

                    return 1 + Math.Abs(tolerance);
                case BlankingReducedResolutionEnum.DualZoneMutingOsso:
                case BlankingReducedResolutionEnum.DualZoneMutingOssoSwitching:
                case BlankingReducedResolutionEnum.DualZoneMutingOssoWithFixed:
                case BlankingReducedResolutionEnum.DualZoneMutingOssoSwitchingWithFixed:
                case BlankingReducedResolutionEnum.DualZoneMutingOssoWithRrm2:
                case BlankingReducedResolutionEnum.DualZoneMutingOssoSwitchingWithRrm2:

                    return 1 + Math.Abs(tolerance);
                case BlankingReducedResolutionEnum.DualZoneMutingErc:
                case BlankingReducedResolutionEnum.DualZoneMutingErcWithFixed:
                case BlankingReducedResolutionEnum.DualZoneMutingErcWithRrm2:
                case BlankingReducedResolutionEnum.DualZoneMutingErcSwitching:
                case BlankingReducedResolutionEnum.DualZoneMutingErcSwitchingWithFixed:
                case BlankingReducedResolutionEnum.DualZoneMutingErcSwitchingWithRrm2:

                    return 1 + Math.Abs(tolerance);
                case BlankingReducedResolutionEnum.ReducedResolutionModeType1:
                case BlankingReducedResolutionEnum.ReducedResolutionModeType2:
                case BlankingReducedResolutionEnum.ReducedResolutionModeType3:
                case BlankingReducedResolutionEnum.ReducedResolutionModeType1WithoutFixed:

                    return 2 + Math.Abs(tolerance);
                default:
                    return 0;
            }
        }

        private static decimal GetLensSize(HwResolution hwResolution)
        {
            // Any value other than Finger uses the hand constants; GetLensPitch below does the
            // same.
            return hwResolution.Equals(HwResolution.Finger) ? LensSizeFinger : LensSizeHand;
        }

        private static decimal GetLensPitch(HwResolution hwResolution)
        {
            return hwResolution.Equals(HwResolution.Finger) ? LensPitchFinger : LensPitchHand;
        }

        private static readonly decimal LensSizeFinger = 3.91m;
        private static readonly decimal LensPitchFinger = 9.422m;
        private static readonly decimal LensSizeHand = 5.7m;
        private static readonly decimal LensPitchHand = 18.844m;
        private static readonly decimal FixedWithNoBlankingAmount = 1.5m;
        private static readonly decimal FixedWithFixedAmount = 2m;
        private static readonly decimal PureRRMO2Amount = 1m;
    }
}
