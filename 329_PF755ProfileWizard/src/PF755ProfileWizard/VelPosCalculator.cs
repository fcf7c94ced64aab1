/*
 * Builds the velocity and position curves that a preview graph shows for one profile step, as a
 * chain of constant-acceleration segments (PointsList). DoCalculations seeds the chain with a
 * segment that carries the previous step's end velocity. Then, depending on step type and action,
 * it appends ramp and hold segments and runs up to six passes. Each pass tests the final position
 * against the step's target and then lengthens the hold, lowers its speed, or appends a new ramp.
 * After each change, positions are pushed forward through the later segments. Closing segments are
 * appended, and the chain is split by step part into point lists for plotting.
 */
using System.Collections.Generic;
using System.Drawing;
using static System.Math;
using System;

namespace PF755ProfileWizard
{
	/// <summary>
	/// An instance can be reused: each DoCalculations call rebuilds the segment chain from scratch.
	/// </summary>
	public class VelPosCalculator
	{
		private IProfileSteps m_AllSteps;
		private IProfileStep m_EvaluateStep;
		
		/// <summary>
		/// The step velocity's magnitude converted by VelocityToGraph, once with a positive and
		/// once with a negative sign; Add_ToSpeed picks one depending on which side of the current
		/// end position the target lies.
		/// </summary>
		private double m_SpeedPositive;
		private double m_SpeedNegative;
		
		/// <summary>
		/// Ordered segment chain. Index 0 is always the PreviousStep seed, and after
		/// PushNewPositionThroughToEnd each segment starts where the one before it ends.
		/// </summary>
		private List<PointsList> m_AllPoints;
		/// <summary>
		/// The HoldToNext segment appended most recently; the iteration lengthens it or lowers its
		/// speed.
		/// </summary>
		private PointsList m_PointInEvaluation;
		
		public VelPosCalculator(IProfileSteps allSteps, IProfileStep evaluateStep)
		{
			m_AllSteps = allSteps;
			m_EvaluateStep = evaluateStep;
		}
		
		/// <summary>
		/// Returns false when six passes do not bring the final position within 0.006 of the
		/// target; the plot lists are still built from the segments that exist at that point.
		/// UsedVelocity is the hold speed chosen last, or 0 when no calculation branch applies.
		/// </summary>
		public bool DoCalculations(out List<List<PointF>> VelocityValues, out List<List<PointF>> PositionValues, out double UsedVelocity)
		{
			VelocityValues = null;
			PositionValues = null;
			UsedVelocity = 0;
			
			bool worked = true;
			
			m_SpeedPositive = m_EvaluateStep.VelocityToGraph(Abs(m_EvaluateStep.Velocity));
			m_SpeedNegative = m_EvaluateStep.VelocityToGraph(-Abs(m_EvaluateStep.Velocity));
			
			CreateInitial_PrevStep();
			
			// Speed steps and position steps that blend at position keep moving at speed. Position
			// steps that step to next or wait on a digital input ramp down to zero. Any other type
			// or action leaves only the seed segment, and worked stays true.
			switch (m_EvaluateStep.StepType)
			{
				case StepTypeEnums.Speed:
				{
					worked = DoCalculations_VelEndBlend(out UsedVelocity);
					break;
				}
					
				case StepTypeEnums.Position_Abs:
				case StepTypeEnums.Position_Incr:
				{
					switch (m_EvaluateStep.StepAction)
					{
						case StepActionEnums.Psn_Blend:
						{
							worked = DoCalculations_VelEndBlend(out UsedVelocity);
							break;
						}
							
						case StepActionEnums.Step_To_Next:
						case StepActionEnums.Wait_DigIn:
						{
							worked = DoCalculations_PosWithStop(out UsedVelocity);
							break;
						}
					}
					
					break;
				}
			}
			
			// Must run before the plot lists are built, because it can change a hold's duration.
			FixZeroTotalTime();
			
			PopulateVelocityValues(out VelocityValues);
			PopulatePositionValues(out PositionValues);
			return worked;
		}
		
		/// <summary>
		/// If all segments together last under 0.001 s, the first HoldToNext segment is given 10 s
		/// so the graph has a nonzero time span. With no hold segment, nothing changes.
		/// </summary>
		private void FixZeroTotalTime()
		{
			double totalTime = 0;
			PointsList altDwellAdj = null;
			foreach (var point in m_AllPoints)
			{
				totalTime += point.EndTime;
				if (altDwellAdj == null && point.StepPart == StepInfo.IntraStepParts.HoldToNext)
				{
					altDwellAdj = point;
				}
			}
			
			if (totalTime < 0.001)
			{
				if (altDwellAdj != null)
				{
					altDwellAdj.EndTime = 10;
				}
			}
		}
		
