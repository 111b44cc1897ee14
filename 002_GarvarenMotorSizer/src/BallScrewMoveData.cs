/*
 * Models one ball-screw move: phase times, load, incline, travel and thrust go in, and the screw's
 * rotary speed, acceleration, torques, motor current, coil temperature and bus voltage come out.
 * Initialize hooks every input's ValueChanged and the acceleration profile to calculateOutputs,
 * and SetParent hooks the sequence's and motor's values to it as well. calculateOutputs runs
 * calculateMotion, calculateTorques and calculateElectrical in that order, each reading fields the
 * stage before it stored, then checks the motor. setComputed writes only values the user did not
 * enter. Clone, ToXml, FromXml and CopyTo carry the acceleration profile alongside what the base
 * class handles.
 */
using System.Xml;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Garvaren.Common;
using System.Text;
using System;
namespace Garvaren.MotorSizer
{
    /// <summary>
    /// A move whose linear travel is turned into screw rotation so that RotaryMoveData's formulas
    /// and plot can be reused. Its parent sequence supplies efficiency, friction and ambient
    /// temperature, and that sequence's motor supplies the screw and motor constants.
    /// </summary>
    public class BallScrewMoveData : MoveData, IRotaryPlotUnits
    {
        /// <summary>
        /// User-enterable inputs; Initialize replaces these instances and marks them enterable.
        /// </summary>
        private UnitableEmptiableWithEvents<TimeUnit> accelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<TimeUnit> traverseTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<TimeUnit> decelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<TimeUnit> dwellTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<MassUnit> loadMass = new UnitableEmptiableWithEvents<MassUnit>();
        private UnitableEmptiableWithEvents<AngleUnit> inclineAngle = new UnitableEmptiableWithEvents<AngleUnit>();
        private UnitableEmptiableWithEvents<LengthUnit> travelLength = new UnitableEmptiableWithEvents<LengthUnit>();
        private UnitableEmptiableWithEvents<ForceUnit> thrustForce = new UnitableEmptiableWithEvents<ForceUnit>();

        /// <summary>
        /// Derived from the phase times unless the user entered them.
        /// </summary>
        private UnitableEmptiableWithEvents<TimeUnit> totalMoveTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<PercentUnit> dutyCycle = new UnitableEmptiableWithEvents<PercentUnit>();

        /// <summary>
        /// Outputs created in Initialize and filled by calculateOutputs; a value the user entered
        /// is never overwritten, since setComputed skips it.
        /// </summary>
        private UnitableEmptiableWithEvents<AngularSpeedUnit> maximumRotarySpeed;
        private UnitableEmptiableWithEvents<TorqueUnit> rollingFrictionTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> frictionTorque;
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakAcceleration;
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakDeceleration;
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakOverallAcceleration;
        private UnitableEmptiableWithEvents<InertiaUnit> totalLoadInertia;
        private UnitableEmptiableWithEvents<TorqueUnit> totalExternalTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalAccelerationTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalDecelerationTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalTraverseTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalDwellTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalRmsTorque;
        private UnitableEmptiableWithEvents<CurrentUnit> peakCurrent;
        private UnitableEmptiableWithEvents<CurrentUnit> rmsCurrent;
        private UnitableEmptiableWithEvents<TemperatureUnit> finalCoilTemperature;
        private UnitableEmptiableWithEvents<VoltageUnit> minimumBusVoltage;

        private MethodInvoker ambientTemperatureChanged;
        private MethodInvoker mechanicalEfficiencyChanged;

