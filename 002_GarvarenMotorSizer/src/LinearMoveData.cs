/*
 * Sizes a single linear move segment and checks whether the selected motor can drive it.
 * User-entered times, travel length, load mass, incline and thrust feed a web of recalculation
 * handlers wired in Initialize, so changing one value recomputes speed, accelerations, phase
 * forces, RMS force, currents, coil temperature and bus voltage in turn. Values from the parent
 * sequence and its motor reach the same handlers through delegate hooks that SetParent attaches
 * and detaches. Results end in ValidateMotor, which builds error and warning text and recolours
 * the tree node. Plotting, cloning and XML persistence reuse the same fields and the acceleration
 * profile.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Infragistics.Win.UltraWinTree;
using System.Reflection;
using System;
using Garvaren.MotorSizer.Properties;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Every computed quantity is held in a UnitableEmptiableWithEvents field; a calculation runs
	/// only when that field is not user-entered and all of its inputs have values, so a missing
	/// input leaves the result unchanged rather than wrong.
	/// </summary>
	public class LinearMoveData : MoveData
	{
		/// <summary>
		/// These MethodInvoker fields are internal multicast hooks. Initialize adds recalculation
		/// methods to them, and SetParent attaches the combined delegate to the matching event on
		/// the parent sequence or its motor, so a change there re-runs every dependent calculation
		/// here.
		/// </summary>
		private MethodInvoker ambientTemperatureChanged;
		private MethodInvoker mechanicalEfficiencyChanged;
		private MethodInvoker accelerationProfileChanged;
		/// <summary>
		/// Selects the branch used by the RMS integrals, the peak acceleration and force formulas
		/// and the plot curves; it is read directly by those methods, so changing it must go
		/// through the property setter to trigger recalculation.
		/// </summary>
		private AccelerationProfile accelerationProfile;
		private MethodInvoker coolingChanged;
		private MethodInvoker coilMassChanged;
		private MethodInvoker forceConstantChanged;
		private MethodInvoker thermalResistanceChanged;
		private MethodInvoker motorConstantChanged;
		private MethodInvoker backEmfConstantChanged;
		private MethodInvoker ResistanceAtMaxTempChanged;
		private MethodInvoker peakForceChanged;
		private MethodInvoker continuousForceChanged;
		private MethodInvoker carriageMassChanged;
		private MethodInvoker parentChanged;
		private MethodInvoker stackedAxisMassChanged;
		private MethodInvoker maximumStaticFrictionForceChanged;
		private MethodInvoker dynamicFrictionCoefficientChanged;
		/// <summary>
		/// Remembers the sequence whose events were subscribed, so SetParent(null) can unsubscribe
		/// from exactly those objects even after base.Parent has moved on.
		/// </summary>
		private LinearSequenceData previousParent;

		private static double Sqr(double x)
		{
			return x * x;
		}

		/// <summary>
		/// Returns the root mean square force over one or more moves: for each usable move it adds
		/// the integral of force squared over the acceleration, traverse, deceleration and dwell
		/// phases, sums their move times, and returns the square root of total integral over total
		/// time. A single-element array is how calculateTotalRmsForce gets the force for one move.
		/// </summary>
		public static double RmsCalculator(LinearMoveData[] linearDatas)
		{
			double totalMoveTime = 0;
			double rmsSquared = 0;
			foreach (LinearMoveData data in linearDatas)
			{
				// If we don't meet the data requirements, don't treat as part of rms calculation
				if (!data.TotalMoveTime.HasValue ||
					!data.totalLoadMass.HasValue ||
					!data.extraForce.HasValue ||
					!data.PeakAcceleration.HasValue ||
					!data.AccelerationTime.HasValue ||
					!data.TotalTraverseForce.HasValue ||
					!data.TraverseTime.HasValue ||
					!data.PeakDeceleration.HasValue ||
					!data.DecelerationTime.HasValue ||
					!data.TotalDwellForce.HasValue ||
					!data.DwellTime.HasValue ||
					data.Parent == null ||
					!data.Parent.MechanicalEfficiency.HasValue ||
					!data.Parent.DynamicFrictionCoefficient.HasValue)
				{
					continue;
				}

				// Each value is the time integral of force squared over one phase, in base units;
				// dividing by efficiency squared turns load-side force into motor-side force
				// before it is squared.
				double accSquared = 0;
				double travSquared = 0;
				double decSquared = 0;
				double dwellSquared = 0;
				switch (data.AccelerationProfile)
				{
					// Triangular profile: acceleration ramps linearly up and down, so the mean of
					// (m·a)² over the phase is one third of the peak squared, giving the divide by
					// 3.
					case AccelerationProfile.Triangular:
						accSquared = data.AccelerationTime.BaseValue / Sqr(data.Parent.MechanicalEfficiency.BaseValue) * (
							Sqr(data.totalLoadMass.BaseValue * data.PeakAcceleration.BaseValue) / 3.0 +
							Sqr(data.extraForce.BaseValue) +
							data.AccelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.extraForce.BaseValue * data.PeakAcceleration.BaseValue / 2.0 +
							0 * Sqr(data.AccelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.PeakAcceleration.BaseValue));
						decSquared = data.DecelerationTime.BaseValue / Sqr(data.Parent.MechanicalEfficiency.BaseValue) * (
							Sqr(data.totalLoadMass.BaseValue * data.PeakDeceleration.BaseValue) / 3.0 +
							Sqr(data.extraForce.BaseValue) +
							data.DecelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.extraForce.BaseValue * data.PeakDeceleration.BaseValue / 2.0 +
							0 * Sqr(data.DecelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.PeakDeceleration.BaseValue));
						break;
					// Sinusoidal profile: acceleration follows a half sine, whose mean square is
					// half the peak squared, hence the divide by 2; the friction terms come from
					// the speed rising as a cosine over the phase.
					case AccelerationProfile.Sinusoidal:
						accSquared = data.AccelerationTime.BaseValue / Sqr(data.Parent.MechanicalEfficiency.BaseValue) * (
							Sqr(data.totalLoadMass.BaseValue * data.PeakAcceleration.BaseValue) / 2.0 +
							Sqr(data.extraForce.BaseValue) +
							data.AccelerationTime.BaseValue * 2 / Math.PI * data.Parent.DynamicFrictionCoefficient.BaseValue * data.extraForce.BaseValue * data.PeakAcceleration.BaseValue +
							3 * Sqr(data.AccelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.PeakAcceleration.BaseValue / Math.PI));
						decSquared = data.DecelerationTime.BaseValue / Sqr(data.Parent.MechanicalEfficiency.BaseValue) * (
							Sqr(data.totalLoadMass.BaseValue * data.PeakDeceleration.BaseValue) / 2.0 +
							Sqr(data.extraForce.BaseValue) +
							data.DecelerationTime.BaseValue * 2 / Math.PI * data.Parent.DynamicFrictionCoefficient.BaseValue * data.extraForce.BaseValue * data.PeakDeceleration.BaseValue +
							3 * Sqr(data.DecelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.PeakDeceleration.BaseValue / Math.PI));
						break;
					// Constant acceleration, also used for any unrecognised profile. Worked case
					// with zero friction, efficiency 1 and extra force 0: mass 2, peak
					// acceleration 1, acceleration time 1 gives accSquared = 1·(2·1)² = 4.
					case AccelerationProfile.Constant:
					default:
						accSquared = data.AccelerationTime.BaseValue / Sqr(data.Parent.MechanicalEfficiency.BaseValue) * (
							Sqr(data.totalLoadMass.BaseValue * data.PeakAcceleration.BaseValue + data.extraForce.BaseValue) +
							data.AccelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * (data.totalLoadMass.BaseValue * data.PeakAcceleration.BaseValue + data.extraForce.BaseValue) * data.PeakAcceleration.BaseValue +
							Sqr(data.AccelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.PeakAcceleration.BaseValue) / 3.0);
						// Deceleration subtracts the inertial force from the extra force, because
						// the load is being slowed; with the same numbers as above, decSquared =
						// 1·(0 − 2)² = 4.
						decSquared = data.DecelerationTime.BaseValue / Sqr(data.Parent.MechanicalEfficiency.BaseValue) * (
							Sqr(data.extraForce.BaseValue - data.totalLoadMass.BaseValue * data.PeakDeceleration.BaseValue) +
							data.DecelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * (data.extraForce.BaseValue - data.totalLoadMass.BaseValue * data.PeakDeceleration.BaseValue) * data.PeakDeceleration.BaseValue +
							Sqr(data.DecelerationTime.BaseValue * data.Parent.DynamicFrictionCoefficient.BaseValue * data.PeakDeceleration.BaseValue) / 3.0);
						break;
				}
				// Traverse and dwell forces are constant over their phase, so the integral is
				// simply force squared times duration; these totals already include the efficiency
				// division made in their own calculations.
				travSquared = Sqr(data.totalTraverseForce.BaseValue) * data.traverseTime.BaseValue;
				dwellSquared = Sqr(data.totalDwellForce.BaseValue) * data.dwellTime.BaseValue;
				// Only moves that passed the check add to the time, so a skipped move affects
				// neither numerator nor denominator.
				totalMoveTime += data.TotalMoveTime.BaseValue;
				rmsSquared += accSquared + travSquared + decSquared + dwellSquared;
			}

			// An empty array, or one where every move was skipped, leaves the time at zero; NaN is
			// returned instead of dividing by zero, and calculateTotalRmsForce turns that NaN into
			// infinity.
			if (totalMoveTime == 0)
			{
				return double.NaN;
			}
			// Continuing the worked case with no traverse or dwell force and total time 4: sqrt((4
			// + 4) / 4) ≈ 1.414.
			return Math.Sqrt(rmsSquared / totalMoveTime);
		}

		#region Properties

		/// <summary>
		/// Each public getter returns the same field instance, so callers bind to it, set user
		/// values on it and subscribe to its ValueChanged directly; Clone finds these properties by
		/// reflection.
		/// </summary>
		private UnitableEmptiableWithEvents<TimeUnit> accelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();

		public UnitableEmptiableWithEvents<TimeUnit> AccelerationTime
		{
			get { return accelerationTime; }
		}

		private UnitableEmptiableWithEvents<TimeUnit> traverseTime = new UnitableEmptiableWithEvents<TimeUnit>();

		public UnitableEmptiableWithEvents<TimeUnit> TraverseTime
		{
			get { return traverseTime; }
		}

		private UnitableEmptiableWithEvents<TimeUnit> decelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();

		public UnitableEmptiableWithEvents<TimeUnit> DecelerationTime
		{
			get { return decelerationTime; }
		}

		private UnitableEmptiableWithEvents<TimeUnit> dwellTime = new UnitableEmptiableWithEvents<TimeUnit>();

		public UnitableEmptiableWithEvents<TimeUnit> DwellTime
		{
			get { return dwellTime; }
		}

		private UnitableEmptiableWithEvents<MassUnit> loadMass = new UnitableEmptiableWithEvents<MassUnit>();

		public UnitableEmptiableWithEvents<MassUnit> LoadMass
		{
			get { return loadMass; }
		}

		private UnitableEmptiableWithEvents<AngleUnit> inclineAngle = new UnitableEmptiableWithEvents<AngleUnit>();

		public UnitableEmptiableWithEvents<AngleUnit> InclineAngle
		{
			get { return inclineAngle; }
		}

		private UnitableEmptiableWithEvents<LengthUnit> travelLength = new UnitableEmptiableWithEvents<LengthUnit>();

		public UnitableEmptiableWithEvents<LengthUnit> TravelLength
		{
			get { return travelLength; }
		}

		private UnitableEmptiableWithEvents<ForceUnit> thrustForce = new UnitableEmptiableWithEvents<ForceUnit>();

		public UnitableEmptiableWithEvents<ForceUnit> ThrustForce
		{
			get { return thrustForce; }
		}

		/// <summary>
		/// The load mass, parallel force, friction forces and extra force have no public property,
		/// so Clone's reflection over public properties never copies them; they are always rebuilt
		/// by the handlers.
		/// </summary>
		private UnitableEmptiableWithEvents<MassUnit> totalLoadMass = new UnitableEmptiableWithEvents<MassUnit>();

		private UnitableEmptiableWithEvents<ForceUnit> parallelForce = new UnitableEmptiableWithEvents<ForceUnit>();

		private UnitableEmptiableWithEvents<ForceUnit> dynamicFrictionForce = new UnitableEmptiableWithEvents<ForceUnit>();

		private UnitableEmptiableWithEvents<ForceUnit> staticFrictionForce = new UnitableEmptiableWithEvents<ForceUnit>();

		private UnitableEmptiableWithEvents<ForceUnit> extraForce = new UnitableEmptiableWithEvents<ForceUnit>();

		private UnitableEmptiableWithEvents<TimeUnit> totalMoveTime = new UnitableEmptiableWithEvents<TimeUnit>();

		public UnitableEmptiableWithEvents<TimeUnit> TotalMoveTime
		{
			get { return totalMoveTime; }
		}

		private UnitableEmptiableWithEvents<PercentUnit> dutyCycle = new UnitableEmptiableWithEvents<PercentUnit>();

		public UnitableEmptiableWithEvents<PercentUnit> DutyCycle
		{
			get { return dutyCycle; }
		}

		private UnitableEmptiableWithEvents<SpeedUnit> maximumLinearSpeed = new UnitableEmptiableWithEvents<SpeedUnit>();

		public UnitableEmptiableWithEvents<SpeedUnit> MaximumLinearSpeed
		{
			get { return maximumLinearSpeed; }
		}

		private UnitableEmptiableWithEvents<AccelerationUnit> peakAcceleration = new UnitableEmptiableWithEvents<AccelerationUnit>();

		public UnitableEmptiableWithEvents<AccelerationUnit> PeakAcceleration
		{
			get { return peakAcceleration; }
		}

		private UnitableEmptiableWithEvents<AccelerationUnit> peakDeceleration = new UnitableEmptiableWithEvents<AccelerationUnit>();

		public UnitableEmptiableWithEvents<AccelerationUnit> PeakDeceleration
		{
			get { return peakDeceleration; }
		}

		private UnitableEmptiableWithEvents<AccelerationUnit> peakOverallAcceleration = new UnitableEmptiableWithEvents<AccelerationUnit>();

		public UnitableEmptiableWithEvents<AccelerationUnit> PeakOverallAcceleration
		{
			get { return peakOverallAcceleration; }
		}

		private UnitableEmptiableWithEvents<ForceUnit> peakAccelerationForce = new UnitableEmptiableWithEvents<ForceUnit>();

		public UnitableEmptiableWithEvents<ForceUnit> PeakAccelerationForce
		{
			get { return peakAccelerationForce; }
		}

		private UnitableEmptiableWithEvents<ForceUnit> peakDecelerationForce = new UnitableEmptiableWithEvents<ForceUnit>();

		public UnitableEmptiableWithEvents<ForceUnit> PeakDecelerationForce
		{
			get { return peakDecelerationForce; }
		}

		private UnitableEmptiableWithEvents<ForceUnit> totalTraverseForce = new UnitableEmptiableWithEvents<ForceUnit>();

		public UnitableEmptiableWithEvents<ForceUnit> TotalTraverseForce
		{
			get { return totalTraverseForce; }
		}

		private UnitableEmptiableWithEvents<ForceUnit> totalDwellForce = new UnitableEmptiableWithEvents<ForceUnit>();

		public UnitableEmptiableWithEvents<ForceUnit> TotalDwellForce
		{
			get { return totalDwellForce; }
		}

		private UnitableEmptiableWithEvents<ForceUnit> totalRmsForce = new UnitableEmptiableWithEvents<ForceUnit>();

		public UnitableEmptiableWithEvents<ForceUnit> TotalRmsForce
		{
			get { return totalRmsForce; }
		}

		private UnitableEmptiableWithEvents<CurrentUnit> peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();

		public UnitableEmptiableWithEvents<CurrentUnit> PeakCurrent
		{
			get { return peakCurrent; }
		}

		private UnitableEmptiableWithEvents<CurrentUnit> rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();

		public UnitableEmptiableWithEvents<CurrentUnit> RmsCurrent
		{
			get { return rmsCurrent; }
		}

		private UnitableEmptiableWithEvents<TemperatureUnit> finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();

		public UnitableEmptiableWithEvents<TemperatureUnit> FinalCoilTemperature
		{
			get { return finalCoilTemperature; }
		}

		private UnitableEmptiableWithEvents<VoltageUnit> minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();

		public UnitableEmptiableWithEvents<VoltageUnit> MinimumBusVoltage
		{
			get { return minimumBusVoltage; }
		}

		/// <summary>
		/// Reads the sequence-level RMS force; without a parent it returns a fresh empty value,
		/// never null, so bindings can read it at any time.
		/// </summary>
		public UnitableEmptiableWithEvents<ForceUnit> OverallRmsForce
		{
			get { return Parent == null ? new UnitableEmptiableWithEvents<ForceUnit>() : Parent.TotalRmsForce; }
		}

		/// <summary>
		/// Hides the base Parent with a typed view; the cast yields null when the base parent is
		/// missing or not a linear sequence, which is why most calculations test Parent for null.
		/// </summary>
		public new LinearSequenceData Parent
		{
			get { return base.Parent as LinearSequenceData; }
		}

		/// <summary>
		/// Null whenever there is no parent, letting the current, temperature and voltage
		/// calculations skip silently.
		/// </summary>
		private LinearMotorData Motor
		{
			get { return Parent == null ? null : Parent.Motor; }
		}

		/// <summary>
		/// The setter stores the value before raising events, because every handler on
		/// accelerationProfileChanged reads the field.
		/// </summary>
		public AccelerationProfile AccelerationProfile
		{
			get { return accelerationProfile; }
			set
			{
				accelerationProfile = value;
				OnPropertyChanged(new PropertyChangedEventArgs("AccelerationProfile"));
				if (accelerationProfileChanged != null)
				{
					accelerationProfileChanged();
				}
			}
		}

		/// <summary>
		/// These three units come from travel length, maximum speed and peak overall acceleration
		/// and are the default axes for the parameterless GeneratePlot.
		/// </summary>
		public LengthUnit DistanceUnit
		{
			get { return travelLength.Unit; }
		}

		public SpeedUnit SpeedUnit
		{
			get { return maximumLinearSpeed.Unit; }
		}

		public AccelerationUnit AccelerationUnit
		{
			get { return peakOverallAcceleration.Unit; }
		}

		/// <summary>
		/// Chooses one of the five time units according to the UseWhichUnitForPlots setting, so
		/// plots use a single time axis across all phases.
		/// </summary>
		public override TimeUnit TimeUnit
		{
			get { return UnitConverter.GetExtremeUnit(Settings.Default.UseWhichUnitForPlots, this.TotalMoveTime.Unit, this.AccelerationTime.Unit, this.TraverseTime.Unit, this.DecelerationTime.Unit, this.DwellTime.Unit); }
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Designer constructor: registers with the container and then wires the same handlers as
		/// the named constructor, with an empty name.
		/// </summary>
		public LinearMoveData(System.ComponentModel.IContainer container)
			: base("")
		{
			container.Add(this);
			Initialize();
		}

		public LinearMoveData(string name) : base(name)
		{
			Initialize();
		}

		public LinearMoveData() : this("")
		{
		}

		/// <summary>
		/// Builds the dependency graph: each line makes a calculation re-run when one of its inputs
		/// changes. A new calculation must be registered on every input it reads, or it will show
		/// stale values after that input changes.
		/// </summary>
		private void Initialize()
		{
			// movementType is a base-class field; it is set here so every constructor path marks
			// the move as linear.
			movementType = MovementType.Linear;
			// Added before the speed and acceleration handlers on the same event, so a zero travel
			// length also zeroes the phase times.
			travelLength.ValueChanged += onTravelLengthChanged;
			accelerationTime.ValueChanged += calculateTotalMoveTime;
			traverseTime.ValueChanged += calculateTotalMoveTime;
			decelerationTime.ValueChanged += calculateTotalMoveTime;
			dwellTime.ValueChanged += calculateTotalMoveTime;
			accelerationTime.ValueChanged += calculateDutyCycle;
			traverseTime.ValueChanged += calculateDutyCycle;
			decelerationTime.ValueChanged += calculateDutyCycle;
			totalMoveTime.ValueChanged += calculateDutyCycle;
			// parentChanged carries every calculation that reads the parent or motor, so attaching
			// or detaching a parent refreshes them all.
			parentChanged += calculateParallelForce;
			totalLoadMass.ValueChanged += calculateParallelForce;
			inclineAngle.ValueChanged += calculateParallelForce;
			travelLength.ValueChanged += calculateMaximumVelocity;
			accelerationTime.ValueChanged += calculateMaximumVelocity;
			traverseTime.ValueChanged += calculateMaximumVelocity;
			decelerationTime.ValueChanged += calculateMaximumVelocity;
			dynamicFrictionCoefficientChanged += calculateDynamicFrictionForce;
			parentChanged += calculateDynamicFrictionForce;
			maximumLinearSpeed.ValueChanged += calculateDynamicFrictionForce;
			accelerationProfileChanged += calculatePeakAcceleration;
			travelLength.ValueChanged += calculatePeakAcceleration;
			accelerationTime.ValueChanged += calculatePeakAcceleration;
			traverseTime.ValueChanged += calculatePeakAcceleration;
			decelerationTime.ValueChanged += calculatePeakAcceleration;
			accelerationProfileChanged += calculatePeakDeceleration;
			maximumLinearSpeed.ValueChanged += calculatePeakDeceleration;
			travelLength.ValueChanged += calculatePeakDeceleration;
			accelerationTime.ValueChanged += calculatePeakDeceleration;
			traverseTime.ValueChanged += calculatePeakDeceleration;
			decelerationTime.ValueChanged += calculatePeakDeceleration;
			peakAcceleration.ValueChanged += calculatePeakOverallAcceleration;
			peakDeceleration.ValueChanged += calculatePeakOverallAcceleration;
			parentChanged += calculateTotalLoadMass;
			loadMass.ValueChanged += calculateTotalLoadMass;
			coilMassChanged += calculateTotalLoadMass;
			carriageMassChanged += calculateTotalLoadMass;
			stackedAxisMassChanged += calculateTotalLoadMass;
			// The extra force combines thrust, incline and static friction and feeds the peak,
			// traverse and RMS forces, giving a multi-step cascade from a single input change.
			staticFrictionForce.ValueChanged += calculateExtraForce;
			thrustForce.ValueChanged += calculateExtraForce;
			inclineAngle.ValueChanged += calculateExtraForce;
			parallelForce.ValueChanged += calculateExtraForce;
			accelerationProfileChanged += calculatePeakAccelerationForce;
			totalLoadMass.ValueChanged += calculatePeakAccelerationForce;
			peakAcceleration.ValueChanged += calculatePeakAccelerationForce;
			accelerationTime.ValueChanged += calculatePeakAccelerationForce;
			maximumLinearSpeed.ValueChanged += calculatePeakAccelerationForce;
			extraForce.ValueChanged += calculatePeakAccelerationForce;
			mechanicalEfficiencyChanged += calculatePeakAccelerationForce;
			dynamicFrictionCoefficientChanged += calculatePeakAccelerationForce;
			parentChanged += calculatePeakAccelerationForce;
			accelerationProfileChanged += calculatePeakDecelerationForce;
			totalLoadMass.ValueChanged += calculatePeakDecelerationForce;
			peakAcceleration.ValueChanged += calculatePeakDecelerationForce;
			peakDeceleration.ValueChanged += calculatePeakDecelerationForce;
			accelerationTime.ValueChanged += calculatePeakDecelerationForce;
			maximumLinearSpeed.ValueChanged += calculatePeakDecelerationForce;
			extraForce.ValueChanged += calculatePeakDecelerationForce;
			parentChanged += calculatePeakDecelerationForce;
			mechanicalEfficiencyChanged += calculatePeakDecelerationForce;
			dynamicFrictionCoefficientChanged += calculatePeakDecelerationForce;
			extraForce.ValueChanged += calculateTotalTraverseForce;
			dynamicFrictionForce.ValueChanged += calculateTotalTraverseForce;
			mechanicalEfficiencyChanged += calculateTotalTraverseForce;
			parentChanged += calculateTotalTraverseForce;
			parallelForce.ValueChanged += calculateStaticFrictionForce;
			thrustForce.ValueChanged += calculateStaticFrictionForce;
			maximumStaticFrictionForceChanged += calculateStaticFrictionForce;
			inclineAngle.ValueChanged += calculateStaticFrictionForce;
			parentChanged += calculateStaticFrictionForce;
			parallelForce.ValueChanged += calculateTotalDwellForce;
			thrustForce.ValueChanged += calculateTotalDwellForce;
			inclineAngle.ValueChanged += calculateTotalDwellForce;
			staticFrictionForce.ValueChanged += calculateTotalDwellForce;
			mechanicalEfficiencyChanged += calculateTotalDwellForce;
			parentChanged += calculateTotalDwellForce;
			// The RMS force depends on every phase force and time plus the profile; it in turn
			// drives RMS current and coil temperature.
			accelerationProfileChanged += calculateTotalRmsForce;
			peakAccelerationForce.ValueChanged += calculateTotalRmsForce;
			accelerationTime.ValueChanged += calculateTotalRmsForce;
			totalTraverseForce.ValueChanged += calculateTotalRmsForce;
			traverseTime.ValueChanged += calculateTotalRmsForce;
			peakDecelerationForce.ValueChanged += calculateTotalRmsForce;
			decelerationTime.ValueChanged += calculateTotalRmsForce;
			totalDwellForce.ValueChanged += calculateTotalRmsForce;
			dwellTime.ValueChanged += calculateTotalRmsForce;
			accelerationTime.ValueChanged += calculatePeakCurrent;
			decelerationTime.ValueChanged += calculatePeakCurrent;
			peakDecelerationForce.ValueChanged += calculatePeakCurrent;
			peakAccelerationForce.ValueChanged += calculatePeakCurrent;
			parentChanged += calculatePeakCurrent;
			forceConstantChanged += calculatePeakCurrent;
			totalRmsForce.ValueChanged += calculateRmsCurrent;
			forceConstantChanged += calculateRmsCurrent;
			parentChanged += calculateRmsCurrent;
			motorConstantChanged += calculateFinalCoilTemperature;
			thermalResistanceChanged += calculateFinalCoilTemperature;
			parentChanged += calculateFinalCoilTemperature;
			totalRmsForce.ValueChanged += calculateFinalCoilTemperature;
			ambientTemperatureChanged += calculateFinalCoilTemperature;
			coolingChanged += calculateFinalCoilTemperature;
			backEmfConstantChanged += calculateMinimumBusVoltage;
			forceConstantChanged += calculateMinimumBusVoltage;
			ResistanceAtMaxTempChanged += calculateMinimumBusVoltage;
			parentChanged += calculateMinimumBusVoltage;
			maximumLinearSpeed.ValueChanged += calculateMinimumBusVoltage;
			peakAccelerationForce.ValueChanged += calculateMinimumBusVoltage;
			// Validity is re-checked whenever any quantity compared in ValidateMotor changes,
			// including the motor's peak and continuous force ratings.
			finalCoilTemperature.ValueChanged += checkMotorValid;
			minimumBusVoltage.ValueChanged += checkMotorValid;
			peakAccelerationForce.ValueChanged += checkMotorValid;
			totalTraverseForce.ValueChanged += checkMotorValid;
			peakDecelerationForce.ValueChanged += checkMotorValid;
			totalDwellForce.ValueChanged += checkMotorValid;
			peakForceChanged += checkMotorValid;
			continuousForceChanged += checkMotorValid;
			totalRmsForce.ValueChanged += checkMotorValid;

			// Defaults are assigned after the handlers are wired, so setting them already triggers
			// the first round of derived values. They are given as UserValue, in each field's
			// current unit.
			accelerationTime.UserValue = 250;
			traverseTime.UserValue = 1000;
			decelerationTime.UserValue = 250;
			dwellTime.UserValue = 1000;
			loadMass.UserValue = 0.25;
			inclineAngle.UserValue = 0;
			travelLength.UserValue = 100;
			thrustForce.UserValue = 0;

			// Marks the values a user may type in; Clone copies values only for fields with this
			// flag set and leaves the others to be recomputed.
			accelerationTime.UserEnterable = true;
			traverseTime.UserEnterable = true;
			decelerationTime.UserEnterable = true;
			dwellTime.UserEnterable = true;
			loadMass.UserEnterable = true;
			inclineAngle.UserEnterable = true;
			travelLength.UserEnterable = true;
			thrustForce.UserEnterable = true;
		}

		/// <summary>
		/// Attaches this move to a sequence's change events, or detaches it when passed null.
		/// Passing a sequence first detaches any previous one, so at most one sequence's events
		/// hold these hooks.
		/// </summary>
		public void SetParent(LinearSequenceData linearSequenceData)
		{
			if (linearSequenceData != null)
			{
				// Detaching first prevents double subscription when the same or a new sequence is
				// set, and fires parentChanged once for the detach if a parent was attached.
				SetParent(null);
				previousParent = linearSequenceData;
				// A delegate value is immutable, so the combination built in Initialize is what
				// gets attached; hooks added to these fields after this point would not reach the
				// parent's events until SetParent runs again.
				linearSequenceData.Motor.CoilMass.ValueChanged += coilMassChanged;
				linearSequenceData.Motor.ForceConstant.ValueChanged += forceConstantChanged;
				linearSequenceData.Motor.ThermalResistance.ValueChanged += thermalResistanceChanged;
				linearSequenceData.Motor.MotorConstant.ValueChanged += motorConstantChanged;
				linearSequenceData.Motor.BackEmfConstant.ValueChanged += backEmfConstantChanged;
				linearSequenceData.Motor.ResistanceAtMaxTemp.ValueChanged += ResistanceAtMaxTempChanged;
				linearSequenceData.Motor.PeakForce.ValueChanged += peakForceChanged;
				linearSequenceData.Motor.ContinuousForce.ValueChanged += continuousForceChanged;
				linearSequenceData.Motor.CarriageMass.ValueChanged += carriageMassChanged;
				linearSequenceData.AmbientTemperature.ValueChanged += ambientTemperatureChanged;
				linearSequenceData.MechanicalEfficiency.ValueChanged += mechanicalEfficiencyChanged;
				linearSequenceData.CoolingChanged += coolingChanged;
				linearSequenceData.MaximumStaticFrictionForce.ValueChanged += maximumStaticFrictionForceChanged;
				linearSequenceData.DynamicFrictionCoefficient.ValueChanged += dynamicFrictionCoefficientChanged;
				linearSequenceData.StackedAxisMass.ValueChanged += stackedAxisMassChanged;
				// Recalculates everything that depends on the parent. The calculations read
				// Parent, which comes from the base class, not previousParent.
				if (parentChanged != null)
				{
					parentChanged();
				}
			}
			else if (previousParent != null)
			{
				// if we are setting this to null because of a parent change, remove all references
				previousParent.Motor.CoilMass.ValueChanged -= coilMassChanged;
				previousParent.Motor.ForceConstant.ValueChanged -= forceConstantChanged;
				previousParent.Motor.ThermalResistance.ValueChanged -= thermalResistanceChanged;
				previousParent.Motor.MotorConstant.ValueChanged -= motorConstantChanged;
				previousParent.Motor.BackEmfConstant.ValueChanged -= backEmfConstantChanged;
				previousParent.Motor.ResistanceAtMaxTemp.ValueChanged -= ResistanceAtMaxTempChanged;
				previousParent.Motor.PeakForce.ValueChanged -= peakForceChanged;
				previousParent.Motor.ContinuousForce.ValueChanged -= continuousForceChanged;
				previousParent.Motor.CarriageMass.ValueChanged -= carriageMassChanged;
				previousParent.AmbientTemperature.ValueChanged -= ambientTemperatureChanged;
				previousParent.MechanicalEfficiency.ValueChanged -= mechanicalEfficiencyChanged;
				previousParent.CoolingChanged -= coolingChanged;
				previousParent.MaximumStaticFrictionForce.ValueChanged -= maximumStaticFrictionForceChanged;
				previousParent.DynamicFrictionCoefficient.ValueChanged -= dynamicFrictionCoefficientChanged;
				previousParent.StackedAxisMass.ValueChanged -= stackedAxisMassChanged;
				// Cleared so a second SetParent(null) does nothing and fires no extra
				// parentChanged.
				previousParent = null;
				if (parentChanged != null)
				{
					parentChanged();
				}
			}
		}

		#endregion

		#region Property calculations

		/// <summary>
		/// A zero travel length forces acceleration, traverse and deceleration times to zero, which
		/// matches the rule ValidateMotor enforces for stationary moves.
		/// </summary>
		private void onTravelLengthChanged()
		{
			if (travelLength.BaseValue == 0)
			{
				accelerationTime.BaseValue = 0;
				traverseTime.BaseValue = 0;
				decelerationTime.BaseValue = 0;
			}
		}

		/// <summary>
		/// Total cycle time is the sum of all four phases, e.g. 0.25 + 1 + 0.25 + 1 = 2.5.
		/// </summary>
		private void calculateTotalMoveTime()
		{
			if (!totalMoveTime.UserEntered && accelerationTime.HasValue && traverseTime.HasValue && decelerationTime.HasValue && dwellTime.HasValue)
			{
				totalMoveTime.BaseValue = (accelerationTime + traverseTime + decelerationTime + dwellTime).BaseValue;
				OnPropertyChanged(new PropertyChangedEventArgs("TotalMoveTime"));
			}
		}

		/// <summary>
		/// Duty cycle is moving time over cycle time as a fraction; with the times above, 1.5 / 2.5
		/// = 0.6.
		/// </summary>
		private void calculateDutyCycle()
		{
			if (!dutyCycle.UserEntered && accelerationTime.HasValue && traverseTime.HasValue && decelerationTime.HasValue && totalMoveTime.HasValue)
			{
				dutyCycle.BaseValue = (accelerationTime + traverseTime + decelerationTime).BaseValue / totalMoveTime.BaseValue;
				OnPropertyChanged(new PropertyChangedEventArgs("DutyCycle"));
			}
		}
		/// <summary>
		/// Gravity component along the axis, m·g·sin(angle); Math.Sin takes radians, so the angle's
		/// base value is used as radians.
		/// </summary>
		private void calculateParallelForce()
		{
			if (!parallelForce.UserEntered && totalLoadMass.HasValue && inclineAngle.HasValue)
			{
				parallelForce.BaseValue = totalLoadMass.BaseValue * PhysicsConstants.g * Math.Sin(inclineAngle.BaseValue);
			}
		}

		/// <summary>
		/// Trapezoidal speed profile: distance equals V·(ta/2 + tt + td/2), so V = 2L / (ta + 2·tt
		/// + td). For L = 1, ta = td = 0.25 and tt = 1, V = 2 / 2.5 = 0.8.
		/// </summary>
		private void calculateMaximumVelocity()
		{
			if (!maximumLinearSpeed.UserEntered && travelLength.HasValue && accelerationTime.HasValue && traverseTime.HasValue && decelerationTime.HasValue)
			{
				if (travelLength.BaseValue == 0)
				{
					maximumLinearSpeed.BaseValue = 0;
				}
				else if (accelerationTime.BaseValue == 0 || decelerationTime.BaseValue == 0)
				{
					// A nonzero distance with zero acceleration or deceleration time would need
					// instantaneous speed change, so the speed is set to infinity; ValidateMotor
					// reports this case.
					maximumLinearSpeed.BaseValue = double.PositiveInfinity;
				}
				else
				{
					maximumLinearSpeed.BaseValue = 2.0 * travelLength.BaseValue / (accelerationTime.BaseValue + 2.0 * traverseTime.BaseValue + decelerationTime.BaseValue);
				}

				OnPropertyChanged(new PropertyChangedEventArgs("MaximumVelocity"));
			}
		}

		/// <summary>
		/// Viscous friction: the force is the coefficient times the top speed, used as the friction
		/// during traverse.
		/// </summary>
		private void calculateDynamicFrictionForce()
		{
			if (!dynamicFrictionForce.UserEntered && Parent != null && Parent.DynamicFrictionCoefficient.HasValue && maximumLinearSpeed.HasValue)
			{
				dynamicFrictionForce.BaseValue = Parent.DynamicFrictionCoefficient.BaseValue * maximumLinearSpeed.BaseValue;
			}
		}

		/// <summary>
		/// Sums the parent's maximum static friction, the thrust and the incline component into the
		/// constant force that acts on top of inertia in every moving phase.
		/// </summary>
		private void calculateExtraForce()
		{
			if (!extraForce.UserEntered && staticFrictionForce.HasValue && thrustForce.HasValue && inclineAngle.HasValue && parallelForce.HasValue)
			{
				extraForce.BaseValue = Parent.MaximumStaticFrictionForce.BaseValue + thrustForce.BaseValue + Utilities.Sign(inclineAngle.BaseValue) * parallelForce.BaseValue;
			}
		}

		/// <summary>
		/// The average acceleration is V / ta, with V computed as in calculateMaximumVelocity; each
		/// profile scales it to its peak. With L = 1, ta = td = 0.25 and tt = 1: average 3.2,
		/// constant peak 3.2 · 2 / 2 via avgAccel = 1.6 giving 3.2, triangular 6.4, sinusoidal ≈
		/// 5.03.
		/// </summary>
		private void calculatePeakAcceleration()
		{
			if (!peakAcceleration.UserEntered && travelLength.HasValue && accelerationTime.HasValue && traverseTime.HasValue && decelerationTime.HasValue)
			{
				if (travelLength.BaseValue == 0)
				{
					peakAcceleration.BaseValue = 0;
				}
				else
				{
					// avgAccel here is L / ta / (ta + 2·tt + td), which is half of V / ta; the
					// factors 2, 4 and π below therefore give peaks of V/ta, 2V/ta and πV/(2ta).
					double avgAccel = travelLength.BaseValue / accelerationTime.BaseValue / (accelerationTime.BaseValue + 2.0 * traverseTime.BaseValue + decelerationTime.BaseValue);
					switch (accelerationProfile)
					{
						case AccelerationProfile.Constant:
							peakAcceleration.BaseValue = 2 * avgAccel;
							break;

						case AccelerationProfile.Triangular:
							peakAcceleration.BaseValue = 4 * avgAccel;
							break;

						case AccelerationProfile.Sinusoidal:
							peakAcceleration.BaseValue = Math.PI * avgAccel;
							break;
					}
				}
				OnPropertyChanged(new PropertyChangedEventArgs("PeakAcceleration"));
			}
		}

		/// <summary>
		/// Same scaling as the acceleration peak but divided by the deceleration time, so a shorter
		/// deceleration gives a larger peak for the same top speed.
		/// </summary>
		private void calculatePeakDeceleration()
		{
			if (!peakDeceleration.UserEntered && travelLength.HasValue && decelerationTime.HasValue && traverseTime.HasValue && decelerationTime.HasValue)
			{
				if (travelLength.BaseValue == 0)
				{
					peakDeceleration.BaseValue = 0;
				}
				else
				{
					double avgAccel = travelLength.BaseValue / decelerationTime.BaseValue / (accelerationTime.BaseValue + 2.0 * traverseTime.BaseValue + decelerationTime.BaseValue);
					switch (accelerationProfile)
					{
						case AccelerationProfile.Constant:
							peakDeceleration.BaseValue = 2 * avgAccel;
							break;

						case AccelerationProfile.Triangular:
							peakDeceleration.BaseValue = 4 * avgAccel;
							break;

						case AccelerationProfile.Sinusoidal:
							peakDeceleration.BaseValue = Math.PI * avgAccel;
							break;
					}
				}
				OnPropertyChanged(new PropertyChangedEventArgs("PeakDeceleration"));
			}
		}

		/// <summary>
		/// The larger magnitude of the two peaks; it also defines AccelerationUnit for plotting.
		/// </summary>
		private void calculatePeakOverallAcceleration()
		{
			if (!peakOverallAcceleration.UserEntered && peakAcceleration.HasValue && peakDeceleration.HasValue)
			{
				peakOverallAcceleration.BaseValue = Math.Max(Math.Abs(peakAcceleration.BaseValue), Math.Abs(peakDeceleration.BaseValue));
				OnPropertyChanged(new PropertyChangedEventArgs("PeakOverallAcceleration"));
			}
		}

		/// <summary>
		/// Moving mass is the user load plus any stacked axis plus the motor's moving part: the
		/// coil mass when the stage name is "(no stage)", otherwise the carriage mass.
		/// </summary>
		private void calculateTotalLoadMass()
		{
			if (!totalLoadMass.UserEntered && loadMass.HasValue && Parent != null && Parent.StackedAxisMass.HasValue)
			{
				totalLoadMass.BaseValue = loadMass.BaseValue + Parent.StackedAxisMass.BaseValue + (Parent.Motor.StageName == "(no stage)" ? Parent.Motor.CoilMass.BaseValue : Parent.Motor.CarriageMass.BaseValue);
			}
		}

		/// <summary>
		/// Finds the largest motor-side force during acceleration, from inertia (m·a), viscous
		/// friction (c·v) and the extra force, divided by efficiency. The profile decides where in
		/// the phase the maximum lies.
		/// </summary>
		private void calculatePeakAccelerationForce()
		{
			if (!peakAccelerationForce.UserEntered && totalLoadMass.HasValue && peakAcceleration.HasValue && accelerationTime.HasValue && extraForce.HasValue && maximumLinearSpeed.HasValue && Parent != null && Parent.DynamicFrictionCoefficient.HasValue && Parent.MechanicalEfficiency.HasValue)
			{
				switch (accelerationProfile)
				{
					case AccelerationProfile.Sinusoidal:
						if (Parent.DynamicFrictionCoefficient.BaseValue > 0)
						{
							// With a = Apk·sin θ and v = Apk·ta/π·(1 − cos θ), the force m·a + c·v
							// peaks where tan θ = −m·π / (c·ta); adding π puts θ in the second
							// quadrant, where sin θ is positive and cos θ negative.
							double theta_pk = Math.Atan(-totalLoadMass.BaseValue * Math.PI / Parent.DynamicFrictionCoefficient.BaseValue
								/ accelerationTime.BaseValue) + Math.PI;
							peakAccelerationForce.BaseValue = (totalLoadMass.BaseValue * peakAcceleration.BaseValue * Math.Sin(theta_pk)
								+ Parent.DynamicFrictionCoefficient.BaseValue * peakAcceleration.BaseValue * accelerationTime.BaseValue / Math.PI * (1.0 - Math.Cos(theta_pk))
								+ extraForce.BaseValue) / Parent.MechanicalEfficiency.BaseValue;
						}
						else
						{
							// With no viscous friction the force is largest at peak acceleration,
							// mid-phase.
							peakAccelerationForce.BaseValue = (totalLoadMass.BaseValue * peakAcceleration.BaseValue + extraForce.BaseValue) / Parent.MechanicalEfficiency.BaseValue;
						}
						break;
					case AccelerationProfile.Triangular:
						double interiorPeakForce = 0.0;
						// On the falling half of the ramp the force m·a + c·v peaks m/c before the
						// ramp ends; that point exists only when m/c is shorter than the half-ramp
						// ta/2, otherwise the interior candidate stays 0.
						if (totalLoadMass.BaseValue > 0.0 && Parent.DynamicFrictionCoefficient.BaseValue > 0.0 && totalLoadMass.BaseValue / Parent.DynamicFrictionCoefficient.BaseValue < accelerationTime.BaseValue / 2.0)
						{
							interiorPeakForce = Parent.DynamicFrictionCoefficient.BaseValue * maximumLinearSpeed.BaseValue + totalLoadMass.BaseValue * totalLoadMass.BaseValue * peakAcceleration.BaseValue / accelerationTime.BaseValue / Parent.DynamicFrictionCoefficient.BaseValue;
						}
						// Candidates are the end of the rising ramp (m·Apk plus friction at half
						// speed), the end of the phase (friction at full speed), and the interior
						// peak; the largest wins.
						peakAccelerationForce.BaseValue = (Utilities.Max(totalLoadMass.BaseValue * peakAcceleration.BaseValue + Parent.DynamicFrictionCoefficient.BaseValue * maximumLinearSpeed.BaseValue / 2.0,
							Parent.DynamicFrictionCoefficient.BaseValue * maximumLinearSpeed.BaseValue, interiorPeakForce)
							+ extraForce.BaseValue) / Parent.MechanicalEfficiency.BaseValue;
						break;
					default:
						// Constant acceleration: force is highest at the end of the phase, where
						// speed has reached Apk·ta.
						peakAccelerationForce.BaseValue = (totalLoadMass.BaseValue * peakAcceleration.BaseValue + Parent.DynamicFrictionCoefficient.BaseValue * peakAcceleration.BaseValue * accelerationTime.BaseValue + extraForce.BaseValue) / Parent.MechanicalEfficiency.BaseValue;
						break;
				}
				// NaN can arise from infinite speeds or a zero efficiency or friction coefficient;
				// it is stored as infinity so the limit checks in ValidateMotor flag it.
				if (double.IsNaN(peakAccelerationForce.BaseValue))
				{
					peakAccelerationForce.BaseValue = double.PositiveInfinity;
				}
				OnPropertyChanged(new PropertyChangedEventArgs("PeakAccelerationForce"));
			}
		}

		/// <summary>
		/// Finds the governing motor-side force during deceleration; inertia now opposes motion, so
		/// candidates are compared with Utilities.MaxAbs instead of by signed size.
		/// </summary>
		private void calculatePeakDecelerationForce()
		{
			if (!peakDecelerationForce.UserEntered && totalLoadMass.HasValue && peakAcceleration.HasValue && peakDeceleration.HasValue && accelerationTime.HasValue && decelerationTime.HasValue && maximumLinearSpeed.HasValue && extraForce.HasValue && Parent != null && Parent.DynamicFrictionCoefficient.HasValue && Parent.MechanicalEfficiency.HasValue)
			{
				switch (accelerationProfile)
				{
					case AccelerationProfile.Sinusoidal:
						double Fm2;
						if (Parent.DynamicFrictionCoefficient.BaseValue > 0)
						{
							// Same turning-point method as the acceleration case, using
							// deceleration time and the negative inertial force.
							double theta_pkm = Math.Atan(-totalLoadMass.BaseValue * Math.PI / Parent.DynamicFrictionCoefficient.BaseValue / decelerationTime.BaseValue) + Math.PI;
							Fm2 = -totalLoadMass.BaseValue * peakDeceleration.BaseValue * Math.Sin(theta_pkm)
								+ Parent.DynamicFrictionCoefficient.BaseValue * peakDeceleration.BaseValue * decelerationTime.BaseValue / Math.PI * Math.Cos(theta_pkm)
								+ Parent.DynamicFrictionCoefficient.BaseValue * peakAcceleration.BaseValue * accelerationTime.BaseValue / Math.PI + extraForce.BaseValue;
						}
						else
						{
							// Without viscous friction the governing interior point is
							// mid-deceleration, where inertia alone is largest.
							Fm2 = extraForce.BaseValue - totalLoadMass.BaseValue * peakDeceleration.BaseValue;
						}
						// Candidates are the end of the phase (extra force alone), its start
						// (extra force plus friction at full speed) and the interior value.
						peakDecelerationForce.BaseValue = Utilities.MaxAbs(extraForce.BaseValue,
							extraForce.BaseValue + Parent.DynamicFrictionCoefficient.BaseValue * maximumLinearSpeed.BaseValue,
							Fm2) / Parent.MechanicalEfficiency.BaseValue;
						break;
					case AccelerationProfile.Triangular:
						double interiorPeakForce = 0.0;
						// Interior turning point on the first half of the deceleration ramp,
						// existing only when m/c is shorter than td/2.
						if (totalLoadMass.BaseValue > 0.0 && Parent.DynamicFrictionCoefficient.BaseValue > 0.0 && totalLoadMass.BaseValue / Parent.DynamicFrictionCoefficient.BaseValue < decelerationTime.BaseValue / 2.0)
						{
							interiorPeakForce = -totalLoadMass.BaseValue * totalLoadMass.BaseValue * peakDeceleration.BaseValue / decelerationTime.BaseValue / Parent.DynamicFrictionCoefficient.BaseValue + extraForce.BaseValue;
						}
						peakDecelerationForce.BaseValue = Utilities.MaxAbs(-totalLoadMass.BaseValue * peakDeceleration.BaseValue + Parent.DynamicFrictionCoefficient.BaseValue * maximumLinearSpeed.BaseValue / 2.0 + extraForce.BaseValue,
							Parent.DynamicFrictionCoefficient.BaseValue * maximumLinearSpeed.BaseValue + extraForce.BaseValue, extraForce.BaseValue, interiorPeakForce) / Parent.MechanicalEfficiency.BaseValue;
						break;
					default:
						// Constant deceleration: candidates are the start of the phase, still at
						// speed Apk·ta with its friction, and the end, with friction gone.
						peakDecelerationForce.BaseValue = Utilities.MaxAbs(Parent.DynamicFrictionCoefficient.BaseValue * peakAcceleration.BaseValue * accelerationTime.BaseValue + extraForce.BaseValue - totalLoadMass.BaseValue * peakDeceleration.BaseValue, extraForce.BaseValue - totalLoadMass.BaseValue * peakDeceleration.BaseValue) / Parent.MechanicalEfficiency.BaseValue;
						break;
				}
				// As for acceleration, NaN is stored as infinity so ValidateMotor reports it as
				// exceeding the rating.
				if (double.IsNaN(peakDecelerationForce.BaseValue))
				{
					peakDecelerationForce.BaseValue = double.PositiveInfinity;
				}
				OnPropertyChanged(new PropertyChangedEventArgs("PeakDecelerationForce"));
			}
		}

		/// <summary>
		/// Constant force during traverse: extra force plus viscous friction at top speed, divided
		/// by efficiency.
		/// </summary>
		private void calculateTotalTraverseForce()
		{
			if (!totalTraverseForce.UserEntered && extraForce.HasValue && dynamicFrictionForce.HasValue && Parent != null && Parent.MechanicalEfficiency.HasValue)
			{
				totalTraverseForce.BaseValue = (extraForce.BaseValue + dynamicFrictionForce.BaseValue) / Parent.MechanicalEfficiency.BaseValue;
				OnPropertyChanged(new PropertyChangedEventArgs("TotalTraverseForce"));
			}
		}

		/// <summary>
		/// Static friction opposes the net non-friction force, up to the parent's maximum. With a
		/// maximum of 10: a net force of 4 gives −4, 15 gives −10, −15 gives +10.
		/// </summary>
		private void calculateStaticFrictionForce()
		{
			if (!staticFrictionForce.UserEntered && parallelForce.HasValue && thrustForce.HasValue && inclineAngle.HasValue && Parent != null && Parent.MaximumStaticFrictionForce.HasValue)
			{
				double otherForce = thrustForce.BaseValue + Utilities.Sign(inclineAngle.BaseValue) * parallelForce.BaseValue;
				// Both zero is handled first so that Sign of zero never decides the result.
				if (otherForce == 0 && Parent.MaximumStaticFrictionForce.BaseValue == 0)
				{
					staticFrictionForce.BaseValue = 0;
				}
				else if (Math.Abs(otherForce) < Parent.MaximumStaticFrictionForce.BaseValue)
				{
					staticFrictionForce.BaseValue = -otherForce;
				}
				else
				{
					staticFrictionForce.BaseValue = -1 * Utilities.Sign(otherForce) * Parent.MaximumStaticFrictionForce.BaseValue;
				}
			}
		}

		/// <summary>
		/// Holding force while stationary; when static friction can cancel the net force it does,
		/// e.g. thrust 4 with maximum friction 10 gives (4 − 4) / efficiency = 0.
		/// </summary>
		private void calculateTotalDwellForce()
		{
			if (!totalDwellForce.UserEntered && parallelForce.HasValue && thrustForce.HasValue && inclineAngle.HasValue && staticFrictionForce.HasValue && Parent != null && Parent.MechanicalEfficiency.HasValue)
			{
				totalDwellForce.BaseValue = (thrustForce.BaseValue + Utilities.Sign(inclineAngle.BaseValue) * parallelForce.BaseValue + staticFrictionForce.BaseValue) / Parent.MechanicalEfficiency.BaseValue;
				OnPropertyChanged(new PropertyChangedEventArgs("TotalDwellForce"));
			}
		}

		/// <summary>
		/// Guards on the same inputs RmsCalculator checks, then reuses it with a single-element
		/// array so the per-move and multi-move RMS stay identical.
		/// </summary>
		private void calculateTotalRmsForce()
		{
			if (!totalRmsForce.UserEntered && TotalMoveTime.HasValue && totalLoadMass.HasValue && extraForce.HasValue && PeakAcceleration.HasValue && AccelerationTime.HasValue && TotalTraverseForce.HasValue && TraverseTime.HasValue && PeakDeceleration.HasValue && DecelerationTime.HasValue && TotalDwellForce.HasValue && DwellTime.HasValue
				&& Parent != null && Parent.MechanicalEfficiency.HasValue && Parent.DynamicFrictionCoefficient.HasValue)
			{
				// RmsCalculator returns NaN only when the move time is zero; that is stored as
				// infinity so the continuous force check fails.
				double rms = RmsCalculator(new LinearMoveData[] { this });
				if (double.IsNaN(rms))
				{
					totalRmsForce.BaseValue = double.PositiveInfinity;
				}
				else
				{
					totalRmsForce.BaseValue = rms;
				}
				OnPropertyChanged(new PropertyChangedEventArgs("TotalRmsForce"));
			}
		}

		/// <summary>
		/// Peak current is a peak force divided by the force constant, as a magnitude; a zero force
		/// constant gives infinity.
		/// </summary>
		private void calculatePeakCurrent()
		{
			if (!peakCurrent.UserEntered && accelerationTime.HasValue && decelerationTime.HasValue && Motor != null)
			{
				// When acceleration takes longer than deceleration the deceleration force is used,
				// otherwise the acceleration force; if the chosen force has no value, nothing is
				// updated.
				if (accelerationTime.BaseValue > decelerationTime.BaseValue)
				{
					if (peakDecelerationForce.HasValue)
					{
						peakCurrent.BaseValue = Math.Abs(peakDecelerationForce.BaseValue / Motor.ForceConstant.BaseValue);
						OnPropertyChanged(new PropertyChangedEventArgs("PeakCurrent"));
					}
				}
				else
				{
					if (peakAccelerationForce.HasValue)
					{
						peakCurrent.BaseValue = Math.Abs(peakAccelerationForce.BaseValue / Motor.ForceConstant.BaseValue);
						OnPropertyChanged(new PropertyChangedEventArgs("PeakCurrent"));
					}
				}
			}
		}

		/// <summary>
		/// RMS current is the RMS force over the force constant, as a magnitude.
		/// </summary>
		private void calculateRmsCurrent()
		{
			if (!rmsCurrent.UserEntered && totalRmsForce.HasValue && Motor != null)
			{
				rmsCurrent.BaseValue = Math.Abs(totalRmsForce.BaseValue / Motor.ForceConstant.BaseValue);
				OnPropertyChanged(new PropertyChangedEventArgs("RmsCurrent"));
			}
		}

		/// <summary>
		/// Steady-state coil temperature: ambient plus thermal resistance times copper loss, where
		/// loss is (F_rms / motor constant)². For F = 100, constant 20 and resistance 2: 25 W of
		/// loss, ambient + 50.
		/// </summary>
		private void calculateFinalCoilTemperature()
		{
			if (!finalCoilTemperature.UserEntered && Motor != null && totalRmsForce.HasValue && Parent.AmbientTemperature.HasValue)
			{
				finalCoilTemperature.BaseValue = Parent.AmbientTemperature.BaseValue + Motor.ThermalResistance.BaseValue * Math.Pow(totalRmsForce.BaseValue / Motor.MotorConstant.BaseValue, 2.0);
				OnPropertyChanged(new PropertyChangedEventArgs("FinalCoilTemperature"));
			}
		}

		/// <summary>
		/// Required supply voltage: back EMF at top speed plus the I·R drop at peak acceleration
		/// current using the hot winding resistance, multiplied by BusVoltageScaleFactor.
		/// </summary>
		private void calculateMinimumBusVoltage()
		{
			if (!minimumBusVoltage.UserEntered && maximumLinearSpeed.HasValue && peakAccelerationForce.HasValue && Motor != null)
			{
				minimumBusVoltage.BaseValue = BusVoltageScaleFactor * (Motor.BackEmfConstant.BaseValue * Math.Abs(maximumLinearSpeed.BaseValue)
					+ Math.Abs(peakAccelerationForce.BaseValue) / Motor.ForceConstant.BaseValue * Motor.ResistanceAtMaxTemp.BaseValue);
				OnPropertyChanged(new PropertyChangedEventArgs("MinimumBusVoltage"));
			}
		}

		#endregion

		#region Plotting

		/// <summary>
		/// Uses the units of this move's own fields and the plot time unit.
		/// </summary>
		public override MotorSizerPlotData GeneratePlot(int points)
		{
			return GeneratePlot(points, DistanceUnit, SpeedUnit, AccelerationUnit, TimeUnit);
		}

		/// <summary>
		/// Untyped overload for callers working with the base class; the casts throw if the objects
		/// are not of the linear unit types.
		/// </summary>
		public override MotorSizerPlotData GeneratePlot(int points, object distanceUnit, object speedUnit, object accelerationUnit, object timeUnit)
		{
			return GeneratePlot(points, (LengthUnit)distanceUnit, (SpeedUnit)speedUnit, (AccelerationUnit)accelerationUnit, (TimeUnit)timeUnit);
		}

		/// <summary>
		/// Builds three piecewise functions of time in base units (position, speed, acceleration)
		/// for the selected profile, then samples them evenly over the total move time into the
		/// requested display units.
		/// </summary>
		public MotorSizerPlotData GeneratePlot(int points, LengthUnit distanceUnit, SpeedUnit speedUnit, AccelerationUnit accelerationUnit, TimeUnit timeUnit)
		{
			Converter<double, double> xddcn;
			Converter<double, double> xdcn;
			Converter<double, double> xcn;
			switch (accelerationProfile)
			{
				case AccelerationProfile.Constant:
					{
						// t1, t2 and t3 are the end times of the acceleration, traverse and
						// deceleration phases; after t3 the dwell phase has zero motion.
						double t1 = accelerationTime.BaseValue;
						double t2 = t1 + traverseTime.BaseValue;
						double t3 = t2 + decelerationTime.BaseValue;
						double Apk = peakAcceleration.BaseValue;
						double Dpk = peakDeceleration.BaseValue;
						// Speed at the end of acceleration and the distances at each phase end.
						// Example: ta = 1, tt = 2, td = 1 and Apk = 1 give Vf2 = 1, Xf1 = 0.5, Xf2
						// = 2.5 and Xf3 = 3.
						double Vf2 = Apk * t1;
						double Xf1 = Vf2 * t1 / 2;
						double Xf2 = Xf1 + Vf2 * (t2 - t1); // == Apk * t1 * (t1 / 2.0 + t2 - t1);
						// The deceleration distance is a triangle under the speed curve; the speed
						// Dpk·(t3 − t) matches Vf2 at t2 because the computed peaks satisfy Dpk·td
						// = Apk·ta.
						double Xf3 = Xf2 + Vf2 * (t3 - t2) / 2.0;
						xddcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t <= t1)
								{
									return Apk;
								}
								else if (t < t2)
								{
									return 0;
								}
								else if (t <= t3)
								{
									return -Dpk;
								}
								else
								{
									return 0;
								}
							});
						xdcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t < t1)
								{
									return Apk * t;
								}
								else if (t < t2)
								{
									return Vf2;
								}
								else if (t < t3)
								{
									return Dpk * (t3 - t);
								}
								else
								{
									return 0;
								}
							});
						xcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t < t1)
								{
									return Apk * Math.Pow(t, 2) / 2;
								}
								else if (t < t2)
								{
									return Xf1 + Vf2 * (t - t1);
								}
								else if (t < t3)
								{
									return Xf2 + Vf2 * (t - t2) - Dpk * Math.Pow(t - t2, 2) / 2;
								}
								else
								{
									return Xf3;
								}
							});
					}
					break;

				case AccelerationProfile.Triangular:
					{
						// t01 and t23 are the midpoints where the triangular acceleration and
						// deceleration reach their peaks.
						double t01 = accelerationTime.BaseValue / 2.0;
						double t1 = accelerationTime.BaseValue;
						double t2 = t1 + traverseTime.BaseValue;
						double t23 = t2 + decelerationTime.BaseValue / 2.0;
						double t3 = t2 + decelerationTime.BaseValue;
						double Apk = peakAcceleration.BaseValue;
						double Dpk = peakDeceleration.BaseValue;
						// Am and Dm are the ramp slopes (jerk) needed to reach the peak in half a
						// phase. Example: t1 = 1 and Apk = 2 give Am = 4, Vf1 = 1 and Xf1 = 0.5.
						double Am = Apk / (t1 / 2.0);
						double Dm = Dpk / ((t3 - t2) / 2.0);
						double Vf1 = Apk * t1 / 2.0;
						double Xf1 = Vf1 * t1 / 2.0;
						double Vf2 = Vf1;
						double Xf2 = Xf1 + Vf1 * (t2 - t1);
						double Xf3 = Xf2 + Vf2 * (t3 - t2) / 2.0;
						xddcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t <= t01)
								{
									return Am * t;
								}
								else if (t <= t1)
								{
									return Am * (t1 - t);
								}
								else if (t < t2)
								{
									return 0;
								}
								else if (t <= t23)
								{
									return -Dm * (t - t2);
								}
								else if (t <= t3)
								{
									return -Dm * (t3 - t);
								}
								else
								{
									return 0;
								}
							});
						xdcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t <= t01)
								{
									return Am * Math.Pow(t, 2) / 2;
								}
								else if (t <= t1)
								{
									return Vf1 - Am * Math.Pow(t1 - t, 2) / 2;
								}
								else if (t < t2)
								{
									return Vf2;
								}
								else if (t <= t23)
								{
									return Vf2 - Dm * Math.Pow(t - t2, 2) / 2;
								}
								else if (t <= t3)
								{
									return Dm * Math.Pow(t3 - t, 2) / 2;
								}
								else
								{
									return 0;
								}
							});
						xcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t <= t01)
								{
									return Am / 6.0 * Math.Pow(t, 3);
								}
								else if (t <= t1)
								{
									return Vf1 * (t - t01) - Am / 6.0 * Math.Pow(t - t1, 3);
								}
								else if (t < t2)
								{
									return Xf1 + Vf1 * (t - t1);
								}
								else if (t <= t23)
								{
									return Xf3 - Vf2 * (t23 - t) + Dm / 6.0 * Math.Pow(t2 - t, 3);
								}
								else if (t <= t3)
								{
									return Xf3 - Dm / 6.0 * Math.Pow(t3 - t, 3);
								}
								else
								{
									return Xf3;
								}
							});
					}
					break;

				case AccelerationProfile.Sinusoidal:
					{
						// Sinusoidal curves use the computed maximum speed as the plateau; the
						// acceleration is a half sine over each phase.
						double t1 = accelerationTime.BaseValue;
						double t2 = t1 + traverseTime.BaseValue;
						double t3 = t2 + decelerationTime.BaseValue;
						double Apk = peakAcceleration.BaseValue;
						double Dpk = peakDeceleration.BaseValue;
						double Vf1 = maximumLinearSpeed.BaseValue;
						double Vf2 = maximumLinearSpeed.BaseValue;
						// Distance covered during a half-sine acceleration equals Vf1·t1/2, which
						// is Apk·t1²/π when Vf1 = 2·Apk·t1/π.
						double Xf1 = Apk * Math.Pow(t1, 2) / Math.PI;
						double Xf2 = Xf1 + Vf2 * (t2 - t1);
						double Xf3 = Xf2 + Dpk * Math.Pow(t3 - t2, 2) / Math.PI;
						xddcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t <= t1)
								{
									return Apk * Math.Sin(t * Math.PI / t1);
								}
								else if (t < t2)
								{
									return 0;
								}
								else if (t <= t3)
								{
									return -Dpk * Math.Sin((t - t2) * Math.PI / (t3 - t2));
								}
								else
								{
									return 0;
								}
							});
						xdcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t <= t1)
								{
									return Vf1 / 2.0 - Vf1 / 2.0 * Math.Cos(t * Math.PI / t1);
								}
								else if (t < t2)
								{
									return Vf1;
								}
								else if (t <= t3)
								{
									return Vf1 / 2.0 - Vf1 / 2.0 * Math.Cos((t - t3) * Math.PI / (t3 - t2));
								}
								else
								{
									return 0;
								}
							});
						xcn = new Converter<double, double>(
							t =>
							{
								if (t < 0)
								{
									return 0;
								}
								else if (t < t1)
								{
									return Vf1 / 2.0 * t - Xf1 / Math.PI * Math.Sin(t * Math.PI / t1);
								}
								else if (t < t2)
								{
									return Xf1 + Vf1 * (t - t1);
								}
								else if (t < t3)
								{
									return (Xf3 - Xf2) / Math.PI * Math.Sin((t - t2) * Math.PI / (t3 - t2)) + Vf2 * t - Vf2 / 2.0 * (t - t2) - Xf1;
								}
								else
								{
									return Xf3;
								}
							});
					}
					break;

				// Any profile value without a curve definition stops plotting instead of returning
				// empty data.
				default:
					throw new NotImplementedException(accelerationProfile.ToString() + " plot is not implemented");
			}

			// Reusable converters: each sample is set in base units and read back in the requested
			// display unit.
			Unitable<LengthUnit> x = new Unitable<LengthUnit>(0, distanceUnit);
			Unitable<SpeedUnit> v = new Unitable<SpeedUnit>(0, speedUnit);
			Unitable<AccelerationUnit> a = new Unitable<AccelerationUnit>(0, accelerationUnit);
			Unitable<TimeUnit> t = new Unitable<TimeUnit>(0, timeUnit);

			MotorSizerPlotData plotData = new MotorSizerPlotData(points, distanceUnit, speedUnit, accelerationUnit, timeUnit);

			// The first sample is at time zero and the last at the total move time; for 5 points
			// and a total of 4, samples fall at 0, 1, 2, 3 and 4.
			for (int i = 0; i < points; i++)
			{
				double time = totalMoveTime.BaseValue * i / (points - 1);
				x.BaseValue = xcn(time);
				plotData.DistanceData[i] = x.Value;
				v.BaseValue = xdcn(time);
				plotData.SpeedData[i] = v.Value;
				a.BaseValue = xddcn(time);
				plotData.AccelerationData[i] = a.Value;
				t.BaseValue = time;
				plotData.TimeData[i] = t.Value;
			}
			return plotData;
		}

		#endregion

		/// <summary>
		/// Re-runs validation against the parent's motor, stores the result and messages in
		/// base-class fields, recolours this tree node, and notifies listeners.
		/// </summary>
		private void checkMotorValid()
		{
			motorValid = ValidateMotor(Parent.Motor, out motorErrors);

			// update the appearance of the moves
			Override.NodeAppearance.ForeColor = motorValid ? System.Drawing.Color.Black : System.Drawing.Color.Red;
			// Invalid moves draw in red with a maroon selection, so problems remain visible while
			// selected.
			Override.SelectedNodeAppearance.BackColor = motorValid ? System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.Highlight) : System.Drawing.Color.Maroon;

			OnPropertyChanged(new PropertyChangedEventArgs("MotorValid"));
			if (MotorValidChanged != null)
			{
				MotorValidChanged();
			}
		}

		/// <summary>
		/// A motor of another kind becomes null after the cast and is therefore reported as "No
		/// Motor Set".
		/// </summary>
		public override bool ValidateMotor(MotorData motor)
		{
			return ValidateMotor(motor as LinearMotorData);
		}

		public bool ValidateMotor(LinearMotorData motor)
		{
			string errors;
			return ValidateMotor(motor, out errors);
		}

		/// <summary>
		/// Collects every applicable message instead of stopping at the first. Any message,
		/// warnings included, makes the result false.
		/// </summary>
		private bool ValidateMotor(LinearMotorData motor, out string errors)
		{
			bool retVal = true;
			StringBuilder errorBuilder = new StringBuilder();

			// A stationary move must have zero motion times but a nonzero dwell, otherwise the
			// cycle has zero length.
			if (travelLength.BaseValue == 0)
			{
				if (accelerationTime.BaseValue != 0 || traverseTime.BaseValue != 0 || decelerationTime.BaseValue != 0)
				{
					errorBuilder.AppendLine("If Length of Travel is zero, Acceleration Time, Traverse Time, and Deceleration Time must all also be zero.");
					retVal = false;
				}
				if (dwellTime.BaseValue == 0)
				{
					errorBuilder.AppendLine("If Length of Travel is zero, Dwell Time cannot be zero.");
					retVal = false;
				}
			}
			// A real move needs nonzero acceleration and deceleration times; otherwise speed and
			// forces become infinite.
			if ((accelerationTime.BaseValue == 0 || decelerationTime.BaseValue == 0) && travelLength.BaseValue != 0)
			{
				errorBuilder.AppendLine("If Length of Travel is nonzero, Acceleration Time and Deceleration Time must both also be nonzero");
				retVal = false;
			}

			if (motor == null)
			{
				errorBuilder.AppendLine("No Motor Set");
				retVal = false;
			}
			else
			{
				// The temperature checks are exclusive: 125 and above is an error, 90 to 125 a
				// warning, and below that a rise of more than 20 above ambient is still reported.
				if (finalCoilTemperature.BaseValue >= 125.0)
				{
					errorBuilder.AppendLine("Coil temperature exceeds maximum rated value");
					retVal = false;
				}
				else if (finalCoilTemperature.BaseValue >= 90.0)
				{
					errorBuilder.AppendLine("Warning: Coil temperature is above 90°C");
					retVal = false;
				}
				else if (finalCoilTemperature.BaseValue - Parent.AmbientTemperature.BaseValue > 20.0)
				{
					errorBuilder.AppendLine("Warning: The final coil temperature exceeds the ambient temperature by more than 20°C. The accuracy/repeatability of the process might be affected. Review the process time to decrease the temperature difference.");
					retVal = false;
				}
				// Any required bus voltage of 370 or more is rejected.
				if (minimumBusVoltage.BaseValue >= 370.0)
				{
					errorBuilder.AppendLine("Minimum bus voltage exceeds motor rating");
					retVal = false;
				}
				// Every phase force is compared with the peak rating; reaching it is an error, and
				// reaching 95% is a warning. Example: rating 100 and peak acceleration force 96
				// gives the warning and false.
				if (peakAccelerationForce.BaseValue >= motor.PeakForce.BaseValue
					|| totalTraverseForce.BaseValue >= motor.PeakForce.BaseValue
					|| peakDecelerationForce.BaseValue >= motor.PeakForce.BaseValue
					|| totalDwellForce.BaseValue >= motor.PeakForce.BaseValue)
				{
					errorBuilder.AppendLine("Peak stall force exceeds motor rating");
					retVal = false;
				}
				else if (peakAccelerationForce.BaseValue >= motor.PeakForce.BaseValue * 0.95
					|| totalTraverseForce.BaseValue >= motor.PeakForce.BaseValue * 0.95
					|| peakDecelerationForce.BaseValue >= motor.PeakForce.BaseValue * 0.95
					|| totalDwellForce.BaseValue >= motor.PeakForce.BaseValue * 0.95)
				{
					errorBuilder.AppendLine("Warning: Peak stall force is within 5% of rated value");
					retVal = false;
				}

				// The RMS force is checked against the continuous rating with the same 100% and
				// 95% thresholds.
				if (totalRmsForce.BaseValue >= motor.ContinuousForce.BaseValue)
				{
					errorBuilder.AppendLine("Continuous stall force exceeds motor rating");
					retVal = false;
				}
				else if (totalRmsForce.BaseValue >= motor.ContinuousForce.BaseValue * 0.95)
				{
					errorBuilder.AppendLine("Warning: continuous stall force is within 5% of rated value");
					retVal = false;
				}
			}

			errors = errorBuilder.ToString();

			return retVal;
		}

		/// <summary>
		/// Builds a new move with the same name, then copies each public unit-carrying property by
		/// reflection. The profile is set through its property, so the copy recalculates with it.
		/// </summary>
		public override MoveData Clone()
		{
			LinearMoveData retVal = new LinearMoveData(this.Name);
			foreach (PropertyInfo publicProperty in this.GetType().GetProperties())
			{
				if (typeof(IUnitableEmptiableWithEvents).IsAssignableFrom(publicProperty.PropertyType))
				{
					IUnitableEmptiableWithEvents destination = publicProperty.GetValue(retVal, null) as IUnitableEmptiableWithEvents;
					IUnitableEmptiableWithEvents source = publicProperty.GetValue(this, null) as IUnitableEmptiableWithEvents;
					// Only user-enterable values are copied; the others are derived, so they are
					// left for the new object's handlers to compute.
					if (source.UserEnterable)
					{
						destination.BaseValue = source.BaseValue;
						destination.UserEntered = source.UserEntered;
					}
					// The display unit is copied for every property, computed ones too, so the
					// clone shows values the same way.
					destination.Unit = source.Unit;
				}
			}
			retVal.AccelerationProfile = this.AccelerationProfile;
			retVal.Comment = this.Comment;
			return retVal;
		}

		/// <summary>
		/// Adds an AccelerationProfile child with the enum name in a "value" attribute; the base
		/// class writes everything else.
		/// </summary>
		public override XmlElement ToXml(XmlElement parent)
		{
			XmlElement xmlNode = base.ToXml(parent);
			XmlDocument xmlDocument = xmlNode.OwnerDocument;
			XmlElement accelerationProfileElement = xmlDocument.CreateElement("AccelerationProfile");
			xmlNode.AppendChild(accelerationProfileElement);
			XmlAttribute value = xmlDocument.CreateAttribute("value");
			accelerationProfileElement.Attributes.Append(value);
			value.InnerText = accelerationProfile.ToString();
			return xmlNode;
		}

		public override void FromXml(XmlElement from, Motors motorDataSet)
		{
			// The profile is read before the base values so any recalculation triggered while the
			// base loads already sees it; it is set on the field, bypassing the setter's events. A
			// missing element throws a NullReferenceException, an unknown name an
			// ArgumentException.
			this.accelerationProfile = (AccelerationProfile)Enum.Parse(typeof(AccelerationProfile), from["AccelerationProfile"].Attributes["value"].Value);
			base.FromXml(from, motorDataSet);
		}

		/// <summary>
		/// The destination must be a LinearMoveData or the cast throws; the profile goes through
		/// the setter so the destination recalculates.
		/// </summary>
		public override void CopyTo(MotorSizerTreeNode destination)
		{
			base.CopyTo(destination);
			LinearMoveData destLinearMoveData = (LinearMoveData)destination;
			destLinearMoveData.AccelerationProfile = this.accelerationProfile;
		}
	}
}