		/// <summary>
		/// Result of TestPositionEnd, which also selects the action for the next pass;
		/// CorrectPosition ends the loop.
		/// </summary>
		private enum HitEndCondition
		{
			CorrectPosition = 1,
			ExpandCurrentStepSpeed,
			ShrinkCurrentStepSpeed,
			AddNewToStepSpeed
		}
		
		/// <summary>
		/// Each pass acts on the last result, re-chains positions, and retests; the first pass
		/// always adds a ramp and a hold. Example with factor 1: a ramp from 0 to 30 at slope 30
		/// ends at position 15. With a target of 100, Expand adds 85/30 s to the hold, and the next
		/// test returns CorrectPosition.
		/// </summary>
		private bool DoCalculations_VelEndBlend(out double UsedVelocity)
		{
			bool worked = true;
			int location = 0;
			UsedVelocity = 0;
			
			HitEndCondition latestResult = HitEndCondition.AddNewToStepSpeed;
			do
			{
				switch (latestResult)
				{
					case HitEndCondition.AddNewToStepSpeed:
					{
						Add_ToSpeed(out UsedVelocity);
						break;
					}
						
					case HitEndCondition.ExpandCurrentStepSpeed:
					{
						ExpandStepTime_ToMeetEndPosition();
						break;
					}
						
					case HitEndCondition.ShrinkCurrentStepSpeed:
					{
						ShrinkEvaluatedPointVel(out UsedVelocity);
						break;
					}
				}
				
				// Starts from the end of the segment two places before the hold, which lies before
				// the newly added ramps, so their recomputed start positions flow into the hold
				// and any ramp-down.
				PushNewPositionThroughToEnd(m_AllPoints.IndexOf(m_PointInEvaluation) - 2);
				latestResult = TestPositionEnd();
				location++;
			}
			while (location < 6 && latestResult != HitEndCondition.CorrectPosition);
			
			if (location >= 6)
			{
				worked = false;
			}
			
			// Zero-length ramp-down and dwell segments give the output the same step-part groups
			// as a move that stops.
			AddEmptyRampDown();
			AddEmptyDwell();
			AddNextStep();
			
			return worked;
		}
		
		/// <summary>
		/// Same iteration as DoCalculations_VelEndBlend, except that each added speed section ends
		/// with a ramp down to zero, and the step's dwell time is appended after the loop.
		/// </summary>
		private bool DoCalculations_PosWithStop(out double UsedVelocity)
		{
			bool worked = true;
			int location = 0;
			UsedVelocity = 0;
			
			HitEndCondition latestResult = HitEndCondition.AddNewToStepSpeed;
			do
			{
				switch (latestResult)
				{
					case HitEndCondition.AddNewToStepSpeed:
					{
						Add_ToSpeed_To0(out UsedVelocity);
						break;
					}
						
					case HitEndCondition.ExpandCurrentStepSpeed:
					{
						ExpandStepTime_ToMeetEndPosition();
						break;
					}
						
					case HitEndCondition.ShrinkCurrentStepSpeed:
					{
						ShrinkEvaluatedPointVel(out UsedVelocity);
						break;
					}
				}
				
				PushNewPositionThroughToEnd(m_AllPoints.IndexOf(m_PointInEvaluation) - 2);
				latestResult = TestPositionEnd();
				location++;
			}
			while (location < 6 && latestResult != HitEndCondition.CorrectPosition);
			
			if (location >= 6)
			{
				worked = false;
			}
			
			AddDwell();
			AddNextStep();
			
			return worked;
		}
		