        /// <summary>
        /// Returns the time-weighted RMS of the phase torques over all given moves: squared torque
        /// times duration is summed across moves, divided by the summed time and rooted. Example,
        /// constant profile with torques 2, 1, −1, 0 over 0.25, 1, 0.25, 1: (4·0.25 + 1·1 + 1·0.25
        /// + 0) / 2.5 = 0.9, so about 0.949.
        /// </summary>
        public static double RmsCalculator(BallScrewMoveData[] ballScrewDatas)
        {
            // NaN marks that no move has been counted yet; the first counted move resets it to 0
            // so the sums can start.
            double totalTime = double.NaN;
            double allTorquesSquared = 0;

            foreach (var ballScrewData in ballScrewDatas)
            {
                // Moves whose torques are not computed yet (for example without a screw pitch) are
                // skipped, so an all-skipped set yields NaN.
                if (!ballScrewData.totalAccelerationTorque.HasValue || !ballScrewData.totalDecelerationTorque.HasValue ||
                    !ballScrewData.totalTraverseTorque.HasValue || !ballScrewData.totalDwellTorque.HasValue ||
                    !ballScrewData.dwellTime.HasValue || !ballScrewData.totalMoveTime.HasValue ||
                    !ballScrewData.Parent.MechanicalEfficiency.HasValue)
                {
                    continue;
                }
                if (double.IsNaN(totalTime))
                {
                    totalTime = 0;
                }
                // Phase times are taken in base units, like every torque below, so the result is a
                // base-unit torque.
                double ta = ballScrewData.accelerationTime.BaseValue;
                double tt = ballScrewData.traverseTime.BaseValue;
                double td = ballScrewData.decelerationTime.BaseValue;
                double tw = ballScrewData.dwellTime.BaseValue;
                if (ballScrewData.accelerationProfile == AccelerationProfile.Constant)
                {
                    // As RotaryMoveData: each phase adds torque squared times its duration, over
                    // the sum of the four phase times.
                    allTorquesSquared += Math.Pow(ballScrewData.totalAccelerationTorque.BaseValue, 2) * ta +
                                         Math.Pow(ballScrewData.totalTraverseTorque.BaseValue, 2) * tt +
                                         Math.Pow(ballScrewData.totalDecelerationTorque.BaseValue, 2) * td +
                                         Math.Pow(ballScrewData.totalDwellTorque.BaseValue, 2) * tw;
                    totalTime += ta + tt + td + tw;
                }
                else
                {
                    // As RotaryMoveData: the inertial torque of a triangular ramp has a mean square
                    // of a third of its peak squared, that of a half sine a half. The external
                    // torque counts separately over both ramps, and the denominator is
                    // totalMoveTime.
                    double meanSquareDivisor = ballScrewData.accelerationProfile == AccelerationProfile.Triangular ? 3 : 2;
                    // Here the raw inertial and external torques are used, so they are divided by
                    // the efficiency squared; the stored traverse and dwell torques already
                    // include the efficiency.
                    double efficiencySquared = Math.Pow(ballScrewData.Parent.MechanicalEfficiency.BaseValue, 2);
                    double inertiaSquared = Math.Pow(ballScrewData.totalLoadInertia.BaseValue, 2);
                    allTorquesSquared += inertiaSquared * Math.Pow(ballScrewData.peakAcceleration.BaseValue, 2) * ta / (meanSquareDivisor * efficiencySquared) +
                                         inertiaSquared * Math.Pow(ballScrewData.peakDeceleration.BaseValue, 2) * td / (meanSquareDivisor * efficiencySquared) +
                                         Math.Pow(ballScrewData.totalExternalTorque.BaseValue, 2) * (ta + td) / efficiencySquared +
                                         Math.Pow(ballScrewData.totalTraverseTorque.BaseValue, 2) * tt +
                                         Math.Pow(ballScrewData.totalDwellTorque.BaseValue, 2) * tw;
                    // totalMoveTime includes dwell, the same span the constant branch sums phase
                    // by phase.
                    totalTime += ballScrewData.totalMoveTime.BaseValue;
                }
            }

            return Math.Sqrt((allTorquesSquared / totalTime));
        }
        #region Accessors
        public UnitableEmptiableWithEvents<TimeUnit> AccelerationTime
        {
            get { return accelerationTime; }
        }
        public UnitableEmptiableWithEvents<TimeUnit> TraverseTime
        {
            get { return traverseTime; }
        }
        public UnitableEmptiableWithEvents<TimeUnit> DecelerationTime
        {
            get { return decelerationTime; }
        }
        public UnitableEmptiableWithEvents<TimeUnit> DwellTime
        {
            get { return dwellTime; }
        }
        public UnitableEmptiableWithEvents<MassUnit> LoadMass
        {
            get { return loadMass; }
        }
        public UnitableEmptiableWithEvents<AngleUnit> InclineAngle
        {
            get { return inclineAngle; }
        }
        public UnitableEmptiableWithEvents<LengthUnit> TravelLength
        {
            get { return travelLength; }
        }
        public UnitableEmptiableWithEvents<ForceUnit> ThrustForce
        {
            get { return thrustForce; }
        }
        public UnitableEmptiableWithEvents<TimeUnit> TotalMoveTime
        {
            get { return totalMoveTime; }
        }
        public UnitableEmptiableWithEvents<PercentUnit> DutyCycle
        {
            get { return dutyCycle; }
        }
        public UnitableEmptiableWithEvents<AngularSpeedUnit> MaximumRotarySpeed
        {
            get { return maximumRotarySpeed; }
        }
        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakAcceleration
        {
            get { return peakAcceleration; }
        }
        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakDeceleration
        {
            get { return peakDeceleration; }
        }
        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakOverallAcceleration
        {
            get { return peakOverallAcceleration; }
        }
        public UnitableEmptiableWithEvents<TorqueUnit> TotalAccelerationTorque
        {
            get { return totalAccelerationTorque; }
        }
        public UnitableEmptiableWithEvents<TorqueUnit> TotalDecelerationTorque
        {
            get { return totalDecelerationTorque; }
        }
        public UnitableEmptiableWithEvents<TorqueUnit> TotalTraverseTorque
        {
            get { return totalTraverseTorque; }
        }
        public UnitableEmptiableWithEvents<TorqueUnit> TotalDwellTorque
        {
            get { return totalDwellTorque; }
        }
        public UnitableEmptiableWithEvents<TorqueUnit> TotalRmsTorque
        {
            get { return totalRmsTorque; }
        }
        public UnitableEmptiableWithEvents<CurrentUnit> PeakCurrent
        {
            get { return peakCurrent; }
        }
        public UnitableEmptiableWithEvents<CurrentUnit> RmsCurrent
        {
            get { return rmsCurrent; }
        }
        public UnitableEmptiableWithEvents<TemperatureUnit> FinalCoilTemperature
        {
            get { return finalCoilTemperature; }
        }
        public UnitableEmptiableWithEvents<VoltageUnit> MinimumBusVoltage
        {
            get { return minimumBusVoltage; }
        }
        public UnitableEmptiableWithEvents<TorqueUnit> OverallRmsTorque
        {
            // Reports the sequence's combined RMS torque; without a parent each call returns a new
            // empty value, so anything set on it is not kept.
            get { return Parent != null ? Parent.TotalRmsTorque : new UnitableEmptiableWithEvents<TorqueUnit>(); }
        }

