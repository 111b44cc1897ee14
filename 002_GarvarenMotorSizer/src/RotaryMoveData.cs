/*
 * Computes the timing, torque, current, thermal and voltage figures for one rotary move and checks
 * them against the motor of its parent sequence. It also plots the move and handles cloning and
 * XML storage. Initialize wires each unit-aware value's ValueChanged event to private calculate
 * methods, so editing an input sets off a cascade of recalculations. Times lead to speed and
 * acceleration, then to friction and external torque, then to phase torques, RMS torque, current,
 * coil temperature and bus voltage, and finally to checkMotorValid. SetParent relays changes in
 * the parent sequence and its motor into the same cascade through MethodInvoker fields, so it must
 * run after Initialize has filled those fields. RmsCalculator and the static GeneratePlot work
 * from base-unit values only, so other moves can share them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using Garvaren.Common;
using Garvaren.MotorSizer.Properties;
using Infragistics.Win.UltraWinTree;

namespace Garvaren.MotorSizer
{
    /// <summary>
    /// Rotary kind of move: nearly all quantities are UnitableEmptiableWithEvents values that can
    /// be empty, carry a display unit, and either hold a user-entered value or one derived by the
    /// calculate methods below.
    /// </summary>
    public class RotaryMoveData : MoveData, IRotaryPlotUnits
    {
       
        #region Variables
        /// <summary>
        /// The four phase durations of a move. Acceleration, traverse and deceleration add up to
        /// the motion time, and dwell is the idle time after it; all four are user inputs.
        /// </summary>
        private UnitableEmptiableWithEvents<TimeUnit> accelerationTime;
        private UnitableEmptiableWithEvents<TimeUnit> traverseTime;
        private UnitableEmptiableWithEvents<TimeUnit> decelerationTime;
        private UnitableEmptiableWithEvents<TimeUnit> dwellTime;

        /// <summary>
        /// Load inertia entered by the user; calculateTotalLoadInertia adds the motor's rotor or
        /// carriage inertia to it.
        /// </summary>
        private UnitableEmptiableWithEvents<InertiaUnit> loadInertia;

        /// <summary>
        /// Angle travelled by the move. A zero value zeroes the three motion times and forces
        /// speed, peak acceleration and peak deceleration to zero.
        /// </summary>
        private UnitableEmptiableWithEvents<AngleUnit> travelLength;

        /// <summary>
        /// Relay delegate: Initialize adds calculateRollingFrictionTorque to it, and SetParent
        /// subscribes it to the parent's RollingFriction value.
        /// </summary>
        private MethodInvoker rollingFrictionCoefficientChanged;

        /// <summary>
        /// User-entered torques: extra friction is added to rolling friction, and thrust torque is
        /// added to friction to give the total external torque.
        /// </summary>
        private UnitableEmptiableWithEvents<TorqueUnit> extraFriction;
        private UnitableEmptiableWithEvents<TorqueUnit> thrustTorque;

        private MethodInvoker ambientTemperatureChanged;
        private MethodInvoker mechanicalEfficiencyChanged;

        /// <summary>
        /// Derived sum of all four phase times, and the derived share of that total spent moving
        /// rather than dwelling.
        /// </summary>
        private UnitableEmptiableWithEvents<TimeUnit> totalMoveTime;
        private UnitableEmptiableWithEvents<PercentUnit> dutyCycle;

        /// <summary>
        /// Derived peak speed of the move, taken from travel length and phase times; rolling
        /// friction, deceleration and bus voltage all depend on it.
        /// </summary>
        private UnitableEmptiableWithEvents<AngularSpeedUnit> maximumRotarySpeed;

        /// <summary>
        /// Rolling friction is coefficient times speed; frictionTorque is that plus extraFriction.
        /// </summary>
        private UnitableEmptiableWithEvents<TorqueUnit> rollingFrictionTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> frictionTorque;

        /// <summary>
        /// Derived peak angular rates for the acceleration and deceleration phases, and the larger
        /// magnitude of the two.
        /// </summary>
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakAcceleration;
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakDeceleration;
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakOverallAcceleration;

        /// <summary>
        /// Derived torques: total inertia, external torque, and the motor torque needed in each
        /// phase with mechanical efficiency applied. Dwell torque is never recalculated, so it
        /// stays at whatever it holds.
        /// </summary>
        private UnitableEmptiableWithEvents<InertiaUnit> totalLoadInertia;
        private UnitableEmptiableWithEvents<TorqueUnit> totalExternalTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalAccelerationTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalDecelerationTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalTraverseTorque;
        private UnitableEmptiableWithEvents<TorqueUnit> totalDwellTorque;

        /// <summary>
        /// RMS torque of this move alone over its total move time, produced by RmsCalculator on a
        /// one-element array.
        /// </summary>
        private UnitableEmptiableWithEvents<TorqueUnit> totalRmsTorque;

        /// <summary>
        /// Currents derived by dividing the relevant torque by the motor's torque constant.
        /// </summary>
        private UnitableEmptiableWithEvents<CurrentUnit> peakCurrent;
        private UnitableEmptiableWithEvents<CurrentUnit> rmsCurrent;

        /// <summary>
        /// Coil temperature: ambient temperature plus thermal resistance times the square of the
        /// ratio of RMS torque to the motor constant.
        /// </summary>
        private UnitableEmptiableWithEvents<TemperatureUnit> finalCoilTemperature;

        /// <summary>
        /// Supply voltage needed at peak speed and acceleration torque, scaled by
        /// MoveData.BusVoltageScaleFactor.
        /// </summary>
        private UnitableEmptiableWithEvents<VoltageUnit> minimumBusVoltage;

        /// <summary>
        /// Fired by the AccelerationProfile setter so that peak acceleration, peak deceleration and
        /// RMS torque are recomputed for the new profile shape.
        /// </summary>
        private MethodInvoker accelerationProfileChanged;
        /// <summary>
        /// Shape of the acceleration and deceleration phases: Constant, Triangular or Sinusoidal.
        /// It picks the peak factors, the RMS terms and the plot curves.
        /// </summary>
        private AccelerationProfile accelerationProfile;

        /// <summary>
        /// Relay delegates for motor and sequence values. Initialize adds the dependent
        /// calculations to each one; SetParent adds the combined delegate to the matching
        /// ValueChanged event of the parent or motor and later removes that same delegate.
        /// </summary>
        private MethodInvoker coolingChanged;
        private MethodInvoker rotorInertiaChanged;
        private MethodInvoker torqueConstantChanged;
        private MethodInvoker thermalResistanceChanged;
        private MethodInvoker motorConstantChanged;
        private MethodInvoker backEmfConstantChanged;
        private MethodInvoker ResistanceAtMaxTempChanged;
        private MethodInvoker peakTorqueChanged;
        private MethodInvoker continuousTorqueChanged;
        private MethodInvoker carriageInertiaChanged;

        /// <summary>
        /// Invoked after every attach or detach in SetParent; it reruns every calculation that
        /// reads Parent or Motor.
        /// </summary>
        private MethodInvoker parentChanged;
        /// <summary>
        /// Sequence whose events this move is currently subscribed to, kept so they can be removed
        /// on the next SetParent call. Parent itself comes from the base class, not from this
        /// field.
        /// </summary>
        private RotarySequenceData previousParent;
        #endregion Variables

        #region Methods

        // Static Methods
        #region Static Methods
        public static double RmsCalculator(RotaryMoveData[] rotaryDatas)
        {
            // NaN marks that no move has qualified yet. If every move is skipped, the result is
            // Math.Sqrt(0 / NaN), which is NaN; calculateTotalRmsTorque turns that into positive
            // infinity.
            double totalTime = double.NaN;
            double allTorquesSquared = 0.0;
            // A move missing any value its profile needs is skipped entirely, so it adds nothing
            // to the torque sum or to the time. The RMS then covers only the moves that had every
            // value.
            foreach (RotaryMoveData rotaryMoveData in rotaryDatas)
            {
                switch (rotaryMoveData.AccelerationProfile)
                {
                    case AccelerationProfile.Constant:
                        #region
                        // Constant profile: each phase's torque is constant, so the phase adds
                        // torque squared times duration, and the time is the sum of the four
                        // phases.
                        if (!rotaryMoveData.totalAccelerationTorque.HasValue ||
                            !rotaryMoveData.accelerationTime.HasValue ||
                            !rotaryMoveData.totalTraverseTorque.HasValue ||
                            !rotaryMoveData.traverseTime.HasValue ||
                            !rotaryMoveData.totalDecelerationTorque.HasValue || 
                            !rotaryMoveData.decelerationTime.HasValue ||
                            !rotaryMoveData.totalDwellTorque.HasValue ||
                            !rotaryMoveData.dwellTime.HasValue)
                        {
                            continue;
                        }
                        // The first move that qualifies turns the NaN sentinel into zero before
                        // its time is added.
                        if (double.IsNaN(totalTime))
                        {
                            totalTime = 0;
                        }
                        // Time-weighted sum of squared torques. Example: torques 2, 0.5, −1, 0
                        // over 0.25, 1, 0.25, 1 s give 1 + 0.25 + 0.25 + 0 = 1.5. With total time
                        // 2.5, the RMS is √(1.5 / 2.5) ≈ 0.775. The sign of the deceleration
                        // torque drops out when it is squared.
                        allTorquesSquared += Math.Pow(rotaryMoveData.totalAccelerationTorque.BaseValue, 2) * rotaryMoveData.accelerationTime.BaseValue +
                                 Math.Pow(rotaryMoveData.totalTraverseTorque.BaseValue, 2) * rotaryMoveData.traverseTime.BaseValue +
                                 Math.Pow(rotaryMoveData.totalDecelerationTorque.BaseValue, 2) * rotaryMoveData.decelerationTime.BaseValue +
                                 Math.Pow(rotaryMoveData.totalDwellTorque.BaseValue, 2) * rotaryMoveData.dwellTime.BaseValue;

                        totalTime += rotaryMoveData.accelerationTime.BaseValue +
                                     rotaryMoveData.traverseTime.BaseValue +
                                     rotaryMoveData.decelerationTime.BaseValue +
                                  rotaryMoveData.dwellTime.BaseValue;
                        break;                     
                        #endregion
                    // Triangular profile: the acceleration torque is split into an inertial part
                    // that ramps to a peak and an external part that stays constant. Both are
                    // divided by efficiency and integrated separately. The Motor null check comes
                    // before any access to Parent, and because || stops at the first true test,
                    // Parent is non-null wherever it is read here.
                    case AccelerationProfile.Triangular:
                        #region
                        if (!rotaryMoveData.totalMoveTime.HasValue ||
                            !rotaryMoveData.totalLoadInertia.HasValue ||
                            rotaryMoveData.Motor == null ||
                            !rotaryMoveData.peakAcceleration.HasValue ||
                            !rotaryMoveData.accelerationTime.HasValue ||
                            !rotaryMoveData.Parent.MechanicalEfficiency.HasValue ||
                            !rotaryMoveData.totalExternalTorque.HasValue ||
                            !rotaryMoveData.totalTraverseTorque.HasValue ||
                            !rotaryMoveData.traverseTime.HasValue ||
                            !rotaryMoveData.totalExternalTorque.HasValue ||
                            !rotaryMoveData.decelerationTime.HasValue ||
                            !rotaryMoveData.peakDeceleration.HasValue ||
                            !rotaryMoveData.totalDwellTorque.HasValue ||
                            !rotaryMoveData.dwellTime.HasValue)
                        {
                            continue;
                        }
                        if (double.IsNaN(totalTime))
                        {
                            totalTime = 0;
                        }
                        // The mean square of a triangular pulse is one third of its peak squared,
                        // so the inertial term is (J·α_peak/η)² · t_acc / 3.
                        double firstTermTri = Math.Pow(rotaryMoveData.totalLoadInertia.BaseValue, 2) *
                                              Math.Pow(rotaryMoveData.peakAcceleration.BaseValue, 2) *
                                              rotaryMoveData.accelerationTime.BaseValue /
                                              (3 * Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2));
                        // The constant external torque over the acceleration phase, (T_ext/η)² ·
                        // t_acc. Traverse uses totalTraverseTorque, which already includes
                        // efficiency.
                        double secondTermTri = Math.Pow(rotaryMoveData.totalExternalTorque.BaseValue, 2) *
                                               rotaryMoveData.accelerationTime.BaseValue /
                                               Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2);
                        double thirdTermTri = Math.Pow(rotaryMoveData.totalTraverseTorque.BaseValue, 2) *
                                              rotaryMoveData.traverseTime.BaseValue;
                        double fourthTermTri = Math.Pow(rotaryMoveData.totalExternalTorque.BaseValue, 2) *
                                               rotaryMoveData.decelerationTime.BaseValue /
                                               Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2);
                        // Same one-third inertial term for deceleration, using peakDeceleration
                        // and the deceleration time.
                        double fifthTermTri = Math.Pow(rotaryMoveData.totalLoadInertia.BaseValue, 2) *
                                              Math.Pow(rotaryMoveData.peakDeceleration.BaseValue, 2) *
                                              rotaryMoveData.decelerationTime.BaseValue /
                                              (3 * Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2));
                        double sixthTermTri = Math.Pow(rotaryMoveData.totalDwellTorque.BaseValue, 2) *
                                              rotaryMoveData.dwellTime.BaseValue;

                        allTorquesSquared += firstTermTri + secondTermTri + thirdTermTri + fourthTermTri + fifthTermTri + sixthTermTri;
                        // Profiled moves add totalMoveTime rather than the four phases summed;
                        // calculateTotalMoveTime keeps these equal unless the total was entered by
                        // the user.
                        totalTime += rotaryMoveData.totalMoveTime.BaseValue;
                        break;
                        #endregion
                    case AccelerationProfile.Sinusoidal:
                        #region
                        if (!rotaryMoveData.totalMoveTime.HasValue ||
                           !rotaryMoveData.totalLoadInertia.HasValue ||
                           rotaryMoveData.Motor == null ||
                           !rotaryMoveData.peakAcceleration.HasValue ||
                           !rotaryMoveData.accelerationTime.HasValue ||
                           !rotaryMoveData.Parent.MechanicalEfficiency.HasValue ||
                          !rotaryMoveData.totalExternalTorque.HasValue ||
                           !rotaryMoveData.totalTraverseTorque.HasValue ||
                           !rotaryMoveData.traverseTime.HasValue ||
                            !rotaryMoveData.totalExternalTorque.HasValue ||
                           !rotaryMoveData.decelerationTime.HasValue ||
                           !rotaryMoveData.peakDeceleration.HasValue ||
                           !rotaryMoveData.totalDwellTorque.HasValue ||
                           !rotaryMoveData.dwellTime.HasValue)
                        {
                            continue;
                        }
                        if (double.IsNaN(totalTime))
                        {
                            totalTime = 0;
                        }
                        // Sinusoidal profile: a half-sine pulse has a mean square of half its peak
                        // squared, so the divisor is 2 instead of 3. Every other term matches the
                        // triangular case.
                        double firstTermSin = Math.Pow(rotaryMoveData.totalLoadInertia.BaseValue, 2) *
                                              Math.Pow(rotaryMoveData.peakAcceleration.BaseValue, 2) *
                                              rotaryMoveData.accelerationTime.BaseValue /
                                              (2 * Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2));
                        double secondTermSin = Math.Pow(rotaryMoveData.totalExternalTorque.BaseValue, 2) *
                                               rotaryMoveData.accelerationTime.BaseValue /
                                               Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2);
                        double thirdTermSin = Math.Pow(rotaryMoveData.totalTraverseTorque.BaseValue, 2) *
                                              rotaryMoveData.traverseTime.BaseValue;
                        double fourthTermSin = Math.Pow(rotaryMoveData.totalExternalTorque.BaseValue, 2) *
                                               rotaryMoveData.decelerationTime.BaseValue /
                                               Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2);
                        double fifthTermSin = Math.Pow(rotaryMoveData.totalLoadInertia.BaseValue, 2) *
                                              Math.Pow(rotaryMoveData.peakDeceleration.BaseValue, 2) *
                                              rotaryMoveData.decelerationTime.BaseValue /
                                              (2 * Math.Pow(rotaryMoveData.Parent.MechanicalEfficiency.BaseValue, 2));
                       
                        double sixthTermSin = Math.Pow(rotaryMoveData.totalDwellTorque.BaseValue, 2) *
                                              rotaryMoveData.dwellTime.BaseValue;

                        allTorquesSquared += firstTermSin + secondTermSin + thirdTermSin + fourthTermSin + fifthTermSin + sixthTermSin;
                        totalTime += rotaryMoveData.totalMoveTime.BaseValue;
                        break;
                        #endregion
                }
            }
            // Overall RMS torque: square root of the time-weighted mean of squared torque across
            // all qualifying moves.
            return Math.Sqrt(allTorquesSquared / totalTime);
        }
        #endregion // Static Methods

        // Constructors
        #region Constructors
        /// <summary>
        /// Constructs an instance of the RotaryMoveData class.
        /// </summary>
        /// <param name="container"></param>
        public RotaryMoveData(IContainer container)
            : base ("")
        {
            // Registers the component with the designer container before Initialize builds the
            // values.
            container.Add(this);

            this.Initialize();
        }

        /// <summary>
        /// Constructs an instance of the RotaryMoveData class.
        /// </summary>
        /// <param name="name">Name for this RotaryMoveData</param>
        public RotaryMoveData(string name)
            : base (name)
        {
            // Every constructor ends in Initialize, so all value fields and event wiring exist
            // before the caller uses the object.
            this.Initialize();
        }

        /// <summary>
        /// Constructs an instance of the RotaryMoveData class.
        /// </summary>
        public RotaryMoveData()
            : this ("")
        {
        }
        #endregion // Constructors

        // Accessor and Mutator Methods
        #region Accessor and Mutator
        public UnitableEmptiableWithEvents<TimeUnit> AccelerationTime
        {
            get { return this.accelerationTime; }
        }

        public UnitableEmptiableWithEvents<TimeUnit> TraverseTime
        {
            get { return this.traverseTime; }
        }

        public UnitableEmptiableWithEvents<TimeUnit> DecelerationTime
        {
            get { return this.decelerationTime; }
        }


        public UnitableEmptiableWithEvents<TimeUnit> DwellTime
        {
            get { return this.dwellTime; }
        }


        public UnitableEmptiableWithEvents<InertiaUnit> LoadInertia
        {
            get { return this.loadInertia; }
        }

        public UnitableEmptiableWithEvents<AngleUnit> TravelLength
        {
            get { return this.travelLength; }
        }


        public UnitableEmptiableWithEvents<TorqueUnit> ExtraFriction
        {
            get { return this.extraFriction; }
        }

        public UnitableEmptiableWithEvents<TorqueUnit> ThrustTorque
        {
            get { return this.thrustTorque; }
        }


        public UnitableEmptiableWithEvents<TimeUnit> TotalMoveTime
        {
            get { return this.totalMoveTime; }
        }

        public UnitableEmptiableWithEvents<PercentUnit> DutyCycle
        {
            get { return this.dutyCycle; }
        }


        public UnitableEmptiableWithEvents<AngularSpeedUnit> MaximumRotarySpeed
        {
            get { return this.maximumRotarySpeed; }
        }


        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakAcceleration
        {
            get { return this.peakAcceleration; }
        }

        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakDeceleration
        {
            get { return this.peakDeceleration; }
        }
        
        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakOverallAcceleration
        {
            get { return this.peakOverallAcceleration; }
        }

        public UnitableEmptiableWithEvents<TorqueUnit> TotalAccelerationTorque
        {
            get { return this.totalAccelerationTorque; }
        }

        public UnitableEmptiableWithEvents<TorqueUnit> TotalDecelerationTorque
        {
            get { return this.totalDecelerationTorque; }
        }

        public UnitableEmptiableWithEvents<TorqueUnit> TotalTraverseTorque
        {
            get { return this.totalTraverseTorque;}
        }

        public UnitableEmptiableWithEvents<TorqueUnit> TotalDwellTorque
        {
            get { return this.totalDwellTorque; }
        }

        public UnitableEmptiableWithEvents<TorqueUnit> TotalRmsTorque
        {
            get { return this.totalRmsTorque; }
        }

        public UnitableEmptiableWithEvents<CurrentUnit> PeakCurrent
        {
            get { return this.peakCurrent; }
        }

        public UnitableEmptiableWithEvents<CurrentUnit> RmsCurrent
        {
            get { return this.rmsCurrent; }
        }


        public UnitableEmptiableWithEvents<TemperatureUnit> FinalCoilTemperature
        {
            get { return this.finalCoilTemperature; }
        }


        public UnitableEmptiableWithEvents<VoltageUnit> MinimumBusVoltage
        {
            get { return this.minimumBusVoltage; }
        }

        /// <summary>
        /// Reads the sequence-wide RMS torque from the parent. Without a parent it returns a fresh,
        /// empty value object, never null.
        /// </summary>
        public UnitableEmptiableWithEvents<TorqueUnit> OverallRmsTorque
        {
            get { return this.Parent != null ? this.Parent.TotalRmsTorque : new UnitableEmptiableWithEvents<TorqueUnit>(); }
        }

        /// <summary>
        /// Returns null when there is no parent, so a single Motor null test also covers a missing
        /// Parent.
        /// </summary>
        private RotaryMotorData Motor
        {
            get { return this.Parent == null ? null : this.Parent.Motor; }
        }

        /// <summary>
        /// Setting the profile raises PropertyChanged and then runs the profile-dependent
        /// recalculations, even if the value has not changed.
        /// </summary>
        public AccelerationProfile AccelerationProfile
        {
            get { return this.accelerationProfile; }
            set
            {
                this.accelerationProfile = value;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("AccelerationProfile"));
                if (this.accelerationProfileChanged != null)
                {
                    this.accelerationProfileChanged();
                }
            }
        }

        /// <summary>
        /// Hides the base Parent with a typed cast; the result is null when the base parent is
        /// missing or is not a RotarySequenceData.
        /// </summary>
        public new RotarySequenceData Parent
        {
            get { return base.Parent as RotarySequenceData; }
        }

        /// <summary>
        /// Plot units come from the units chosen for the travel length, the maximum speed and the
        /// overall peak acceleration.
        /// </summary>
        public AngleUnit DistanceUnit
        {
            get { return this.travelLength.Unit; }
        }

        public AngularSpeedUnit SpeedUnit
        {
            get { return this.maximumRotarySpeed.Unit; }
        }

        public AngularAccelerationUnit AccelerationUnit
        {
            get { return this.peakOverallAcceleration.Unit; }
        }

        /// <summary>
        /// Picks one time unit for plots from the five phase time units, using the rule named by
        /// the UseWhichUnitForPlots setting.
        /// </summary>
        public override TimeUnit TimeUnit
        {
            get
            {   
                return UnitConverter.GetExtremeUnit(Garvaren.MotorSizer.Properties.Settings.Default.UseWhichUnitForPlots,
                                                    this.TotalMoveTime.Unit,
                                                    this.AccelerationTime.Unit,
                                                    this.TraverseTime.Unit,
                                                    this.DecelerationTime.Unit,
                                                    this.DwellTime.Unit);

            }
        }

        #endregion // Accessor and Mutator

        // Event Implementations
        #region Event Implementations
        /// <summary>
        /// Common initializations method for all constructors
        /// </summary>
        private void Initialize()
        {
            //Define our movement type
            this.movementType = MovementType.Rotary;

            //Create our events
            this.accelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
            // Every value object must exist before any handler is subscribed below. The handlers
            // read one another's values, so a missing object would throw on the first cascade.
            this.traverseTime = new UnitableEmptiableWithEvents<TimeUnit>();
            this.decelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
            this.dwellTime = new UnitableEmptiableWithEvents<TimeUnit>();

            this.loadInertia = new UnitableEmptiableWithEvents<InertiaUnit>();

            this.travelLength = new UnitableEmptiableWithEvents<AngleUnit>();

            this.extraFriction = new UnitableEmptiableWithEvents<TorqueUnit>();
            this.thrustTorque = new UnitableEmptiableWithEvents<TorqueUnit>();

            this.totalMoveTime = new UnitableEmptiableWithEvents<TimeUnit>();
            this.dutyCycle = new UnitableEmptiableWithEvents<PercentUnit>();

            this.maximumRotarySpeed = new UnitableEmptiableWithEvents<AngularSpeedUnit>();

            this.rollingFrictionTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
            this.extraFriction = new UnitableEmptiableWithEvents<TorqueUnit>();
            this.frictionTorque = new UnitableEmptiableWithEvents<TorqueUnit>();

            this.peakAcceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();
            this.peakDeceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();
            this.peakOverallAcceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();

            this.totalAccelerationTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
            this.totalDecelerationTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
            this.totalTraverseTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
            // The only value constructed with an argument, zero. Dwell torque is never
            // recalculated, so this starting value is what the RMS, peak-torque checks and
            // validation use.
            this.totalDwellTorque = new UnitableEmptiableWithEvents<TorqueUnit>(0);

            this.totalRmsTorque = new UnitableEmptiableWithEvents<TorqueUnit>();

            this.peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
            this.rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();

            this.finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();

            this.minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();

            this.totalLoadInertia = new UnitableEmptiableWithEvents<InertiaUnit>();
            this.totalExternalTorque = new UnitableEmptiableWithEvents<TorqueUnit>();

            // Handlers on one event run in the order they were added. onTravelLengthChanged comes
            // first, so a zero travel zeroes the times before speed and peaks are recomputed.
            this.travelLength.ValueChanged += this.onTravelLengthChanged;
            this.accelerationTime.ValueChanged += this.calculateTotalMoveTime;
            this.traverseTime.ValueChanged += this.calculateTotalMoveTime;
            this.decelerationTime.ValueChanged += this.calculateTotalMoveTime;
            this.dwellTime.ValueChanged += this.calculateTotalMoveTime;

            // Duty cycle listens to the three motion times and to totalMoveTime. A change to a
            // phase time first updates the total through the handler above and then reaches duty
            // cycle again.
            this.accelerationTime.ValueChanged += this.calculateDutyCycle;
            this.traverseTime.ValueChanged += this.calculateDutyCycle;
            this.decelerationTime.ValueChanged += this.calculateDutyCycle;
            this.totalMoveTime.ValueChanged += this.calculateDutyCycle;

            // Speed depends only on travel length and the three motion times. Dwell time does not
            // enter the formula.
            this.travelLength.ValueChanged += this.calculateMaximumVelocity;
            this.accelerationTime.ValueChanged += this.calculateMaximumVelocity;
            this.traverseTime.ValueChanged += this.calculateMaximumVelocity;
            this.decelerationTime.ValueChanged += this.calculateMaximumVelocity;

            //Subscribe to target changed events for rolling friction torque recalculation
            this.rollingFrictionCoefficientChanged += this.calculateRollingFrictionTorque;
            // Friction is recalculated when the parent changes, because the rolling friction
            // coefficient comes from the sequence.
            this.parentChanged += this.calculateRollingFrictionTorque;
            this.maximumRotarySpeed.ValueChanged += this.calculateRollingFrictionTorque;

            //Subscribe to target changed events for friction torque recalculation
            this.parentChanged += this.calculateFrictionTorque;
            this.extraFriction.ValueChanged += this.calculateFrictionTorque;
            this.rollingFrictionTorque.ValueChanged += this.calculateFrictionTorque;

            // Profile changes recompute the peaks, since their multiplier depends on the profile.
            this.accelerationProfileChanged += this.calculatePeakAcceleration;
            this.travelLength.ValueChanged += this.calculatePeakAcceleration;
            this.accelerationTime.ValueChanged += this.calculatePeakAcceleration;
            this.traverseTime.ValueChanged += this.calculatePeakAcceleration;
            this.decelerationTime.ValueChanged += this.calculatePeakAcceleration;

            // The constant-profile branch divides speed by deceleration time, so peak deceleration
            // also listens to maximumRotarySpeed.
            this.accelerationProfileChanged += this.calculatePeakDeceleration;
            this.maximumRotarySpeed.ValueChanged += this.calculatePeakDeceleration;
            this.travelLength.ValueChanged += this.calculatePeakDeceleration;
            this.accelerationTime.ValueChanged += this.calculatePeakDeceleration;
            this.traverseTime.ValueChanged += this.calculatePeakDeceleration;
            this.decelerationTime.ValueChanged += this.calculatePeakDeceleration;

            // The overall peak follows either peak. calculatePeakOverallAcceleration takes the
            // larger absolute value.
            this.peakAcceleration.ValueChanged += this.calculatePeakOverallAcceleration;
            this.peakDeceleration.ValueChanged += this.calculatePeakOverallAcceleration;

            // Total inertia depends on the motor's rotor or carriage inertia, so it listens to
            // those relays and to parent changes.
            this.parentChanged += this.calculateTotalLoadInertia;
            this.loadInertia.ValueChanged += this.calculateTotalLoadInertia;
            this.rotorInertiaChanged += this.calculateTotalLoadInertia;
            this.carriageInertiaChanged += this.calculateTotalLoadInertia;

            this.thrustTorque.ValueChanged += this.calculateTotalExternalTorque;
            this.frictionTorque.ValueChanged += this.calculateTotalExternalTorque;

            // Acceleration and deceleration torque depend on inertia, peak rate, external torque
            // and the parent's efficiency, so each input change and the efficiency relay trigger
            // them.
            this.totalLoadInertia.ValueChanged += this.calculateTotalAccelerationTorque;
            this.parentChanged += this.calculateTotalAccelerationTorque;
            this.peakAcceleration.ValueChanged += this.calculateTotalAccelerationTorque;
            this.mechanicalEfficiencyChanged += this.calculateTotalAccelerationTorque;
            this.totalExternalTorque.ValueChanged += this.calculateTotalAccelerationTorque;

            this.totalLoadInertia.ValueChanged += this.calculateTotalDecelerationTorque;
            this.parentChanged += this.calculateTotalDecelerationTorque;
            this.peakDeceleration.ValueChanged += this.calculateTotalDecelerationTorque;
            this.mechanicalEfficiencyChanged += this.calculateTotalDecelerationTorque;
            this.totalExternalTorque.ValueChanged += this.calculateTotalDecelerationTorque;

            this.mechanicalEfficiencyChanged += this.calculateTotalTraverseTorque;
            this.parentChanged += this.calculateTotalTraverseTorque;
            this.totalExternalTorque.ValueChanged += this.calculateTotalTraverseTorque;

            // RMS torque listens to every phase torque and time and to the profile. Any of these
            // changes reruns the one-move RmsCalculator.
            this.accelerationProfileChanged += this.calculateTotalRmsTorque;
            this.totalAccelerationTorque.ValueChanged += this.calculateTotalRmsTorque;
            this.accelerationTime.ValueChanged += this.calculateTotalRmsTorque;
            this.totalTraverseTorque.ValueChanged += this.calculateTotalRmsTorque;
            this.traverseTime.ValueChanged += this.calculateTotalRmsTorque;
            this.totalDecelerationTorque.ValueChanged += this.calculateTotalRmsTorque;
            this.decelerationTime.ValueChanged += this.calculateTotalRmsTorque;
            this.totalDwellTorque.ValueChanged += this.calculateTotalRmsTorque;
            this.dwellTime.ValueChanged += this.calculateTotalRmsTorque;

            // Peak current compares the acceleration and deceleration times to pick its torque, so
            // it listens to both times and both torques.
            this.accelerationTime.ValueChanged += this.calculatePeakCurrent;
            this.decelerationTime.ValueChanged += this.calculatePeakCurrent;
            this.totalDecelerationTorque.ValueChanged += this.calculatePeakCurrent;
            this.totalAccelerationTorque.ValueChanged += this.calculatePeakCurrent;
            this.torqueConstantChanged += this.calculatePeakCurrent;
            this.parentChanged += this.calculatePeakCurrent;

            this.totalRmsTorque.ValueChanged += this.calculateRmsCurrent;
            this.torqueConstantChanged += this.calculateRmsCurrent;
            this.parentChanged += this.calculateRmsCurrent;

            this.motorConstantChanged += this.calculateFinalCoilTemperature;
            this.thermalResistanceChanged += this.calculateFinalCoilTemperature;
            this.parentChanged += this.calculateFinalCoilTemperature;
            this.totalRmsTorque.ValueChanged += this.calculateFinalCoilTemperature;
            this.ambientTemperatureChanged += this.calculateFinalCoilTemperature;
            this.coolingChanged += this.calculateFinalCoilTemperature;

            this.backEmfConstantChanged += this.calculateMinimumBusVoltage;
            this.torqueConstantChanged += this.calculateMinimumBusVoltage;
            this.ResistanceAtMaxTempChanged += this.calculateMinimumBusVoltage;
            this.parentChanged += this.calculateMinimumBusVoltage;
            this.maximumRotarySpeed.ValueChanged += this.calculateMinimumBusVoltage;
            this.totalAccelerationTorque.ValueChanged += this.calculateMinimumBusVoltage;

            // Validation runs after every result it checks changes, and after the motor's torque
            // ratings change.
            this.finalCoilTemperature.ValueChanged += this.checkMotorValid;
            this.minimumBusVoltage.ValueChanged += this.checkMotorValid;
            this.totalAccelerationTorque.ValueChanged += this.checkMotorValid;
            this.totalTraverseTorque.ValueChanged += this.checkMotorValid;
            this.totalDecelerationTorque.ValueChanged += this.checkMotorValid;
            this.totalDwellTorque.ValueChanged += this.checkMotorValid;
            this.peakTorqueChanged += this.checkMotorValid;
            this.continuousTorqueChanged += this.checkMotorValid;
            this.totalRmsTorque.ValueChanged += this.checkMotorValid;

            //Initialize 
            this.accelerationTime.UserValue = 250.0;
            // Defaults are assigned after all wiring, so each assignment runs the full cascade and
            // the derived values are filled in at construction.
            this.traverseTime.UserValue = 1000.0;
            this.decelerationTime.UserValue = 250.0;
            this.dwellTime.UserValue = 1000.0;

            this.loadInertia.UserValue = 0.025;

            this.travelLength.UserValue = 100.0;

            this.extraFriction.UserValue = 0.0;
            this.thrustTorque.UserValue = 0.0;

            //Allow user to enter values
            this.accelerationTime.UserEnterable = true;
            // Only these eight inputs are marked user-enterable. Clone copies values only for
            // enterable properties and leaves the rest to be derived again.
            this.traverseTime.UserEnterable = true;
            this.decelerationTime.UserEnterable = true;
            this.dwellTime.UserEnterable = true;

            this.loadInertia.UserEnterable = true;

            this.travelLength.UserEnterable = true;

            this.extraFriction.UserEnterable = true;
            this.thrustTorque.UserEnterable = true;
        }

        /// <summary>
        /// Attaches this move to a sequence's events, or, with null, detaches from the current one.
        /// Recalculations read Parent from the base class, so they only see the new sequence if
        /// base.Parent already refers to it.
        /// </summary>
        public void SetParent(RotarySequenceData rotarySequenceData)
        {
            if (rotarySequenceData != null)
            {
                // Detaches from any earlier sequence first, so a move is never subscribed to two
                // sequences. This inner call also fires parentChanged once before the attach.
                SetParent(null);

                previousParent = rotarySequenceData;

                // Adds each relay delegate as it stands now. Handlers added to a relay field after
                // this point would not reach the motor's events.
                rotarySequenceData.Motor.RotorInertia.ValueChanged += this.rotorInertiaChanged;
                rotarySequenceData.Motor.TorqueConstant.ValueChanged += this.torqueConstantChanged;
                rotarySequenceData.Motor.ThermalResistance.ValueChanged += this.thermalResistanceChanged;
                rotarySequenceData.Motor.MotorConstant.ValueChanged += this.motorConstantChanged;
                rotarySequenceData.Motor.BackEmfConstant.ValueChanged += this.backEmfConstantChanged;
                rotarySequenceData.Motor.ResistanceAtMaxTemp.ValueChanged += this.ResistanceAtMaxTempChanged;
                rotarySequenceData.Motor.PeakTorque.ValueChanged += this.peakTorqueChanged;
                rotarySequenceData.Motor.ContinuousTorque.ValueChanged += this.continuousTorqueChanged;
                rotarySequenceData.Motor.CarriageInertia.ValueChanged += this.carriageInertiaChanged;


                // Sequence-level inputs: ambient temperature, mechanical efficiency, cooling mode
                // and rolling friction coefficient.
                rotarySequenceData.AmbientTemperature.ValueChanged += this.ambientTemperatureChanged;
                rotarySequenceData.MechanicalEfficiency.ValueChanged += this.mechanicalEfficiencyChanged;
                rotarySequenceData.CoolingChanged += this.coolingChanged;
                rotarySequenceData.RollingFriction.ValueChanged += this.rollingFrictionCoefficientChanged;

                // One parentChanged call reruns every calculation that reads Parent or Motor, so
                // results match the new sequence right after attaching.
                if (this.parentChanged != null)
                {
                    this.parentChanged();
                }
            }
            else if (previousParent != null)
            {
                // Removes the same delegates that were added. This relies on the relay fields
                // being unchanged since the attach.
                previousParent.Motor.RotorInertia.ValueChanged -= this.rotorInertiaChanged;
                previousParent.Motor.TorqueConstant.ValueChanged -= this.torqueConstantChanged;
                previousParent.Motor.ThermalResistance.ValueChanged -= this.thermalResistanceChanged;
                previousParent.Motor.MotorConstant.ValueChanged -= this.motorConstantChanged;
                previousParent.Motor.BackEmfConstant.ValueChanged -= this.backEmfConstantChanged;
                previousParent.Motor.ResistanceAtMaxTemp.ValueChanged -= this.ResistanceAtMaxTempChanged;
                previousParent.Motor.PeakTorque.ValueChanged -= this.peakTorqueChanged;
                previousParent.Motor.ContinuousTorque.ValueChanged -= this.continuousTorqueChanged;
                previousParent.Motor.CarriageInertia.ValueChanged -= this.carriageInertiaChanged;

                previousParent.AmbientTemperature.ValueChanged -= this.ambientTemperatureChanged;
                previousParent.MechanicalEfficiency.ValueChanged -= this.mechanicalEfficiencyChanged;
                previousParent.CoolingChanged -= this.coolingChanged;
                previousParent.RollingFriction.ValueChanged -= this.rollingFrictionCoefficientChanged;
                // Clearing the field makes a second SetParent(null) do nothing.
                previousParent = null;

                if (this.parentChanged != null)
                {
                    this.parentChanged();
                }
            }
        }

        /// <summary>
        /// Zero travel means no motion, so the three motion times are zeroed while dwell stays.
        /// ValidateMotor reports an error if they are non-zero or if dwell is also zero.
        /// </summary>
        private void onTravelLengthChanged()
        {
            if (this.travelLength.BaseValue == 0)
            {
                this.accelerationTime.BaseValue = 0;
                this.traverseTime.BaseValue = 0;
                this.decelerationTime.BaseValue = 0;
            }
        }

        /// <summary>
        /// Runs only when the total is not user-entered and all four phase times have values;
        /// otherwise the previous total stays.
        /// </summary>
        private void calculateTotalMoveTime()
        {
            if (this.totalMoveTime.UserEntered == false &&
                this.accelerationTime.HasValue == true &&
                this.traverseTime.HasValue == true &&
                this.decelerationTime.HasValue == true &&
                this.dwellTime.HasValue == true)
            {
                // The values are added with the Unitable + operator and the sum is read in base
                // units. Example: 0.25 + 1 + 0.25 + 1 = 2.5 s.
                this.totalMoveTime.BaseValue = (this.accelerationTime +
                                               this.traverseTime +
                                               this.decelerationTime +
                                               this.dwellTime).BaseValue;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TotalMoveTime"));
            }
        }

        /// <summary>
        /// Fraction of the cycle spent moving. The guard does not check for a zero total move time.
        /// </summary>
        private void calculateDutyCycle()
        {
            if (this.dutyCycle.UserEntered == false &&
                this.accelerationTime.HasValue == true &&
                this.traverseTime.HasValue == true &&
                this.decelerationTime.HasValue == true &&
                this.totalMoveTime.HasValue == true)
            {
                // Example: moving 0.25 + 1 + 0.25 = 1.5 s out of 2.5 s gives 0.6.
                this.dutyCycle.BaseValue = (this.accelerationTime +
                                            this.traverseTime +
                                            this.decelerationTime).BaseValue / this.totalMoveTime.BaseValue;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("DutyCycle"));
            }
        }

        /// <summary>
        /// Calculates the maximum velocity of this rotary motion.
        /// </summary>
        private void calculateMaximumVelocity()
        {
            // Same user-entered and has-value guard as the other calculations; a user-entered
            // speed is never overwritten.
            if (this.maximumRotarySpeed.UserEntered == false &&
               this.travelLength.HasValue == true &&
                this.accelerationTime.HasValue == true &&
                this.traverseTime.HasValue == true &&
                this.decelerationTime.HasValue == true)
            {
                if (this.travelLength.BaseValue == 0)
                {
                    this.maximumRotarySpeed.BaseValue = 0;
                }
                else if (this.accelerationTime.BaseValue == 0 || this.decelerationTime.BaseValue == 0)
                {
                    // With a non-zero travel but zero ramp time, speed is set to positive infinity
                    // and not divided out. ValidateMotor reports that combination.
                    this.maximumRotarySpeed.BaseValue = System.Double.PositiveInfinity;
                }
                else
                {
                    // The velocity profile is a trapezoid, with area ½·v·t_acc + v·t_trav +
                    // ½·v·t_dec = L, so v = 2L / (t_acc + 2·t_trav + t_dec). Example: L = 10,
                    // times 0.25, 1, 0.25 give 20 / 2.5 = 8.
                    this.maximumRotarySpeed.BaseValue = 2 * this.travelLength.BaseValue /
                                                        (this.accelerationTime.BaseValue + 2 * this.traverseTime.BaseValue + this.decelerationTime.BaseValue);
                }

                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MaximumVelocity"));
            }
        }

        /// <summary>
        /// Calculates the rolling friction torque.
        /// </summary>
        private void calculateRollingFrictionTorque()
        {
            // Rolling friction torque is the sequence's coefficient times peak speed, so it needs
            // a parent and a speed value.
            if (this.rollingFrictionTorque.UserEntered == false &&
                this.Parent != null &&
                this.Parent.RollingFriction.HasValue == true &&
                this.maximumRotarySpeed.HasValue == true)
            {
                this.rollingFrictionTorque.BaseValue = this.Parent.RollingFriction.BaseValue * this.maximumRotarySpeed.BaseValue;
            }
        }

        /// <summary>
        /// Calculates the total Friction Torque
        /// </summary>
        private void calculateFrictionTorque()
        {
            // Friction sums extra friction and rolling friction. It also requires a parent,
            // because rolling friction only exists once one is attached.
            if (this.frictionTorque.UserEntered == false &&
                this.Parent != null &&
                this.extraFriction.HasValue == true &&
                this.rollingFrictionTorque.HasValue == true)
            {
                this.frictionTorque.BaseValue = this.extraFriction.BaseValue + this.rollingFrictionTorque.BaseValue;
            }
        }

        /// <summary>
        /// Calculates the peak acceleration
        /// </summary>
        private void calculatePeakAcceleration()
        {
            // Peak acceleration is the mean acceleration over the ramp times a profile factor.
            if (this.peakAcceleration.UserEntered == false &&
                this.travelLength.HasValue == true &&
                this.accelerationTime.HasValue == true &&
                this.traverseTime.HasValue == true &&
                this.decelerationTime.HasValue == true)
            {
                if (this.travelLength.BaseValue == 0)
                {
                    this.peakAcceleration.BaseValue = 0;
                }
                else
                {
                    // Equals v / t_acc with v from calculateMaximumVelocity. Example: 10 / 0.25 /
                    // 2.5 = 16.
                    double avgAccel = this.travelLength.BaseValue /
                                      this.accelerationTime.BaseValue /
                                      (this.accelerationTime.BaseValue + 2 * this.traverseTime.BaseValue + this.decelerationTime.BaseValue);
                    // Factor 2 for Constant, because the mean rate over a trapezoid ramp, v /
                    // t_acc = 32, is twice avgAccel. Factor 4 for Triangular (64), whose peak is
                    // twice the constant rate, and π for Sinusoidal (about 50.3), whose half-sine
                    // peak is π/2 times the constant rate. Any other profile leaves the value
                    // unchanged.
                    switch (this.accelerationProfile)
                    {
                        case AccelerationProfile.Constant:
                            this.peakAcceleration.BaseValue = 2d * avgAccel;
                            break;
                        case AccelerationProfile.Triangular:
                            this.peakAcceleration.BaseValue = 4d * avgAccel;
                            break;
                        case AccelerationProfile.Sinusoidal:
                            this.peakAcceleration.BaseValue = Math.PI * avgAccel;
                            break;
                    }
                }
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PeakAcceleration"));
            }
        }

        /// <summary>
        /// Calculates the peak deceleration
        /// </summary>
        private void calculatePeakDeceleration()
        {
            // Constant profile: deceleration is speed over deceleration time, so it follows
            // maximumRotarySpeed directly.
            if (this.accelerationProfile == AccelerationProfile.Constant)
            {
                if (this.peakDeceleration.UserEntered == false &&
                    this.maximumRotarySpeed.HasValue == true &&
                    this.decelerationTime.HasValue == true)
                {
                    if (this.travelLength.BaseValue == 0)
                    {
                        this.peakDeceleration.BaseValue = 0;
                    }
                    else
                    {
                        // Example: 8 / 0.25 = 32, matching the acceleration in a ramp of the same
                        // length.
                        this.peakDeceleration.BaseValue = this.maximumRotarySpeed.BaseValue / this.decelerationTime.BaseValue;
                    }

                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PeakDeceleration"));
                }
            }
            else
            {
                if (this.peakDeceleration.UserEntered == false &&
                    this.travelLength.HasValue == true &&
                    this.accelerationTime.HasValue == true &&
                    this.traverseTime.HasValue == true &&
                    this.decelerationTime.HasValue == true)
                {
                    if (this.travelLength.BaseValue == 0)
                    {
                        this.peakDeceleration.BaseValue = 0;
                    }
                    else
                    {
                        // Profiled shapes use the same mean-rate formula as acceleration with the
                        // deceleration time, then apply ×4 for Triangular or ×π for any other
                        // profile.
                        double avgAccel = this.travelLength.BaseValue /
                                          this.decelerationTime.BaseValue /
                                          (this.accelerationTime.BaseValue + 2 * this.traverseTime.BaseValue + this.decelerationTime.BaseValue);
                        if (this.accelerationProfile == AccelerationProfile.Triangular)
                        {
                            this.peakDeceleration.BaseValue = 4d * avgAccel;
                        }
                        else
                        {
                            this.peakDeceleration.BaseValue = Math.PI * avgAccel;
                        }
                    }
                    this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PeakDeceleration"));
                }
            }
        }

        /// <summary>
        /// Calculates the overall peak acceleration
        /// </summary>
        private void calculatePeakOverallAcceleration()
        {
            // Magnitudes are compared, so a negative deceleration still counts at its size; the
            // result sets the plot's acceleration unit.
            if (this.peakOverallAcceleration.UserEntered == false &&
                this.peakAcceleration.HasValue == true &&
                this.peakDeceleration.HasValue == true)
            {
                this.peakOverallAcceleration.BaseValue =
                    Math.Max(Math.Abs(this.peakAcceleration.BaseValue), Math.Abs(this.peakDeceleration.BaseValue));

                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PeakOverallAcceleration"));
            }
        }

        /// <summary>
        /// Calculates the total load inertia
        /// </summary>
        private void calculateTotalLoadInertia()
        {
            // Needs a parent because the added inertia comes from the parent's motor.
            if (this.totalLoadInertia.UserEntered == false &&
                this.loadInertia.HasValue == true &&
                this.Parent != null)
            {
                // A motor whose StageName is exactly "(no stage)" adds its rotor inertia; any
                // other stage name adds the carriage inertia.
                this.totalLoadInertia.BaseValue = this.loadInertia.BaseValue +
                                                  (this.Parent.Motor.StageName == "(no stage)" ? this.Parent.Motor.RotorInertia.BaseValue : this.Parent.Motor.CarriageInertia.BaseValue);
            }
        }

        /// <summary>
        /// Calculates the total external torque
        /// </summary>
        private void calculateTotalExternalTorque()
        {
            // External torque is friction plus thrust; the efficiency division happens later, in
            // the phase torques.
            if (this.totalExternalTorque.UserEntered == false &&
                this.frictionTorque.HasValue == true &&
                this.thrustTorque.HasValue == true)
            {
                this.totalExternalTorque.BaseValue = this.frictionTorque.BaseValue + this.thrustTorque.BaseValue;
            }
        }

        /// <summary>
        /// Calculates the total acceleration torque
        /// </summary>
        private void calculateTotalAccelerationTorque()
        {
            // The guards do not include a Parent check, so this runs only once the value tests
            // before Parent.MechanicalEfficiency have passed.
            if (this.totalAccelerationTorque.UserEntered == false &&
                this.totalLoadInertia.HasValue == true &&
                this.peakAcceleration.HasValue == true &&
                this.totalExternalTorque.HasValue == true &&
                this.Parent.MechanicalEfficiency.HasValue == true)
            {
                // Motor torque during acceleration: (J·α + T_ext) / η. Example: J = 0.1, α = 32,
                // T_ext = 0.5, η = 0.9 gives (3.2 + 0.5) / 0.9 ≈ 4.11.
                this.totalAccelerationTorque.BaseValue = (
                    (this.totalLoadInertia.BaseValue * this.peakAcceleration.BaseValue) +
                    (this.totalExternalTorque.BaseValue)) / this.Parent.MechanicalEfficiency.BaseValue;
                
                // A NaN result, for example 0/0 when the numerator and efficiency are both zero,
                // is stored as positive infinity, so validation sees it as too large.
                if (double.IsNaN(this.totalAccelerationTorque.BaseValue)) this.totalAccelerationTorque.BaseValue = double.PositiveInfinity;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TotalAccelerationTorque"));
            }
        }

        /// <summary>
        /// Calculates the total deceleration torque
        /// </summary>
        private void calculateTotalDecelerationTorque()
        {
            if (this.totalDecelerationTorque.UserEntered == false &&
                this.totalLoadInertia.HasValue == true &&
                this.peakDeceleration.HasValue == true &&
                this.totalExternalTorque.HasValue == true &&
                this.Parent.MechanicalEfficiency.HasValue == true)
            {
                // Inertia assists during deceleration, so it is subtracted: (T_ext − J·α_d) / η.
                // Example: (0.5 − 3.2) / 0.9 = −3.0, a braking torque.
                this.totalDecelerationTorque.BaseValue = (
                    (this.totalExternalTorque.BaseValue) -
                    (this.totalLoadInertia.BaseValue * this.peakDeceleration.BaseValue)) / this.Parent.MechanicalEfficiency.BaseValue;
                if (double.IsNaN(this.totalDecelerationTorque.BaseValue)) this.totalDecelerationTorque.BaseValue = double.PositiveInfinity;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TotalDecelerationTorque"));
            }
        }

        /// <summary>
        /// Calculates the total traverse torque
        /// </summary>
        private void calculateTotalTraverseTorque()
        {
            // During traverse only external torque acts: T_ext / η.
            if (this.totalTraverseTorque.UserEntered == false && 
                this.totalExternalTorque.HasValue && 
                this.Parent.MechanicalEfficiency.HasValue)
            {
                this.totalTraverseTorque.BaseValue = this.totalExternalTorque.BaseValue / this.Parent.MechanicalEfficiency.BaseValue;
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TotalTraverseTorque"));
            }
        }

        private void calculateTotalRmsTorque()
        {
            // The guard requires every input that the current profile's branch in RmsCalculator
            // reads, so the one-move call never skips this move.
            if (this.totalRmsTorque.UserEntered == false &&
                this.totalMoveTime.HasValue == true &&
                this.totalAccelerationTorque.HasValue == true &&
                this.accelerationTime.HasValue == true &&
                this.totalTraverseTorque.HasValue == true &&
                this.traverseTime.HasValue == true &&
                this.totalDecelerationTorque.HasValue == true &&
                this.decelerationTime.HasValue == true &&
                this.totalDwellTorque.HasValue == true &&
                this.dwellTime.HasValue == true &&
                this.peakAcceleration.HasValue == true &&
                this.peakDeceleration.HasValue == true &&
                this.totalExternalTorque.HasValue == true &&
                this.totalLoadInertia.HasValue == true &&
                this.Motor != null &&
                this.Parent != null &&
                this.Parent.MechanicalEfficiency.HasValue == true)
            {
                // Reuses the sequence-level formula on a one-element array, so one move and a
                // whole sequence are computed the same way.
                double RmsValue = RmsCalculator(new [] { this });

                // NaN becomes positive infinity, as for the phase torques, so a failed calculation
                // shows as exceeding every rating.
                if (double.IsNaN(RmsValue))
                {
                    this.totalRmsTorque.BaseValue = System.Double.PositiveInfinity;
                }
                else
                {
                    this.totalRmsTorque.BaseValue = RmsValue;
                }
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("TotalRmsTorque"));
            }
        }

        /// <summary>
        /// Peak current needs a motor for its torque constant; each branch also needs the torque it
        /// picks to have a value.
        /// </summary>
        private void calculatePeakCurrent()
        {
            if (this.peakCurrent.UserEntered == false &&
                this.accelerationTime.HasValue == true &&
                this.decelerationTime.HasValue == true &&
                this.Motor != null)
            {
                // Uses the deceleration torque when deceleration is shorter than acceleration,
                // otherwise the acceleration torque, ties included. The magnitude is divided by
                // the torque constant.
                if (this.accelerationTime.BaseValue > this.decelerationTime.BaseValue)
                {
                    if (this.totalDecelerationTorque.HasValue == true)
                    {
                        this.peakCurrent.BaseValue = Math.Abs(this.totalDecelerationTorque.BaseValue / this.Motor.TorqueConstant.BaseValue);
                        this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PeakCurrent"));
                    }
                }
                else
                {
                    if (this.totalAccelerationTorque.HasValue == true)
                    {
                        this.peakCurrent.BaseValue = Math.Abs(this.totalAccelerationTorque.BaseValue / this.Motor.TorqueConstant.BaseValue);
                        this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("PeakCurrent"));
                    }
                }
            }
        }

        private void calculateRmsCurrent()
        {
            // RMS current is |T_rms / K_t|, with the torque constant taken from the parent's
            // motor.
            if (this.rmsCurrent.UserEntered == false &&
                this.totalRmsTorque.HasValue == true &&
                this.Motor != null)
            {
                this.rmsCurrent.BaseValue = Math.Abs(this.totalRmsTorque.BaseValue / this.Motor.TorqueConstant.BaseValue);
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("RmsCurrent"));
            }
        }

        /// <summary>
        /// Calculates the final coil temperature
        /// </summary>
        private void calculateFinalCoilTemperature()
        {
            // Also needs the parent's ambient temperature; the thermal resistance and motor
            // constant are not checked for values.
            if (this.finalCoilTemperature.UserEntered == false &&
                this.Motor != null &&
                this.totalRmsTorque.HasValue == true &&
                this.Parent.AmbientTemperature.HasValue == true)
            {
                // Example: ambient 25, thermal resistance 1.5, RMS torque 0.775, motor constant
                // 0.5 give 25 + 1.5·(1.55)² ≈ 28.6.
                this.finalCoilTemperature.BaseValue =
                    this.Parent.AmbientTemperature.BaseValue +
                    ((this.Motor.ThermalResistance.BaseValue) * Math.Pow(this.totalRmsTorque.BaseValue / this.Motor.MotorConstant.BaseValue, 2));

                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("FinalCoilTemperature"));
            }
        }

        /// <summary>
        /// Calculates the minimum bus voltage
        /// </summary>
        private void calculateMinimumBusVoltage()
        {
            // Bus voltage combines the back-EMF at peak speed with the resistive drop at the peak
            // acceleration current.
            if (this.minimumBusVoltage.UserEntered == false &&
                this.maximumRotarySpeed.HasValue == true &&
                this.totalAccelerationTorque.HasValue == true &&
                this.Motor != null)
            {
                // Voltage = factor · (K_e·|ω| + |T_acc| / K_t · R_hot). Both terms use absolute
                // values, so the direction of rotation and the torque sign do not matter.
                this.minimumBusVoltage.BaseValue = MoveData.BusVoltageScaleFactor *
                (
                  (this.Motor.BackEmfConstant.BaseValue * Math.Abs(this.maximumRotarySpeed.BaseValue)) +
                        (Math.Abs(this.totalAccelerationTorque.BaseValue) / this.Motor.TorqueConstant.BaseValue) * this.Motor.ResistanceAtMaxTemp.BaseValue
                );
                this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MinimumBusVoltage"));
            }
        }

        /// <summary>
        /// Generates a plot from this move data.
        /// </summary>
        /// <param name="points">Number of data points</param>
        public override MotorSizerPlotData GeneratePlot(int points)
        {
            // Plots in the units currently shown for distance, speed, acceleration and the
            // combined time unit.
            return this.GeneratePlot(points,
                                     this.DistanceUnit,
                                     this.SpeedUnit,
                                     this.AccelerationUnit,
                                     this.TimeUnit);
        }

        /// <summary>
        /// Generates a plot from this move data.
        /// </summary>
        /// <param name="points">Number of data points</param>
        public override MotorSizerPlotData GeneratePlot(int points, object distanceUnit, object speedUnit, object accelerationUnit, object timeUnit)
        {
            // Base-class entry point that takes units as objects. The casts throw
            // InvalidCastException if given linear units instead of angular ones.
            return this.GeneratePlot(points,
                                     (AngleUnit)distanceUnit,
                                     (AngularSpeedUnit)speedUnit,
                                     (AngularAccelerationUnit)accelerationUnit,
                                     (TimeUnit)timeUnit);
        }
        /// <summary>
        /// Generates a plot from this move data.
        /// </summary>
        /// <param name="points">Number of data points</param>
        public MotorSizerPlotData GeneratePlot(int points, AngleUnit distanceUnit, AngularSpeedUnit speedUnit, AngularAccelerationUnit accelerationUnit, TimeUnit timeUnit)
        {
            // Passes this move's stored base-unit values to the static generator; empty values go
            // in as whatever BaseValue holds.
            return GeneratePlot(points, distanceUnit, speedUnit, accelerationUnit, timeUnit, this.accelerationProfile,
                                this.accelerationTime.BaseValue, this.traverseTime.BaseValue, this.decelerationTime.BaseValue, this.totalMoveTime.BaseValue,
                                this.maximumRotarySpeed.BaseValue, this.peakAcceleration.BaseValue, this.peakDeceleration.BaseValue);
        }

        /// <summary>
        /// Generates the plot of a rotation from its base-unit phase times, peak speed and peaks.
        /// BallScrewMoveData plots its screw's rotation through this too.
        /// </summary>
        internal static MotorSizerPlotData GeneratePlot(int points, AngleUnit distanceUnit, AngularSpeedUnit speedUnit, AngularAccelerationUnit accelerationUnit, TimeUnit timeUnit,
                                                        AccelerationProfile accelerationProfile, double accelerationTime, double traverseTime, double decelerationTime, double totalMoveTime,
                                                        double maximumRotarySpeed, double peakAcceleration, double peakDeceleration)
        {
            // Each profile builds closed-form position, speed and acceleration functions of time;
            // the loop below samples them.
            Converter<double, double> analyticalAcceleration;
            Converter<double, double> analyticalSpeed;
            Converter<double, double> analyticalPosition;
        
            switch (accelerationProfile)
	        {
                // Constant profile: t1, t2 and t3 are the ends of the acceleration, traverse and
                // deceleration phases, measured from the start.
                case AccelerationProfile.Constant:
                    double t1 = accelerationTime;
                    double t2 = t1 + traverseTime;
                    double t3 = t2 + decelerationTime;

                    double Apk = peakAcceleration;
                    double Dpk = peakDeceleration;

                    // Cruise speed is the peak acceleration held for t1. Example: 32 · 0.25 = 8.
                    double Vf2 = Apk * t1;

                    // Positions at phase ends are areas under the speed trapezoid. Example: Xf1 =
                    // 1, Xf2 = 1 + 8·1 = 9, Xf3 = 9 + 8·0.25/2 = 10, which equals the travel
                    // length.
                    double Xf1 = Vf2 * t1 / 2.0;
                    double Xf2 = Xf1 + Vf2 * (t2 - t1);
                    double Xf3 = Xf2 + Vf2 * (t3 - t2) / 2.0;
                    
                    // Acceleration is a step function: +Apk, then 0, then −Dpk, and 0 outside the
                    // move.
                    analyticalAcceleration = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if (t <= t1) return Apk;
                        else if ((t < t2)) return 0;
                        else if (t <= t3) return -Dpk;

                        return 0;
                    };

                    // Speed ramps up linearly, holds at Vf2, then ramps down to zero at t3.
                    analyticalSpeed = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if ((t < t1)) return Apk * t;
                        else if ((t < t2)) return Vf2;
                        else if ((t < t3)) return Dpk * (t3 - t);

                        return 0;
                    };

                    // Position integrates the speed piecewise and holds at Xf3 after t3, so dwell
                    // samples show the final angle.
                    analyticalPosition = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if ((t < t1)) return Apk * (Math.Pow(t, 2.0) / 2);
                        else if ((t < t2)) return Xf1 + Vf2 * (t - t1);
                        else if ((t < t3)) return Xf2 + Vf2 * (t - t2) - Dpk * (Math.Pow((t - t2), 2.0) / 2);

                            return Xf3; 
                    };
                    break;
                // Triangular profile: acceleration rises linearly to Apk at mid-ramp t01 and falls
                // back to zero at t1; deceleration mirrors this around t23.
                case AccelerationProfile.Triangular:
                    double t01 = accelerationTime / 2;
                    t1 = accelerationTime;
                    t2 = t1 + traverseTime;
                    double t23= t2 + decelerationTime / 2;
                    t3 = t2 + decelerationTime;

                    Apk = peakAcceleration;
                    Dpk = peakDeceleration;

                    // Am and Dm are the jerk slopes: peak divided by half the ramp time. Example:
                    // 64 / 0.125 = 512.
                    double Am = Apk / (t1 / 2);
                    double Dm = Dpk / ((t3 - t2) / 2);

                    // Area under the triangle, Apk·t1/2, gives the cruise speed. Example: 64 ·
                    // 0.25 / 2 = 8, which matches the constant case.
                    Vf2 = Apk * t1 / 2;
                    double Vf1 = Vf2;

                    Xf1 = Vf1 * t1 / 2;
                    Xf2 = Xf1 + Vf2 * (t2 - t1);
                    Xf3 = Xf2 + Vf2 * (t3 - t2) / 2;

                    // Rises at slope Am up to t01, falls to zero at t1, is zero during traverse,
                    // then traces the negative triangle.
                    analyticalAcceleration = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if (t <= t01) return Am * t;
                        else if (t <= t1) return Am * (t1 - t);
                        else if (t < t2) return 0;
                        else if (t <= t23) return -Dm * (t - t2);
                        else if (t <= t3) return -Dm * (t3 - t);
                        return 0;
                    };

                    // Speed is quadratic on each half ramp. It reaches Vf1/2 at the middle and Vf1
                    // at t1, and falls back symmetrically during deceleration.
                    analyticalSpeed = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if (t <= t01) return Am * (Math.Pow(t, 2.0) / 2);
                        else if (t <= t1) return Vf1 - Am * (Math.Pow((t1 - t), 2.0) / 2);
                        else if (t < t2) return Vf2;
                        else if (t <= t23) return Vf2 - Dm * (Math.Pow((t - t2), 2.0) / 2);
                        else if (t <= t3) return Dm * (Math.Pow((t3 - t), 2.0) / 2);

                        return 0;
                    };

                    // Position is cubic on each half ramp. The deceleration pieces are written
                    // backwards from Xf3, so the curve lands exactly on the final angle at t3.
                    analyticalPosition = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if (t <= t01) return Am / 6 * Math.Pow(t, 3.0);
                        else if (t <= t1) return Vf1 * (t - t01) - Am / 6 * Math.Pow((t - t1), 3.0);
                        else if (t < t2) return Xf1 + Vf1 * (t - t1);
                        else if (t <= t23) return Xf3 - Vf2 * (t23 - t) + Dm/6 * Math.Pow((t2 - t), 3.0);
                        else if (t <= t3) return Xf3 - Dm / 6 * Math.Pow((t3 - t), 3.0);

                        return Xf3;
                    };
                    break;
                // Sinusoidal profile: acceleration is a half-sine over each ramp. Speed uses the
                // supplied maximum speed rather than one derived from Apk.
                case AccelerationProfile.Sinusoidal:
                    t1 = accelerationTime;
                    t2 = t1 + traverseTime;
                    t3 = t2 + decelerationTime;

                    Apk = peakAcceleration;
                    Dpk = peakDeceleration;

                    Vf1 = maximumRotarySpeed;
                    Vf2 = maximumRotarySpeed;

                    // Distance covered during the ramp is Apk·t1²/π. Example: 16π · 0.0625 / π =
                    // 1, which equals v·t1/2 = 8·0.125.
                    Xf1 = Apk * Math.Pow(t1, 2) / Math.PI;
                    Xf2 = Xf1 + Vf2 * (t2 - t1);
                    Xf3 = Xf2 + Dpk * Math.Pow((t3 - t2), 2) / Math.PI;

                    // Half-sine pulses: positive over acceleration and negative over deceleration,
                    // zero at each phase edge.
                    analyticalAcceleration = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if (t <= t1) return Apk * Math.Sin(t * Math.PI / t1);
                        else if (t < t2) return 0;
                        else if (t <= t3) return -Dpk * Math.Sin((t - t2) * Math.PI / (t3 - t2));

                        return 0;
                    };

                    // Raised-cosine speed rise to Vf1 over acceleration, and the mirrored fall to
                    // zero over deceleration.
                    analyticalSpeed = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if (t <= t1) return Vf1 / 2 - Vf1 / 2 * Math.Cos(t * Math.PI / t1);
                        else if (t < t2) return Vf1;
                        else if (t <= t3) return Vf1 / 2 - Vf1 / 2 * Math.Cos((t - t3) * Math.PI / (t3 - t2));

                        return 0;
                    };

                    // Integral of the raised-cosine speed. The deceleration piece rebuilds
                    // position from Xf1, Xf2 and Xf3.
                    analyticalPosition = delegate(double t)
                    {
                        if (t < 0) return 0;
                        else if (t < t1) return Vf1 / 2 * t - Xf1 / Math.PI * Math.Sin(t * Math.PI / t1);
                        else if (t < t2) return Xf1 + Vf1 * (t - t1);
                        else if (t < t3) return (Xf3 - Xf2) / Math.PI * Math.Sin((t - t2) * Math.PI / (t3 - t2)) + Vf2 * t - Vf2 / 2 * (t - t2) - Xf1;

                        return Xf3;
                    };
                    break;
                // Any profile beyond the three handled here stops plotting with an exception.
                default:
                    throw new NotImplementedException(accelerationProfile + " plot is not implemented");
            }

            // Reused converters: each sample's base value is written to BaseValue, and Value is
            // read back in the chosen display unit.
            Unitable<AngleUnit> distance = new Unitable<AngleUnit>(0, distanceUnit);
            Unitable<AngularSpeedUnit> speed = new Unitable<AngularSpeedUnit>(0, speedUnit);
            Unitable<AngularAccelerationUnit> acceleration = new Unitable<AngularAccelerationUnit>(0, accelerationUnit);
            Unitable<TimeUnit> time = new Unitable<TimeUnit>(0, timeUnit);

            MotorSizerPlotData plotData = new MotorSizerPlotData(points, distanceUnit, speedUnit, accelerationUnit, timeUnit);

            // Samples are evenly spaced from time zero to totalMoveTime inclusive, so the dwell is
            // part of the plot.
            for (int i = 0; i < points; i++)
            {
                // Example: points = 5 and total 2.5 s give t = 0, 0.625, 1.25, 1.875, 2.5.
                double t = totalMoveTime * i / (points - 1);

                distance.BaseValue = analyticalPosition(t);
                plotData.DistanceData[i] = distance.Value;

                speed.BaseValue = analyticalSpeed(t);
                plotData.SpeedData[i] = speed.Value;

                acceleration.BaseValue = analyticalAcceleration(t);
                plotData.AccelerationData[i] = acceleration.Value;

                time.BaseValue = t;
                plotData.TimeData[i] = time.Value;
            }

            return plotData;
        }

        /// <summary>
        /// This method checks the motor to see if it satisifies our rotary motion requirements
        /// </summary>
        private void checkMotorValid()
        {
            // Stores the result and the error text in fields inherited from MoveData, read from
            // the parent's motor.
            this.motorValid = this.ValidateMotor(this.Parent.Motor, out this.motorErrors);

            // Colours this move's tree node red when invalid and black when valid; an invalid
            // selected node is shown in maroon, a valid one in the system highlight colour.
            this.Override.NodeAppearance.ForeColor = this.motorValid ? Color.Black : Color.Red;
            this.Override.SelectedNodeAppearance.BackColor = this.motorValid ? Color.FromKnownColor(KnownColor.Highlight) : Color.Maroon;


            // Tells bound views and MotorValidChanged listeners that validity may have changed;
            // both are raised on every check, changed or not.
            this.OnPropertyChanged(new System.ComponentModel.PropertyChangedEventArgs("MotorValid"));

            if (this.MotorValidChanged != null)
            {
                this.MotorValidChanged();
            }
        }

        /// <summary>
        /// Base-class overload: a motor that is not a RotaryMotorData becomes null and fails with
        /// "No Motor Set".
        /// </summary>
        public override bool ValidateMotor(MotorData motor)
        {
            return this.ValidateMotor(motor as RotaryMotorData);
        }
        public bool ValidateMotor(RotaryMotorData motor)
        {
            string errors;
            return this.ValidateMotor(motor, out errors);
        }
        /// <summary>
        /// Collects every problem as one line of text. Warnings also set the result to false, so
        /// any message means the motor does not pass.
        /// </summary>
        private bool ValidateMotor(RotaryMotorData motor, out string errors)
        {
            bool motorValid = true;
            System.Text.StringBuilder errorStringBuilder = new System.Text.StringBuilder();
            if (motor == null)
            {
                errorStringBuilder.AppendLine("No Motor Set");
                motorValid = false;
            }
            else
            {
                // Zero travel must have all three motion times zero and a non-zero dwell. These
                // rules match what onTravelLengthChanged and calculateMaximumVelocity do.
                if (this.travelLength.BaseValue == 0)
                {
                    if (this.accelerationTime.BaseValue != 0 || this.traverseTime.BaseValue != 0 || this.decelerationTime.BaseValue != 0)
                    {
                        errorStringBuilder.AppendLine("If Length of Travel is zero, Acceleration Time, Traverse Time, and Deceleration Time must all also be zero.");
                        motorValid = false;
                    }
                    if (this.dwellTime.BaseValue == 0)
                    {
                        errorStringBuilder.AppendLine("If Length of Travel is zero, Dwell Time cannot be zero.");
                        motorValid = false;
                    }
                }
                else if (this.accelerationTime.BaseValue == 0 || this.decelerationTime.BaseValue == 0)
                {
                    // Non-zero travel with a zero ramp time would need infinite speed, as
                    // calculateMaximumVelocity sets it, so it is reported here.
                    errorStringBuilder.AppendLine("If Length of Travel is nonzero, Acceleration Time and Deceleration Time must both also be nonzero");
                    motorValid = false;
                }

                // Temperature checks go from most to least severe, so only one temperature message
                // is added: the limit at 125°C, the warning at 90°C, then a rise of more than 20°C
                // over ambient.
                if (this.finalCoilTemperature.BaseValue >= 125)
                {
                    errorStringBuilder.AppendLine("Coil temperature exceeds maximum rated value");
                    motorValid = false;
                }
                else if (this.finalCoilTemperature.BaseValue >= 90)
                {
                    errorStringBuilder.AppendLine("Warning: Coil temperature is above 90°C");
                    motorValid = false;
                } 
                else if (this.finalCoilTemperature.BaseValue - this.Parent.AmbientTemperature.BaseValue > 20)
                {
                    errorStringBuilder.AppendLine("Warning: The final coil temperature exceeds the ambient temperature by more than 20°C. The accuracy/repeatability of the process might be affected. Review the process time to decrease the temperature difference.");
                    motorValid = false;
                }


                // Bus voltage at or above 370 is reported as exceeding the motor rating.
                if (this.minimumBusVoltage.BaseValue >= 370)
                {
                    errorStringBuilder.AppendLine("Minimum bus voltage exceeds motor rating");
                    motorValid = false;
                }

                // Any phase torque at or above the motor's peak torque is an error; otherwise a
                // torque within 5% of it, at 95% or more, gives a warning.
                if (this.totalAccelerationTorque.BaseValue >= motor.PeakTorque.BaseValue ||
                    this.totalTraverseTorque.BaseValue >= motor.PeakTorque.BaseValue ||
                    this.totalDecelerationTorque.BaseValue >= motor.PeakTorque.BaseValue ||
                    this.totalDwellTorque.BaseValue >= motor.PeakTorque.BaseValue)
                {
                    errorStringBuilder.AppendLine("Peak stall torque exceeds motor rating");
                    motorValid = false;
                }
                else if (this.totalAccelerationTorque.BaseValue >= motor.PeakTorque.BaseValue * 0.95 ||
                    this.totalTraverseTorque.BaseValue >= motor.PeakTorque.BaseValue * 0.95 ||
                    this.totalDecelerationTorque.BaseValue >= motor.PeakTorque.BaseValue * 0.95 ||
                    this.totalDwellTorque.BaseValue >= motor.PeakTorque.BaseValue * 0.95)
                {
                    errorStringBuilder.AppendLine("Warning: Peak stall torque is within 5% of rated value");
                    motorValid = false;
                }

                // RMS torque is checked against the continuous torque rating, with the same 95%
                // warning band.
                if (this.totalRmsTorque.BaseValue >= motor.ContinuousTorque.BaseValue)
                {
                    errorStringBuilder.AppendLine("Continuous stall torque exceeds motor rating");
                    motorValid = false;
                }
                else if (this.totalRmsTorque.BaseValue >= motor.ContinuousTorque.BaseValue * 0.95)
                {
                    errorStringBuilder.AppendLine("Warning: continuous stall torque is within 5% of rated value");
                    motorValid = false;
                }
            }
             
            // Messages are joined by line breaks; the text is empty exactly when the result is
            // true.
            errors = errorStringBuilder.ToString();
            return motorValid;
        }

        /// <summary>
        /// Builds a new move with the same name. Its constructor wires events and sets defaults,
        /// and the reflection loop below overwrites them.
        /// </summary>
        public override MoveData Clone()
        {
            RotaryMoveData moveData = new RotaryMoveData(this.Name);
            // Every public property whose type implements IUnitableEmptiableWithEvents is visited,
            // derived ones included.
            foreach (var property in this.GetType().GetProperties())
            {
                if (typeof(IUnitableEmptiableWithEvents).IsAssignableFrom(property.PropertyType))
                {
                    IUnitableEmptiableWithEvents destination = property.GetValue(moveData, null) as IUnitableEmptiableWithEvents;
                    IUnitableEmptiableWithEvents source = property.GetValue(this, null) as IUnitableEmptiableWithEvents;
                    // Values are copied only for user-enterable properties. Setting them fires the
                    // new object's cascade, which recomputes the derived values instead of copying
                    // them.
                    if (source.UserEnterable)
                    {
                        destination.BaseValue = source.BaseValue;
                        destination.UserEntered = source.UserEntered;
                    }
                    // Units are copied for every such property, so the clone shows values in the
                    // same units.
                    destination.Unit = source.Unit;
                }
            }
            // Set through the property so the profile-dependent values are recomputed for the
            // copied profile.
            moveData.AccelerationProfile = this.AccelerationProfile;
            moveData.Comment = this.Comment;
            
            return moveData;
        }

        public override XmlElement ToXml(XmlElement parent)
        {
            XmlElement element = base.ToXml(parent);
            var doc = element.OwnerDocument;
            // Stores the profile as a child element AccelerationProfile with its enum name in a
            // "value" attribute, after what the base class writes.
            var prop = doc.CreateElement("AccelerationProfile");
            element.AppendChild(prop);
            var subProp = doc.CreateAttribute("value");
            prop.Attributes.Append(subProp);
            subProp.InnerText = this.accelerationProfile.ToString();
            return element;
        }
        public override void FromXml(XmlElement from, MotorSizer.Motors motorDataSet)
        {
            // Reads the profile before base.FromXml loads the values. The field is assigned
            // directly, so no change event fires. A missing element or an unknown name throws.
            this.accelerationProfile = (AccelerationProfile)Enum.Parse(typeof(AccelerationProfile), from["AccelerationProfile"].Attributes["value"].Value);
            
            base.FromXml(from, motorDataSet);
        }

        /// <summary>
        /// Copies the base data, then the profile. The cast throws if the destination node is not a
        /// RotaryMoveData.
        /// </summary>
        public override void CopyTo(MotorSizerTreeNode destination)
        {
            base.CopyTo(destination);
            RotaryMoveData rotaryMoveData = (RotaryMoveData)destination;
            // Uses the property, not the field, so the destination recomputes its
            // profile-dependent values.
            rotaryMoveData.AccelerationProfile = this.accelerationProfile;
        }

        #endregion // Event Implementations

        #endregion Methods
    }
}