		/// <summary>
		/// Splits the chain into one list per run of consecutive segments with the same StepPart;
		/// time restarts at 0 in each list. Only the first segment of a list contributes its start
		/// point, so points at the joins are not duplicated.
		/// </summary>
		private void PopulatePositionValues(out List<List<PointF>> PositionValues)
		{
			PositionValues = new List<List<PointF>>();
			
			List<PointF> thisList = new List<PointF>();
			
			int location = 0;
			
			PointsList nextPoint;
			// m_AllPoints always holds the seed segment, so index 0 exists.
			PointsList previousPoint = m_AllPoints[0];
			bool include0Time = true;
			double timeOffset = 0;
			while (location < m_AllPoints.Count)
			{
				nextPoint = m_AllPoints[location++];
				
				if (nextPoint.StepPart != previousPoint.StepPart)
				{
					PositionValues.Add(thisList);
					thisList = new List<PointF>();
					include0Time = true;
					timeOffset = 0;
				}
				
				thisList.AddRange(nextPoint.GetPositionPoints(include0Time, timeOffset));
				timeOffset += nextPoint.EndTime;
				include0Time = false;
				
				previousPoint = nextPoint;
			}
			
			PositionValues.Add(thisList);
		}
		
		/// <summary>
		/// Same grouping as PopulatePositionValues, but each segment adds only its end point, since
		/// velocity is linear within a segment. Example: RampUp segments of 1 s and 0.5 s give (0,
		/// v0), (1, v1), (1.5, v2) in one list.
		/// </summary>
		private void PopulateVelocityValues(out List<List<PointF>> VelocityValues)
		{
			VelocityValues = new List<List<PointF>>();
			
			List<PointF> thisList = new List<PointF>();
			
			int location = 0;
			
			PointsList nextPoint;
			PointsList previousPoint = m_AllPoints[0];
			bool include0Time = true;
			double timeOffset = 0;
			while (location < m_AllPoints.Count)
			{
				nextPoint = m_AllPoints[location++];
				
				if (nextPoint.StepPart != previousPoint.StepPart)
				{
					VelocityValues.Add(thisList);
					thisList = new List<PointF>();
					include0Time = true;
					timeOffset = 0;
				}
				
				thisList.AddRange(nextPoint.GetVelocityPoints(include0Time, timeOffset));
				timeOffset += nextPoint.EndTime;
				include0Time = false;
				
				previousPoint = nextPoint;
			}
			
			VelocityValues.Add(thisList);
		}
		
		/// <summary>
		/// Lengthens the hold so the chain ends at the target when travelling at the hold's speed:
		/// added time = remaining distance / (velocity × VelToPosConvert). Example: end 15, target
		/// 100, speed 30, factor 1 gives 85/30 ≈ 2.83 s. A negative time leaves the hold unchanged.
		/// </summary>
		private void ExpandStepTime_ToMeetEndPosition()
		{
			double finalPosition = m_AllPoints[m_AllPoints.Count - 1].EndPosition;
			double targetPosition = m_EvaluateStep.Value_Graph;
			double velocity = m_PointInEvaluation.StartVelocity * m_PointInEvaluation.VelToPosConvert;
			double additionalTime = (targetPosition - finalPosition) / velocity;
			
			if (additionalTime < 0)
			{
				return;
			}
			
			m_PointInEvaluation.EndTime += additionalTime;
		}
		
		/// <summary>
		/// Each StartPosition assignment recomputes that segment's EndPosition, so positions
		/// cascade down the chain. The segment at indexOfAdjusted itself is only read.
		/// </summary>
		private void PushNewPositionThroughToEnd(int indexOfAdjusted)
		{
			double thisStartPosition = m_AllPoints[indexOfAdjusted++].EndPosition;
			while (indexOfAdjusted < m_AllPoints.Count)
			{
				var thisPoint = m_AllPoints[indexOfAdjusted++];
				thisPoint.StartPosition = thisStartPosition;
				thisStartPosition = thisPoint.EndPosition;
			}
		}
		