        /// <summary>
        /// The screw's angle is plotted in the unit of the move's only angle, its incline.
        /// </summary>
        public AngleUnit DistanceUnit
        {
            get { return inclineAngle.Unit; }
        }
        public AngularSpeedUnit SpeedUnit
        {
            // The plot's speed and acceleration units follow the units of the computed outputs
            // they draw.
            get { return maximumRotarySpeed.Unit; }
        }
        public AngularAccelerationUnit AccelerationUnit
        {
            get { return peakOverallAcceleration.Unit; }
        }
        /// <summary>
        /// As in RotaryMoveData, the extreme of the five time units by the plot-unit setting.
        /// </summary>
        public override TimeUnit TimeUnit
        {
            get
            {
                return UnitConverter.GetExtremeUnit(Garvaren.MotorSizer.Properties.Settings.Default.UseWhichUnitForPlots,
                    totalMoveTime.Unit, accelerationTime.Unit, traverseTime.Unit, decelerationTime.Unit, dwellTime.Unit);
            }
        }

        /// <summary>
        /// Hides the base Parent and gives null when the parent is not a BallScrewSequenceData.
        /// </summary>
        public new BallScrewSequenceData Parent { get { return base.Parent as BallScrewSequenceData; } }
        /// <summary>
        /// Null without a parent; calculateElectrical then returns early and RadiansPerMeter falls
        /// to 0, which stops motion and torque calculation.
        /// </summary>
        private BallScrewMotorData Motor
        {
            get
            {
                if (Parent == null)
                    return null;
                return Parent.Motor;
            }
        }

        private MethodInvoker accelerationProfileChanged;
        private AccelerationProfile accelerationProfile;
        public AccelerationProfile AccelerationProfile
        {
            get
            {
                return this.accelerationProfile;
            }
            // Even assigning the same profile raises PropertyChanged and reruns calculateOutputs,
            // since k in calculateMotion and the RMS formula depend on it.
            set
            {
                this.accelerationProfile = value;
                OnPropertyChanged(new PropertyChangedEventArgs("AccelerationProfile"));
                if (accelerationProfileChanged != null)
                    accelerationProfileChanged();
            }
        }
        #endregion

        #region Initialization and Accessors

        /// <summary>
        /// Registers the move with the container under an empty name before building its values.
        /// </summary>
        public BallScrewMoveData(IContainer container)
            : base("")
        {
            container.Add(this);

            Initialize();
        }
        public BallScrewMoveData(string name)
            : base(name)
        {
            Initialize();
        }
        public BallScrewMoveData()
            : this("")
        { }