		/// <summary>
		/// 0.006 serves as the zero threshold for positions and times. If the hold is moving toward
		/// the target, more hold time is enough. Otherwise the move overshoots: speed is lowered
		/// when a ramp next to the hold has time left to shrink, and if not, a new speed section is
		/// appended.
		/// </summary>
		private HitEndCondition TestPositionEnd()
		{
			double finalPosition = m_AllPoints[m_AllPoints.Count - 1].EndPosition;
			double targetPosition = m_EvaluateStep.Value_Graph;
			
			double finalVelocity = m_PointInEvaluation.EndVelocity;
			
			double errorAmount = targetPosition - finalPosition;
			
			if (Abs(errorAmount) < 0.006)
			{
				return HitEndCondition.CorrectPosition;
			}
			
			// Same sign means the target still lies ahead in the direction of travel. A zero hold
			// speed gives sign 0 and never matches here.
			if (Math.Sign(errorAmount) == Math.Sign(finalVelocity))
			{
				return HitEndCondition.ExpandCurrentStepSpeed;
			}
			
			int locationInEvaluation = m_AllPoints.IndexOf(m_PointInEvaluation);
			
			// The hold is last (no ramp-down yet, as in the speed-blend path), and the ramp before
			// it still has duration.
			if (locationInEvaluation == m_AllPoints.Count - 1 && m_AllPoints[locationInEvaluation - 1].EndTime > 0.006)
			{
				return HitEndCondition.ShrinkCurrentStepSpeed;
			}
			
			if (locationInEvaluation > 0 && locationInEvaluation < m_AllPoints.Count - 1)
			{
				// Slopes of opposite sign around the hold mean accelerating then decelerating, a
				// peak that ShrinkEvaluatedPointVel can lower.
				if (Math.Abs(Math.Sign(m_AllPoints[locationInEvaluation - 1].LinearCoef) - Math.Sign(m_AllPoints[locationInEvaluation + 1].LinearCoef)) == 2)
				{
					if (m_AllPoints[locationInEvaluation - 1].EndTime > 0.006 || m_AllPoints[locationInEvaluation + 1].EndTime > 0.006)
					{
						return HitEndCondition.ShrinkCurrentStepSpeed;
					}
				}
			}
			
			return HitEndCondition.AddNewToStepSpeed;
		}
		
		/// <summary>
		/// Replaces any earlier chain. Without a previous step, the seed velocity is 0.
		/// </summary>
		private void CreateInitial_PrevStep()
		{
			m_AllPoints = new List<PointsList>();
			
			double thisVelocity = 0;
			
			if (m_EvaluateStep.PrevStep != null)
			{
				thisVelocity = m_EvaluateStep.PrevStep.EndVelocity;
			}
			
			double prevTime = 0;
			// For an absolute step-to-next move whose target is within 0.006 of zero, 10 is passed
			// as the constructor's second argument, which is the segment's start position.
			if (m_EvaluateStep.StepType == StepTypeEnums.Position_Abs && m_EvaluateStep.StepAction == StepActionEnums.Step_To_Next && Abs(m_EvaluateStep.Value_Graph) < 0.006)
			{
				prevTime = 10;
			}
			
			// Zero slope and zero duration, so the seed's end velocity equals thisVelocity.
			var newPoint = new PointsList(thisVelocity, prevTime, StepInfo.IntraStepParts.PreviousStep, 0, 0, m_AllSteps);
			m_AllPoints.Add(newPoint);
		}
		
		/// <summary>
		/// Appends a constant-velocity segment, lasting the step's graphed dwell time, where the
		/// chain ends.
		/// </summary>
		private void AddDwell()
		{
			PointsList lastPoint = m_AllPoints[m_AllPoints.Count - 1];
			PointsList newPoint = new PointsList(lastPoint.EndVelocity, lastPoint.EndPosition, StepInfo.IntraStepParts.Dwell, 0, m_EvaluateStep.Dwell_Graph, m_AllSteps);
			m_AllPoints.Add(newPoint);
		}
		
		private void AddEmptyDwell()
		{
			PointsList lastPoint = m_AllPoints[m_AllPoints.Count - 1];
			PointsList newPoint = new PointsList(lastPoint.EndVelocity, lastPoint.EndPosition, StepInfo.IntraStepParts.Dwell, 0, 0, m_AllSteps);
			m_AllPoints.Add(newPoint);
		}
		
		private void AddEmptyRampDown()
		{
			PointsList lastPoint = m_AllPoints[m_AllPoints.Count - 1];
			PointsList newPoint = new PointsList(lastPoint.EndVelocity, lastPoint.EndPosition, StepInfo.IntraStepParts.RampDown, 0, 0, m_AllSteps);
			m_AllPoints.Add(newPoint);
		}
		
		private void AddNextStep()
		{
			PointsList lastPoint = m_AllPoints[m_AllPoints.Count - 1];
			PointsList newPoint = new PointsList(lastPoint.EndVelocity, lastPoint.EndPosition, StepInfo.IntraStepParts.NextStep, 0, 0, m_AllSteps);
			m_AllPoints.Add(newPoint);
		}
		
		/// <summary>
		/// Appends speed segments from the chain's current end: an optional ramp to zero when the
		/// direction reverses, a ramp to the signed step speed, and a zero-length hold that becomes
		/// m_PointInEvaluation. Slope is MaxSpeed divided by the graphed accel or decel time.
		/// Example: MaxSpeed 60 and accel 2 s give slope 30, so 0 to 30 takes 1 s and covers 15 at
		/// factor 1.
		/// </summary>
		private void Add_ToSpeed(out double UsedVelocity)
		{
			UsedVelocity = 0;
			
			PointsList newPoint;
			
			PointsList lastExistingPoint = m_AllPoints[0];
			int lastExistingLocation = 0;
			// Skips the leading PreviousStep seed; the break ends the loop at the list end when
			// only the seed exists.
			while (lastExistingPoint.StepPart == StepInfo.IntraStepParts.PreviousStep)
			{
				if (lastExistingLocation >= m_AllPoints.Count)
				{
					break;
				}
				
				lastExistingPoint = m_AllPoints[lastExistingLocation++];
			}
			
			// On later passes, segments added by earlier passes are relabelled RampUp, so only the
			// newest hold is graphed as HoldToNext.
			while (lastExistingLocation < m_AllPoints.Count)
			{
				lastExistingPoint = m_AllPoints[lastExistingLocation++];
				lastExistingPoint.StepPart = StepInfo.IntraStepParts.RampUp;
			}
			
			lastExistingPoint = m_AllPoints[m_AllPoints.Count - 1];
			
			double startPosition = lastExistingPoint.EndPosition;
			double startingVelocity = lastExistingPoint.EndVelocity;
			double targetVelocity = 0;
			
			double accelDecelRate = 0;
			
			// Direction comes from where the target lies relative to the current end position, not
			// from the sign of the step velocity.
			if (m_EvaluateStep.Value_Graph < startPosition)
			{
				targetVelocity = m_SpeedNegative;
			}
			else
			{
				targetVelocity = m_SpeedPositive;
			}
			
			UsedVelocity = targetVelocity;
			
			// Speeding up uses the accel time; slowing down or holding equal speed uses the decel
			// time.
			if (Abs(startingVelocity) < Abs(targetVelocity))
			{
				accelDecelRate = m_EvaluateStep.AccelTime_Graph;
			}
			else
			{
				accelDecelRate = m_EvaluateStep.DecelTime_Graph;
			}
			
			// Start and target speeds have opposite signs, so the chain first decelerates to zero
			// at the decel rate and then ramps from zero.
			if (Abs(Math.Sign(startingVelocity) - Math.Sign(targetVelocity)) == 2)
			{
				newPoint = new PointsList(startingVelocity, 0, startPosition, StepInfo.IntraStepParts.RampUp, m_AllSteps.MaxSpeed / m_EvaluateStep.DecelTime_Graph, m_AllSteps);
				startingVelocity = 0;
				startPosition = newPoint.EndPosition;
				m_AllPoints.Add(newPoint);
			}
			
			newPoint = new PointsList(startingVelocity, targetVelocity, startPosition, StepInfo.IntraStepParts.RampUp, m_AllSteps.MaxSpeed / accelDecelRate, m_AllSteps);
			startingVelocity = newPoint.EndVelocity;
			startPosition = newPoint.EndPosition;
			m_AllPoints.Add(newPoint);
			
			// The hold starts with zero duration; ExpandStepTime_ToMeetEndPosition later gives it
			// time.
			newPoint = new PointsList(startingVelocity, startPosition, StepInfo.IntraStepParts.HoldToNext, 0, 0, m_AllSteps);
			startPosition = newPoint.EndPosition;
			m_PointInEvaluation = newPoint;
			
			m_AllPoints.Add(newPoint);
		}
		