        /// <summary>
        /// Builds fresh value objects, attaches handlers and sets defaults; each constructor calls
        /// it, so the values exist before any outside code can reach them.
        /// </summary>
        private void Initialize()
        {
            this.movementType = MovementType.BallScrew;

            accelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
            traverseTime = new UnitableEmptiableWithEvents<TimeUnit>();
            decelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
            dwellTime = new UnitableEmptiableWithEvents<TimeUnit>();
            loadMass = new UnitableEmptiableWithEvents<MassUnit>();
            inclineAngle = new UnitableEmptiableWithEvents<AngleUnit>();
            travelLength = new UnitableEmptiableWithEvents<LengthUnit>();
            thrustForce = new UnitableEmptiableWithEvents<ForceUnit>();
            totalMoveTime = new UnitableEmptiableWithEvents<TimeUnit>();
            dutyCycle = new UnitableEmptiableWithEvents<PercentUnit>();
			
			maximumRotarySpeed = new UnitableEmptiableWithEvents<AngularSpeedUnit>();
			rollingFrictionTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
			frictionTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
			peakAcceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();
			peakDeceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();
			peakOverallAcceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();
			totalAccelerationTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
			totalDecelerationTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
			totalTraverseTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
			totalDwellTorque = new UnitableEmptiableWithEvents<TorqueUnit>(0);
			totalRmsTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
			peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
			rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
			finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
			minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();
			
			// Inertia and external torque have no public property, so Clone's reflection never
			// sees them; they are always recomputed.
			totalLoadInertia = new UnitableEmptiableWithEvents<InertiaUnit>();
			totalExternalTorque = new UnitableEmptiableWithEvents<TorqueUnit>();

            peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
            rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
            finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
            minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();

            this.accelerationTime.ValueChanged += this.calculateTotalMoveTime;
            this.traverseTime.ValueChanged += this.calculateTotalMoveTime;
            this.decelerationTime.ValueChanged += this.calculateTotalMoveTime;
            this.dwellTime.ValueChanged += this.calculateTotalMoveTime;

            // Duty cycle also listens on totalMoveTime so that a user-entered total still updates
            // it; dwell reaches it only through the total.
            this.accelerationTime.ValueChanged += this.calculateDutyCycle;
            this.traverseTime.ValueChanged += this.calculateDutyCycle;
            this.decelerationTime.ValueChanged += this.calculateDutyCycle;
            this.totalMoveTime.ValueChanged += this.calculateDutyCycle;

            // Every input, the profile and any parent or motor value recomputes all outputs, in
            // the order in which they depend on each other. The phase times sum the total move time
            // before they recompute, so the total needs no hook of its own.
            foreach (IUnitableEmptiableWithEvents input in new IUnitableEmptiableWithEvents[] { accelerationTime, traverseTime, decelerationTime, dwellTime, loadMass, inclineAngle, travelLength, thrustForce })
            {
                input.ValueChanged += this.calculateOutputs;
            }
            this.accelerationProfileChanged += this.calculateOutputs;
            this.parentChanged += this.calculateOutputs;

            // Defaults are assigned only after every handler is attached; with no parent yet,
            // RadiansPerMeter is 0, so the motion and torque outputs stay unset.
            this.accelerationTime.UserValue = 250;
            this.traverseTime.UserValue = 1000;
            this.decelerationTime.UserValue = 250;
            this.dwellTime.UserValue = 1000;

            this.loadMass.UserValue = 0.25;
            this.inclineAngle.UserValue = 0;
            this.travelLength.UserValue = 100;
            this.thrustForce.UserValue = 0;

            // Only enterable values are copied by Clone, so these flags decide what a clone keeps.
            accelerationTime.UserEnterable = true;
            this.traverseTime.UserEnterable = true;
            this.decelerationTime.UserEnterable = true;
            this.dwellTime.UserEnterable = true;

            this.loadMass.UserEnterable = true;
            this.inclineAngle.UserEnterable = true;
            this.travelLength.UserEnterable = true;
            this.thrustForce.UserEnterable = true;
        }

       /// <summary>
       /// Runs calculateOutputs after a parent is attached or detached.
       /// </summary>
       private MethodInvoker parentChanged;
        /// <summary>
        /// The sequence whose values currently carry this move's handler, kept so it can be
        /// unsubscribed later.
        /// </summary>
        BallScrewSequenceData previousParent;
        /// <summary>
        /// Attaching first detaches from any earlier parent, so calculateOutputs is never
        /// subscribed twice to the same values. Replacing a parent therefore fires parentChanged
        /// twice, once for the detach and once for the attach; passing null only detaches, and
        /// passing the current parent detaches and reattaches it.
        /// </summary>
        public void SetParent(BallScrewSequenceData ballScrewSequenceData)
        {
            if(ballScrewSequenceData != null)
            {
                SetParent(null);                
                previousParent = ballScrewSequenceData;
                // Subscribes to the sequence's values and to those of its motor as it is at this
                // moment.
                foreach (IUnitableEmptiableWithEvents value in parentValues(ballScrewSequenceData))
                    value.ValueChanged += calculateOutputs;
                if (parentChanged != null)
                    parentChanged();
            }
            else if(previousParent != null)
            {
                foreach (IUnitableEmptiableWithEvents value in parentValues(previousParent))
                    value.ValueChanged -= calculateOutputs;
                previousParent = null;
                if (parentChanged != null)
                    parentChanged();
            }
        }