		/// <summary>
		/// Like Add_ToSpeed, but after reversing through zero the ramp back up uses the accel time.
		/// A ramp from the hold speed down to zero, at the decel rate, is appended after the hold.
		/// </summary>
		private void Add_ToSpeed_To0(out double UsedVelocity)
		{
			UsedVelocity = 0;
			
			PointsList newPoint;
			
			PointsList lastExistingPoint = m_AllPoints[0];
			int lastExistingLocation = 0;
			while (lastExistingPoint.StepPart == StepInfo.IntraStepParts.PreviousStep)
			{
				if (lastExistingLocation >= m_AllPoints.Count)
				{
					break;
				}
				lastExistingPoint = m_AllPoints[lastExistingLocation++];
			}
			
			while (lastExistingLocation < m_AllPoints.Count)
			{
				lastExistingPoint = m_AllPoints[lastExistingLocation++];
				lastExistingPoint.StepPart = StepInfo.IntraStepParts.RampUp;
			}
			
			lastExistingPoint = m_AllPoints[m_AllPoints.Count - 1];
			
			double startPosition = lastExistingPoint.EndPosition;
			double startingVelocity = lastExistingPoint.EndVelocity;
			double targetVelocity = 0;
			
			double accelDecelRate = 0;
			
			if (m_EvaluateStep.Value_Graph < startPosition)
			{
				targetVelocity = m_SpeedNegative;
			}
			else
			{
				targetVelocity = m_SpeedPositive;
			}
			
			UsedVelocity = targetVelocity;
			
			if (Abs(startingVelocity) < Abs(targetVelocity))
			{
				accelDecelRate = m_EvaluateStep.AccelTime_Graph;
			}
			else
			{
				accelDecelRate = m_EvaluateStep.DecelTime_Graph;
			}
			
			if (Abs(Math.Sign(startingVelocity) - Math.Sign(targetVelocity)) == 2)
			{
				newPoint = new PointsList(startingVelocity, 0, startPosition, StepInfo.IntraStepParts.RampUp, m_AllSteps.MaxSpeed / m_EvaluateStep.DecelTime_Graph, m_AllSteps);
				startingVelocity = 0;
				startPosition = newPoint.EndPosition;
				m_AllPoints.Add(newPoint);
				accelDecelRate = m_EvaluateStep.AccelTime_Graph;
			}
			
			newPoint = new PointsList(startingVelocity, targetVelocity, startPosition, StepInfo.IntraStepParts.RampUp, m_AllSteps.MaxSpeed / accelDecelRate, m_AllSteps);
			startingVelocity = newPoint.EndVelocity;
			startPosition = newPoint.EndPosition;
			m_AllPoints.Add(newPoint);
			
			newPoint = new PointsList(startingVelocity, startPosition, StepInfo.IntraStepParts.HoldToNext, 0, 0, m_AllSteps);
			startPosition = newPoint.EndPosition;
			m_PointInEvaluation = newPoint;
			
			m_AllPoints.Add(newPoint);
			
			newPoint = new PointsList(startingVelocity, 0, startPosition, StepInfo.IntraStepParts.RampDown, m_AllSteps.MaxSpeed / m_EvaluateStep.DecelTime_Graph, m_AllSteps);
			
			m_AllPoints.Add(newPoint);
		}
		
		/// <summary>
		/// Lowers the hold speed so the chain ends at the target, using v² = v0² − 2·a·d, where d
		/// is the overshoot divided by VelToPosConvert. With no ramp-down, a is the ramp-up slope.
		/// Example: v0 30, a 30, d 5 gives √600 ≈ 24.5, and the ramp then covers 24.5²/60 ≈ 10
		/// instead of 15. With ramps on both sides, a becomes a1·a2/(a1+a2), and an infinite slope
		/// from a zero ramp time drops out.
		/// </summary>
		private void ShrinkEvaluatedPointVel(out double UsedVelocity)
		{
			UsedVelocity = 0;
			int locationInEvaluation = m_AllPoints.IndexOf(m_PointInEvaluation);
			if (locationInEvaluation <= 0)
			{
				return;
			}
			
			PointsList prevPoint = m_AllPoints[locationInEvaluation - 1];
			PointsList nextPoint = null;
			if (locationInEvaluation < m_AllPoints.Count - 1)
			{
				nextPoint = m_AllPoints[locationInEvaluation + 1];
			}
			
			// Leaves everything unchanged unless the ramps on both sides slope in opposite
			// directions.
			if (nextPoint != null && Abs(Sign(prevPoint.LinearCoef) - Sign(nextPoint.LinearCoef)) != 2)
			{
				return;
			}
			
			double totalPosition = m_AllPoints[m_AllPoints.Count - 1].EndPosition;
			double totalNeedDistance = Abs(m_EvaluateStep.Value_Graph - totalPosition) / m_PointInEvaluation.VelToPosConvert;
			
			double WithControllerDistance = Abs(prevPoint.LinearCoef);
			double AgainstControllerDistance = 0;
			
			if (nextPoint != null)
			{
				AgainstControllerDistance = Abs(nextPoint.LinearCoef);
			}
			
			double EST = m_PointInEvaluation.EndVelocity;
			double EV = 0;
			
			if (nextPoint != null)
			{
				if (double.IsInfinity(WithControllerDistance))
				{
					EV = Pow(EST, 2) - 2 * AgainstControllerDistance * totalNeedDistance;
				}
				else if (double.IsInfinity(AgainstControllerDistance))
				{
					EV = Pow(EST, 2) - 2 * WithControllerDistance * totalNeedDistance;
				}
				else
				{
					EV = Pow(EST, 2) - 2 * (WithControllerDistance * AgainstControllerDistance * totalNeedDistance / (WithControllerDistance + AgainstControllerDistance));
				}
				// A negative square is clamped to 0, the result is raised to the ramp's start
				// velocity if that is larger, and it then takes the hold's sign.
				EV = Sqrt(Max(0, EV));
				EV = Max(prevPoint.StartVelocity, EV);
				EV = EV * Sign(m_PointInEvaluation.EndVelocity);
			}
			else
			{
				EV = Pow(EST, 2) - 2 * WithControllerDistance * totalNeedDistance;
				EV = Sqrt(Max(0, EV));
				EV = Max(prevPoint.StartVelocity, EV);
				EV = EV * Sign(m_PointInEvaluation.EndVelocity);
			}
			
			UsedVelocity = EV;
			
			// Setting the ramp's end velocity recomputes its duration and end position. The hold
			// becomes constant at EV, and any ramp-down now starts from EV.
			prevPoint.EndVelocity = EV;
			
			m_PointInEvaluation.StartVelocity = EV;
			m_PointInEvaluation.EndVelocity = EV;
			
			if (nextPoint != null)
			{
				nextPoint.StartVelocity = EV;
			}
		}
		
		/// <summary>
		/// One segment with constant acceleration. Changing a velocity or the slope recomputes
		/// duration and end position; changing the start position recomputes only the end position.
		/// </summary>
		private class PointsList
		{
			private double m_StartPosition;
			private double m_EndPosition;

			private double m_LinearCoef;

			private double m_StartVelocity;
			private double m_EndVelocity;
			private double m_EndTime;

			private StepInfo.IntraStepParts m_StepPart; //Placement in step of this point group

			private IProfileSteps m_AllStepInfo;

			/// <summary>
			/// Factor from velocity units to position units per second, derived from the step
			/// collection at construction.
			/// </summary>
			private double m_VelToPosConvert = 1.0;
			public double VelToPosConvert
			{
				get { return m_VelToPosConvert; }
			}

			#region "Calculations"

			/// <summary>
			/// Example: EncoderPPR 1024 and CountsPerUnit 4096 give 1024·4/4096 = 1.0, or 1/60 when
			/// speed is in RPM.
			/// </summary>
			private void UpdateVelToPosConversion()
			{
				m_VelToPosConvert = (1.0) * m_AllStepInfo.EncoderPPR * 4.0 / m_AllStepInfo.CountsPerUnit;
				if (m_AllStepInfo.SpeedUnits == SpeedUnitsTypes.RPM)
				{
					m_VelToPosConvert /= 60.0;
				}
			}

			/// <summary>
			/// Durations under 0.0006 s count as zero length. Otherwise x = x0 + v0·t + a·t²/2,
			/// with velocity and slope scaled to position.
			/// </summary>
			private void UpdateEndPosition()
			{
				if(m_EndTime < 0.0006)
				{
					m_EndPosition = m_StartPosition;
					return;
				}
				double startingPosVelRate = m_StartVelocity * m_VelToPosConvert;
				double dedvel = (this.LinearCoef) * m_VelToPosConvert;
				m_EndPosition = dedvel * Pow(m_EndTime, 2) / 2 + startingPosVelRate * m_EndTime + m_StartPosition;
			}

			/// <summary>
			/// Only sloped segments derive their duration from the velocity change; segments with
			/// near-zero slope keep the time set on them.
			/// </summary>
			private void UpdateEndTime()
			{
				if (Abs(this.LinearCoef) >= 0.006)
				{
					m_EndTime = (m_EndVelocity - m_StartVelocity) / LinearCoef;
				}
			}

			#endregion
			#region "Properties"
			
			public StepInfo.IntraStepParts StepPart
			{
				get { return m_StepPart; }
				set { m_StepPart = value; }
			}
			
			public double StartPosition
			{
				get { return m_StartPosition; }
				set
				{
					m_StartPosition = value;
					UpdateEndPosition();
				}
			}

			public double EndPosition
			{
				get { return m_EndPosition; }
			}