        /// <summary>
        /// Sums the four phase times once all have values and leaves a user-entered total alone.
        /// With 0.25, 1, 0.25 and 1 the total is 2.5.
        /// </summary>
        private void calculateTotalMoveTime()
        {
            if (!this.totalMoveTime.UserEntered)
            {
                if (accelerationTime.HasValue && traverseTime.HasValue && decelerationTime.HasValue && dwellTime.HasValue)
                {
                    this.totalMoveTime.BaseValue = (this.accelerationTime + this.traverseTime + this.decelerationTime + this.dwellTime).BaseValue;
                    OnPropertyChanged(new PropertyChangedEventArgs("TotalMoveTime"));
                }
            }
        }
        /// <summary>
        /// Fraction of the cycle spent moving, (ta + tt + td) / total, with dwell left out. With
        /// the times above, 1.5 / 2.5 = 0.6; with all four times zero it is 0 / 0, which is NaN.
        /// </summary>
        private void calculateDutyCycle()
        {
            if (!this.dutyCycle.UserEntered)
            {
                if (this.accelerationTime.HasValue && this.traverseTime.HasValue && this.decelerationTime.HasValue && this.totalMoveTime.HasValue)
                {
                    this.dutyCycle.BaseValue = (this.accelerationTime + this.traverseTime + this.decelerationTime).BaseValue / this.totalMoveTime.BaseValue;
                    OnPropertyChanged(new PropertyChangedEventArgs("DutyCycle"));
                }
            }
        }

        /// <summary>
        /// The sequence and motor values the outputs depend on. Cooling reaches the outputs through
        /// the motor's continuous torque and thermal resistance.
        /// </summary>
        private static IUnitableEmptiableWithEvents[] parentValues(BallScrewSequenceData sequence)
        {
            // The motor is read from the sequence at each call, so the list follows whatever motor
            // the sequence holds at that moment.
            BallScrewMotorData motor = sequence.Motor;
            return new IUnitableEmptiableWithEvents[] { sequence.AmbientTemperature, sequence.MechanicalEfficiency, sequence.MaximumStaticFrictionForce, sequence.DynamicFrictionCoefficient,
                motor.RotorInertia, motor.TorqueConstant, motor.ThermalResistance, motor.MotorConstant, motor.BackEmfConstant, motor.ResistanceAtMaxTemp,
                motor.PeakTorque, motor.ContinuousTorque, motor.CarriageMass, motor.ScrewDiameter, motor.ScrewLength, motor.ScrewPitch };
        }

        /// <summary>
        /// Screw rotation per meter of travel, 2π · pitch, in radians. It is 0 without a parent or
        /// for a stage without pitch, such as "(no stage)"; the speed and torque outputs then keep
        /// their values.
        /// </summary>
        private double RadiansPerMeter
        {
            // Example: a pitch value of 200 gives 400π ≈ 1256.6 rad per meter.
            get { return Motor != null && Motor.ScrewPitch.HasValue ? 2 * Math.PI * Motor.ScrewPitch.BaseValue : 0; }
        }