			public double LinearCoef
			{
				// The stored slope is a magnitude, and the sign follows the direction of the
				// velocity change. Example: stored 30, start 30, end 0 gives −30.
				get { return m_LinearCoef * (m_EndVelocity >= m_StartVelocity ? 1 : -1); }
				set
				{
					m_LinearCoef = value;
					UpdateEndTime();
					UpdateEndPosition();
				}
			}

			public double StartVelocity
			{
				get { return m_StartVelocity; }
				set
				{
					m_StartVelocity = value;
					UpdateEndTime();
					UpdateEndPosition();
				}
			}

			public double EndVelocity
			{
				get { return m_EndVelocity; }
				set
				{
					m_EndVelocity = value;
					UpdateEndTime();
					UpdateEndPosition();
				}
			}

			public double EndTime
			{
				get { return m_EndTime; }
				// Negative times are ignored. The slope is recomputed from the velocity change
				// over the new time, which is zero for a constant-speed segment.
				set
				{
					if (value < 0)
					{
						return;
					}
					m_EndTime = value;
					m_LinearCoef = (m_EndVelocity - m_StartVelocity) / m_EndTime;
					UpdateEndPosition();
				}
			}

			#endregion
			#region "Constructors"

			/// <summary>
			/// Ramp constructor: the slope is given, and the duration follows from the velocity
			/// change.
			/// </summary>
			public PointsList(double startVelocity, double endVelocity, double startPosition, StepInfo.IntraStepParts stepPart, double linearCoef, IProfileSteps allStepInfo)
			{
				m_StartVelocity = startVelocity;
				m_EndVelocity = endVelocity;
				m_StartPosition = startPosition;
				m_LinearCoef = linearCoef;
				m_StepPart = stepPart;
				m_AllStepInfo = allStepInfo;
				UpdateVelToPosConversion();

				UpdateEndTime();
				UpdateEndPosition();
			}

			/// <summary>
			/// Timed constructor: the duration is given. Every call in this class passes a zero
			/// slope, so the end velocity equals the start velocity.
			/// </summary>
			public PointsList(double startVelocity, double startPosition, StepInfo.IntraStepParts stepParts, double linearCoef, double endTime, IProfileSteps allStepInfo)
			{
				m_StartVelocity = startVelocity;
				m_StartPosition = startPosition;
				m_LinearCoef = linearCoef;
				m_StepPart = stepParts;
				m_EndTime = endTime;
				m_AllStepInfo = allStepInfo;
				UpdateVelToPosConversion();

				m_EndVelocity = LinearCoef * m_EndTime + m_StartVelocity;
				UpdateEndPosition();
			}

			#endregion
			#region "Get Plot Points"

			/// <summary>
			/// The start point is added only for the first segment of a list.
			/// </summary>
			public List<PointF> GetVelocityPoints(bool Include_0Time, double TimeOffset)
			{
				List<PointF> answer = new List<PointF>();
				if(Include_0Time)
				{
					answer.Add(new PointF((float) TimeOffset, (float) m_StartVelocity));
				}
				
				answer.Add(new PointF((float) (m_EndTime + TimeOffset), (float) m_EndVelocity));
				return answer;
			}
			
			/// <summary>
			/// Samples the quadratic position curve at 25 equal time steps, or only at the end when
			/// the segment is near zero in time or distance. Starting at index 1 leaves out the
			/// start point shared with the previous segment.
			/// </summary>
			public List<PointF> GetPositionPoints(bool Include_0Time, double TimeOffset)
			{
				int linCount = 25;

				List<PointF> answer = new List<PointF>();

				if (m_EndTime < 0.006)
				{
					linCount = 1;
				}
				else if(Abs(m_StartPosition - m_EndPosition) < 0.006)
				{
					linCount = 1;
				}

				double startingPosVelRate = m_StartVelocity * m_VelToPosConvert;
				double dedvel = (this.LinearCoef) * m_VelToPosConvert;
				for(int x = Include_0Time ? 0 : 1;x <= linCount;x++)
				{
					double time = m_EndTime * x / linCount;
					double currentPosition;
					if(time < 0.00024)
					{
						currentPosition = m_StartPosition;
					}
					else
					{
						currentPosition = dedvel * Pow(time, 2) / 2 + startingPosVelRate * time + m_StartPosition;
					}
					answer.Add(new PointF((float) (time + TimeOffset), (float) currentPosition));
				}

				return answer;
			}
			
			#endregion
		}
	}
}