        /// <summary>
        /// Sets a computed value unless the user entered it. A NaN becomes +Infinity, as in
        /// RotaryMoveData, so the motor checks fail for it.
        /// </summary>
        private void setComputed<TUnit>(UnitableEmptiableWithEvents<TUnit> value, double baseValue, string propertyName)
        {
            if (!value.UserEntered)
            {
                value.BaseValue = double.IsNaN(baseValue) ? double.PositiveInfinity : baseValue;
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Order matters: the torques read the speed and accelerations just computed, and the
        /// electrical figures read the torques. The motor check runs only with a parent because
        /// ValidateMotor reads the parent's ambient temperature.
        /// </summary>
        private void calculateOutputs()
        {
            calculateMotion();
            calculateTorques();
            calculateElectrical();
            if (Parent != null)
                checkMotorValid();
        }

        /// <summary>
        /// The rotary formulas of RotaryMoveData, with the travel turned into the screw angle θ =
        /// 2π · pitch · L: peak speed 2θ / (ta + 2tt + td), peak ramp acceleration k · θ / t / (ta
        /// + 2tt + td) with k = 2 (constant), 4 (triangular) or π (sinusoidal).
        /// </summary>
        private void calculateMotion()
        {
            // Any missing input returns early and leaves earlier outputs in place rather than
            // clearing them.
            if (RadiansPerMeter == 0 || !travelLength.HasValue || !accelerationTime.HasValue || !traverseTime.HasValue || !decelerationTime.HasValue)
                return;
            // Example: 0.1 m at 1256.6 rad/m is about 125.7 rad; with ta = td = 0.25 and tt = 1,
            // span = 2.5, so speed 2·125.7/2.5 ≈ 100.5 rad/s and constant-profile acceleration
            // 2·125.7/0.25/2.5 ≈ 402 rad/s².
            double angle = travelLength.BaseValue * RadiansPerMeter;
            double ta = accelerationTime.BaseValue;
            double td = decelerationTime.BaseValue;
            double span = ta + 2 * traverseTime.BaseValue + td;
            // Any profile other than Constant and Triangular takes π.
            double k = accelerationProfile == AccelerationProfile.Constant ? 2 : accelerationProfile == AccelerationProfile.Triangular ? 4 : Math.PI;

            // Zero travel gives zero speed and accelerations before any division. A zero ramp time
            // with nonzero travel gives an infinite speed, and the divisions by ta or td below
            // give infinite accelerations.
            setComputed(maximumRotarySpeed, angle == 0 ? 0 : (ta == 0 || td == 0) ? double.PositiveInfinity : 2 * angle / span, "MaximumRotarySpeed");
            setComputed(peakAcceleration, angle == 0 ? 0 : k * angle / ta / span, "PeakAcceleration");
            setComputed(peakDeceleration, angle == 0 ? 0 : k * angle / td / span, "PeakDeceleration");
            // Reads the two values just set, so it must come after them; where either was user
            // entered, the user's value is used.
            setComputed(peakOverallAcceleration, Math.Max(Math.Abs(peakAcceleration.BaseValue), Math.Abs(peakDeceleration.BaseValue)), "PeakOverallAcceleration");
        }

        /// <summary>
        /// Load and carriage mass m reflect onto the screw as m / (2π · pitch)², the screw as a
        /// solid steel cylinder ρ·π·L·D⁴/32, plus the rotor. Forces along the travel, taken as
        /// LinearMoveData takes them, become torques F / (2π · pitch); the phase torques then
        /// follow RotaryMoveData, divided by the efficiency.
        /// </summary>
        private void calculateTorques()
        {
            // A nonzero RadiansPerMeter implies a motor and therefore a parent, so the Parent and
            // Motor reads after this check are reached only when both exist.
            double radiansPerMeter = RadiansPerMeter;
            if (radiansPerMeter == 0 || !loadMass.HasValue || !inclineAngle.HasValue || !thrustForce.HasValue || !maximumRotarySpeed.HasValue ||
                !peakAcceleration.HasValue || !peakDeceleration.HasValue || !Parent.MechanicalEfficiency.HasValue ||
                !Parent.MaximumStaticFrictionForce.HasValue || !Parent.DynamicFrictionCoefficient.HasValue)
                return;
            // The carriage moves with the load, so both masses are reflected through the screw and
            // both weigh on the incline.
            double mass = loadMass.BaseValue + Motor.CarriageMass.BaseValue;
            double efficiency = Parent.MechanicalEfficiency.BaseValue;
            double staticFriction = Parent.MaximumStaticFrictionForce.BaseValue;
            setComputed(totalLoadInertia, mass / Math.Pow(radiansPerMeter, 2) +
                7850 * Math.PI * Motor.ScrewLength.BaseValue * Math.Pow(Motor.ScrewDiameter.BaseValue, 4) / 32 + Motor.RotorInertia.BaseValue, "TotalLoadInertia");

            // Thrust and the weight along the incline act at rest as well as in motion. While
            // moving, the static friction limit and the viscous friction at the peak linear speed
            // ω / (2π · pitch) add to them.
            double holdingForce = thrustForce.BaseValue + Utilities.Sign(inclineAngle.BaseValue) * mass * PhysicsConstants.g * Math.Sin(inclineAngle.BaseValue);
            // Example: static limit 10, coefficient 2 and 100.5 rad/s at 1256.6 rad/m give a
            // linear speed of about 0.08, a force of about 10.16 and a torque of about 0.0081.
            setComputed(frictionTorque, (staticFriction + Parent.DynamicFrictionCoefficient.BaseValue * maximumRotarySpeed.BaseValue / radiansPerMeter) / radiansPerMeter, "FrictionTorque");
            setComputed(totalExternalTorque, holdingForce / radiansPerMeter + frictionTorque.BaseValue, "TotalExternalTorque");

            // While slowing, the inertial torque is subtracted from the external torque; both ramp
            // torques and the traverse torque are divided by the efficiency.
            setComputed(totalAccelerationTorque, (totalLoadInertia.BaseValue * peakAcceleration.BaseValue + totalExternalTorque.BaseValue) / efficiency, "TotalAccelerationTorque");
            setComputed(totalDecelerationTorque, (totalExternalTorque.BaseValue - totalLoadInertia.BaseValue * peakDeceleration.BaseValue) / efficiency, "TotalDecelerationTorque");
            setComputed(totalTraverseTorque, totalExternalTorque.BaseValue / efficiency, "TotalTraverseTorque");
            // At rest static friction holds up to its limit, as in LinearMoveData's dwell force.
            setComputed(totalDwellTorque, Utilities.Sign(holdingForce) * Math.Max(Math.Abs(holdingForce) - staticFriction, 0) / radiansPerMeter / efficiency, "TotalDwellTorque");
            // RmsCalculator reads the phase torques and, for ramped profiles, the inertia,
            // external torque and accelerations just stored, so this must come last.
            setComputed(totalRmsTorque, RmsCalculator(new[] { this }), "TotalRmsTorque");
        }

        /// <summary>
        /// The motor figures of RotaryMoveData: peak current from the shorter ramp's torque, RMS
        /// current, coil temperature ambient + Rth · (Trms / Km)², and bus voltage scale · (Ke·|ω|
        /// + |Tacc| / Kt · Rhot).
        /// </summary>
        private void calculateElectrical()
        {
            if (Motor == null)
                return;
            // Picks the ramp with the larger acceleration: if acceleration takes longer than
            // deceleration, the deceleration torque is used; equal times use the acceleration
            // torque.
            UnitableEmptiableWithEvents<TorqueUnit> rampTorque = accelerationTime.BaseValue > decelerationTime.BaseValue ? totalDecelerationTorque : totalAccelerationTorque;
            if (rampTorque.HasValue)
                setComputed(peakCurrent, Math.Abs(rampTorque.BaseValue / Motor.TorqueConstant.BaseValue), "PeakCurrent");
            if (totalRmsTorque.HasValue)
            {
                setComputed(rmsCurrent, Math.Abs(totalRmsTorque.BaseValue / Motor.TorqueConstant.BaseValue), "RmsCurrent");
                // A non-null motor implies a parent, so Parent is set here.
                if (Parent.AmbientTemperature.HasValue)
                    setComputed(finalCoilTemperature, Parent.AmbientTemperature.BaseValue + Motor.ThermalResistance.BaseValue * Math.Pow(totalRmsTorque.BaseValue / Motor.MotorConstant.BaseValue, 2), "FinalCoilTemperature");
            }
            // Uses the motor's resistance at maximum temperature rather than the coil temperature
            // computed above.
            if (maximumRotarySpeed.HasValue && totalAccelerationTorque.HasValue)
                setComputed(minimumBusVoltage, MoveData.BusVoltageScaleFactor * (Motor.BackEmfConstant.BaseValue * Math.Abs(maximumRotarySpeed.BaseValue) +
                    Math.Abs(totalAccelerationTorque.BaseValue) / Motor.TorqueConstant.BaseValue * Motor.ResistanceAtMaxTemp.BaseValue), "MinimumBusVoltage");
        }
        #endregion

        #region Plotting

        /// <summary>
        /// The screw's rotation, plotted by RotaryMoveData's formulas.
        /// </summary>
        public override MotorSizerPlotData GeneratePlot(int points, object distanceUnit, object speedUnit, object accelerationUnit, object timeUnit)
        {
            // The casts throw if a unit of another kind is passed; the curves use base values
            // straight from the fields.
            return RotaryMoveData.GeneratePlot(points, (AngleUnit)distanceUnit, (AngularSpeedUnit)speedUnit, (AngularAccelerationUnit)accelerationUnit, (TimeUnit)timeUnit, accelerationProfile,
                accelerationTime.BaseValue, traverseTime.BaseValue, decelerationTime.BaseValue, totalMoveTime.BaseValue,
                maximumRotarySpeed.BaseValue, peakAcceleration.BaseValue, peakDeceleration.BaseValue);
        }
        /// <summary>
        /// The plot in the move's own units.
        /// </summary>
        public override MotorSizerPlotData GeneratePlot(int points)
        {
            // TimeUnit follows the plot-unit setting, so the time axis may use another unit than
            // any single phase.
            return GeneratePlot(points, DistanceUnit, SpeedUnit, AccelerationUnit, TimeUnit);
        }


        #endregion
        
        #region Motor functions

        /// <summary>
        /// Stores the validity and error text in base fields, colours the tree node red or maroon
        /// when invalid, then notifies bindings and MotorValidChanged listeners.
        /// </summary>
        private void checkMotorValid()
        {
            this.motorValid = ValidateMotor(Parent.Motor, out motorErrors);
			base.Override.NodeAppearance.ForeColor = motorValid ? Color.Black : Color.Red;
			base.Override.SelectedNodeAppearance.BackColor = motorValid ? Color.FromKnownColor(KnownColor.Highlight) : Color.Maroon;

            OnPropertyChanged(new PropertyChangedEventArgs("MotorValid"));
            if (MotorValidChanged != null)
                MotorValidChanged();
        }

        public override bool ValidateMotor(MotorData motor)
        {
            // A motor of another type becomes null here and is reported as "No Motor Set".
            return ValidateMotor(motor as BallScrewMotorData);
        }
        public bool ValidateMotor(BallScrewMotorData motor)
        {
            string errors;
            return ValidateMotor(motor, out errors);
        }
        /// <summary>
        /// The temperature checks form an else-if chain, so at most one temperature message is
        /// reported, from the hard limit down to the rise above ambient; the bus-voltage check is
        /// independent. Warnings also make the motor invalid. Apart from the null test, the checks
        /// read this move's stored outputs, and an Infinity stored by setComputed passes each &gt;=
        /// test and fails the motor.
        /// </summary>
        private bool ValidateMotor(BallScrewMotorData motor, out string errors)
        {
            bool motorValid = true;
            var errorString = new StringBuilder();
            if (motor == null)
            {
                errorString.AppendLine("No Motor Set");
                motorValid = false;
            }
            else
            {
                if (finalCoilTemperature.BaseValue >= 125)
                {
                    errorString.AppendLine("Coil temperature exceeds maximum rated value");
                    motorValid = false;
                }
                else if (finalCoilTemperature.BaseValue >= 90)
                {
                    errorString.AppendLine("Warning: Coil temperature is above 90\u00B0C");
                    motorValid = false;
                }
                else if (finalCoilTemperature.BaseValue - Parent.AmbientTemperature.BaseValue > 20)
                {
                    errorString.AppendLine("Warning: The final coil temperature exceeds the ambient temperature by more than 20\u00B0C. The accuracy/repeatability of the process might be affected. Review the process time to decrease the temperature difference.");
                    motorValid = false;
                }

                if (minimumBusVoltage.BaseValue >= 370)
                {
                    errorString.AppendLine("Minimum bus voltage exceeds motor rating");
                    motorValid = false;
                }
            }

            errors = errorString.ToString();
            return motorValid;
        }

        #endregion
        #region Xml Serializaton

        /// <summary>
        /// Copies every public property of IUnitableEmptiableWithEvents type by reflection: units
        /// for all, values only where the source marks them user-enterable, so outputs are left to
        /// the clone's own calculations. The clone gets no parent here, and the profile is set last
        /// through the property, which reruns calculateOutputs.
        /// </summary>
        public override MoveData Clone()
        {
            var newMove = new BallScrewMoveData(Name);

            foreach (var unitableProperty in this.GetType().GetProperties())
            {
                if (typeof(IUnitableEmptiableWithEvents).IsAssignableFrom(unitableProperty.PropertyType))
                {
                    var cloneUnitableProperty = unitableProperty.GetValue(newMove, null) as IUnitableEmptiableWithEvents;
                    var thisUnitableProperty = unitableProperty.GetValue(this, null) as IUnitableEmptiableWithEvents;

                    // Output values are skipped; only their units carry over.
                    if (thisUnitableProperty.UserEnterable)
                    {
                        cloneUnitableProperty.BaseValue = thisUnitableProperty.BaseValue;
                        cloneUnitableProperty.UserEntered = thisUnitableProperty.UserEntered;
                    }

                    cloneUnitableProperty.Unit = thisUnitableProperty.Unit;
                }
            }
            newMove.AccelerationProfile = this.AccelerationProfile;
            newMove.Comment = this.Comment;

            return newMove;
        }

        /// <summary>
        /// After the base class's content, appends an AccelerationProfile child whose value
        /// attribute holds the enum name.
        /// </summary>
        public override XmlElement ToXml(System.Xml.XmlElement parent)
        {
            XmlElement data = base.ToXml(parent);
            XmlDocument doc = data.OwnerDocument;

            XmlElement accelerationProf = doc.CreateElement("AccelerationProfile");
            data.AppendChild(accelerationProf);

            XmlAttribute attribute;

            attribute = doc.CreateAttribute("value");
            accelerationProf.Attributes.Append(attribute);
            attribute.InnerText = accelerationProfile.ToString();

            return data;
        }

        public override void FromXml(XmlElement from, Motors motorDataSet)
        {
            // Reads the element ToXml writes and sets the field directly, so this line triggers no
            // recalculation; base.FromXml then loads the rest.
            this.accelerationProfile = (AccelerationProfile)Enum.Parse(typeof(AccelerationProfile), from["AccelerationProfile"].Attributes["value"].Value);
            base.FromXml(from, motorDataSet);
        }

        /// <summary>
        /// The destination must be a BallScrewMoveData or the cast throws InvalidCastException; the
        /// profile goes through the property, so the destination's outputs recompute.
        /// </summary>
        public override void CopyTo(MotorSizerTreeNode destination)
        {
            base.CopyTo(destination);
            var destinationMove = (BallScrewMoveData)destination;
            destinationMove.AccelerationProfile = accelerationProfile;
        }
        #endregion
    }
}
