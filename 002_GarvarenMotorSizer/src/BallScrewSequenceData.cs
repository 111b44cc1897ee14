/*
 * Holds the inputs and derived results for one ball-screw axis whose child tree nodes are its
 * moves, and keeps the results current through change events. Initialize creates the unit-bearing
 * values, sets defaults and wires the handlers. AddMove and RemoveMove hook or unhook each move's
 * values and then run the sequencesChanged chain, which recomputes sequence totals and peaks and
 * ends by validating the motor. A change in RMS torque cascades into RMS current, coil temperature
 * and validation. checkMotorValid merges sequence and per-move errors into the motor state and
 * node colors, while ToXml, FromXml and CopyTo carry the cooling, stage and motor selections.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Infragistics.Win.UltraWinTree;

namespace Garvaren.MotorSizer
{
    using Garvaren.Common.Plotting;

    /// <summary>
    /// Class contains ballscrew sequence data
    /// </summary>

    public class BallScrewSequenceData : SequenceData
    {
        /// <summary>
        /// User-enterable input, defaulted to 20.0 in Initialize; it feeds the final coil
        /// temperature as its base term.
        /// </summary>
        private UnitableEmptiableWithEvents<TemperatureUnit> ambientTemperature;
        /// <summary>
        /// User-enterable input, defaulted to 95.0 in Initialize; no calculation shown here reads
        /// it.
        /// </summary>
        private UnitableEmptiableWithEvents<PercentUnit> mechanicalEfficiency;
        private Cooling cooling;
        private UnitableEmptiableWithEvents<ForceUnit> maximumStaticFrictionForce;
        private UnitableEmptiableWithEvents<DynamicFrictionUnit> dynamicFrictionCoefficient;
        /// <summary>
        /// Derived from all moves by calculateTotalRmsTorque unless the user has entered it; RMS
        /// current, coil temperature and validation all hang off its ValueChanged event.
        /// </summary>
        private UnitableEmptiableWithEvents<TorqueUnit> totalRmsTorque;
        private UnitableEmptiableWithEvents<TimeUnit> totalSequenceTime;

        /// <summary>
        /// Largest absolute move rotary speed, kept by calculateMaximum.
        /// </summary>
        private UnitableEmptiableWithEvents<AngularSpeedUnit> maximumRotarySpeed;
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakAcceleration;

        /// <summary>
        /// Largest absolute move peak current, kept by calculateMaximum.
        /// </summary>
        private UnitableEmptiableWithEvents<CurrentUnit> peakCurrent;
        /// <summary>
        /// Total RMS torque divided by the motor's torque constant.
        /// </summary>
        private UnitableEmptiableWithEvents<CurrentUnit> rmsCurrent;
        /// <summary>
        /// Largest absolute move bus voltage; ValidateMotor compares it against 370 in its base
        /// unit.
        /// </summary>
        private UnitableEmptiableWithEvents<VoltageUnit> minimumBusVoltage;

        /// <summary>
        /// Derived by calculateFinalCoilTemperature and checked against 90 and 125 in
        /// ValidateMotor.
        /// </summary>
        private UnitableEmptiableWithEvents<TemperatureUnit> finalCoilTemperature;

        /// <summary>
        /// Private multicast chain run after every AddMove or RemoveMove; Initialize fills it so
        /// the totals and peaks refresh before checkMotorValid.
        /// </summary>
        private MethodInvoker sequencesChanged;

        /// <summary>
        /// Created at declaration, so it exists before Initialize subscribes to its torque
        /// constant, motor constant, thermal resistance, continuous torque and stage mass.
        /// </summary>
        private BallScrewMotorData currentMotor = new BallScrewMotorData(MovementType.BallScrew);
        /// <summary>
        /// Starts as the None sentinel; the StackedAxis setter turns null into None, so readers can
        /// compare against None instead of null.
        /// </summary>
        private SequenceData stackedAxis = None;

        /// <summary>
        /// Constructs BallScrewSequenceData
        /// </summary>
        /// <param name="name">name of the sequence</param>
        public BallScrewSequenceData(string name) 
            : base(name)
        {
            // Must follow the base constructor, because it replaces every derived value and
            // subscribes to the motor that the base-initialized object owns.
            this.Initialize();
        }

        /// <summary>
        /// Constructor for involking from xml deserialization
        /// </summary>
        /// <param name="name">move name</param>
        /// <param name="id">move id</param>
        internal BallScrewSequenceData(string name, long id)
            : base(name)
        {
            // The id is set before Initialize so the loaded move id is kept rather than whatever
            // the base constructor assigned.
            this.id = id;
            this.Initialize();
        }

        /// <summary>
        /// Constructs BallScrewSequenceData with no name
        /// </summary>
        public BallScrewSequenceData() : this(String.Empty)
        { }
        
        /// <summary>
        /// Ambient temperature
        /// </summary>
        public UnitableEmptiableWithEvents<TemperatureUnit> AmbientTemperature
        {
            get { return this.ambientTemperature; }
        }

        /// <summary>
        /// Mechanical efficiency percentage
        /// </summary>
        public UnitableEmptiableWithEvents<PercentUnit> MechanicalEfficiency
        {
            get { return this.mechanicalEfficiency; }
        }

        /// <summary>
        /// Fired when the cooling variable changes
        /// </summary>
        public event MethodInvoker CoolingChanged;

        /// <summary>
        /// Cooling method
        /// </summary>
        public Cooling Cooling
        {
            get { return this.cooling; }
            set
            {
                // The equality guard stops a repeated assignment from raising CoolingChanged and
                // PropertyChanged again.
                if (cooling != value)
                {
                    cooling = value;
                    // Subscribers are notified first, then property listeners, and only then is
                    // the new cooling pushed to the motor, so motor-side handlers run last.
                    if( CoolingChanged != null )
                    {
                        CoolingChanged();
                    }
                    this.OnPropertyChanged( new PropertyChangedEventArgs( "Cooling" ) );
                    if (currentMotor != null)
                    {
                        currentMotor.Cooling = cooling;
                    }
                }
            }
        }
        
        /// <summary>
        /// Motor chosen for the axis
        /// </summary>
        public BallScrewMotorData Motor
        {
            get { return this.currentMotor; }
        }
        
        /// <summary>
        /// Overrides MotorData property for sequences
        /// </summary>
        public override MotorData MotorData
        {
            get
            {
                return currentMotor;
            }
        }

        /// <summary>
        /// Fired when the stacked axis changes
        /// </summary>
        public event MethodInvoker StackedAxisChanged;

        /// <summary>
        /// Stacked axis on this axis
        /// </summary>
        public override SequenceData StackedAxis
        {
            get
            {
                return stackedAxis;
            }
            set
            {
                // Reassigning the same axis does nothing, so no handler is attached twice and no
                // change event is raised.
                if (stackedAxis != value)
                {
                    // The handler comes off the old axis before it is replaced, so edits to a
                    // detached axis no longer notify this one.
                    if (stackedAxis != null && stackedAxis != None)
                    {
                        stackedAxis.PropertyChanged -= stackedAxis_PropertyChanged;
                    }
                    stackedAxis = value;
                    // Null is normalised to None, which is never subscribed to.
                    if (stackedAxis == null)
                    {
                        stackedAxis = None;
                    }
                    if (stackedAxis != None)
                    {
                        stackedAxis.PropertyChanged += stackedAxis_PropertyChanged;
                    }
                    if (StackedAxisChanged != null)
                    {
                        StackedAxisChanged();
                    }
                    OnPropertyChanged(new PropertyChangedEventArgs("StackedAxis"));
                }
            }
        }

        /// <summary>
        /// Max static friction force
        /// </summary>
        public UnitableEmptiableWithEvents<ForceUnit> MaximumStaticFrictionForce
        {
            get { return this.maximumStaticFrictionForce; }
        }

        /// <summary>
        /// Dynamic friction coefficient (common for the entire stage)
        /// </summary>
        public UnitableEmptiableWithEvents<DynamicFrictionUnit> DynamicFrictionCoefficient
        {
            get { return this.dynamicFrictionCoefficient; }
        }

        /// <summary>
        /// Total RMS torque across the move sequence that defines this axis
        /// </summary>
        public UnitableEmptiableWithEvents<TorqueUnit> TotalRmsTorque
        {
            get { return this.totalRmsTorque; }
        }

        /// <summary>
        /// Total time of the move sequence that defines this axis
        /// </summary>
        public UnitableEmptiableWithEvents<TimeUnit> TotalSequenceTime
        {
            get { return this.totalSequenceTime; }
        }

        /// <summary>
        /// Maximum rotary speed
        /// </summary>
        public UnitableEmptiableWithEvents<AngularSpeedUnit> MaximumRotarySpeed
        {
            get { return this.maximumRotarySpeed; }
        }

        /// <summary>
        /// Peak acceleration over the move sequence
        /// </summary>
        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakAcceleration
        {
            get { return this.peakAcceleration; }
        }
        
        /// <summary>
        /// Peak current over move sequence
        /// </summary>
        public UnitableEmptiableWithEvents<CurrentUnit> PeakCurrent
        {
            get { return this.peakCurrent; }
        }

        /// <summary>
        /// RMS current over move sequence
        /// </summary>
        public UnitableEmptiableWithEvents<CurrentUnit> RmsCurrent
        {
            get { return this.rmsCurrent; }
        }

        /// <summary>
        /// Minimum amplifier bus voltage required to supply the required torque at the required rotary speed
        /// </summary>
        public UnitableEmptiableWithEvents<VoltageUnit> MinimumBusVoltage
        {
            get { return this.minimumBusVoltage; }
        }

        /// <summary>
        /// Final coil temperature over the move sequence
        /// </summary>
        public UnitableEmptiableWithEvents<TemperatureUnit> FinalCoilTemperature
        {
            get { return this.finalCoilTemperature; }
        }

        /// <summary>
        /// Re-validates the motor when its stage changes and clears a replacement flag once the
        /// chosen motor or stage name no longer matches the recorded replacement item name.
        /// </summary>
        private void Motor_PropertyChanged( object sender, PropertyChangedEventArgs e )
        {
            if( e.PropertyName == "Stage" )
            {
                this.checkMotorValid();
            }
            // Example: if MotorReplaced is set for a replacement named X and the user then picks
            // motor Y, the names differ and the flag drops to false.
            if( MotorReplaced && ReplacedMotorInformation.ReplacementItemName != this.currentMotor.MotorName )
            {
                MotorReplaced = false;
            }
            if( StageReplaced && ReplacedStageInformation.ReplacementItemName != this.currentMotor.StageName )
            {
                StageReplaced = false;
            }
        }

        /// <summary>
        /// Re-raises any property change on the stacked axis as a StackedAxis change on this
        /// sequence, so listeners need to watch only this object.
        /// </summary>
        private void stackedAxis_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (StackedAxisChanged != null)
            {
                StackedAxisChanged();
            }
            OnPropertyChanged(new PropertyChangedEventArgs("StackedAxis"));
        }


        #region Methods
        
        /// <summary>
        /// Public and not guarded against repeated calls; both constructors call it once, right
        /// after the base constructor.
        /// </summary>
        public void Initialize()
        {
            // Replaces every derived value with a fresh empty instance. Handlers are then attached
            // to these new instances, so a value created elsewhere afterwards would not be wired.
            this.movementType = MovementType.BallScrew;
            ambientTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
            mechanicalEfficiency = new UnitableEmptiableWithEvents<PercentUnit>();
            maximumStaticFrictionForce = new UnitableEmptiableWithEvents<ForceUnit>();
            dynamicFrictionCoefficient = new UnitableEmptiableWithEvents<DynamicFrictionUnit>();
            totalSequenceTime = new UnitableEmptiableWithEvents<TimeUnit>();
            maximumRotarySpeed = new UnitableEmptiableWithEvents<AngularSpeedUnit>();
            peakAcceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();
            totalRmsTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
            peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
            rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
            minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();
            finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
            stackedAxisMass = new UnitableEmptiableWithEvents<MassUnit>();

            // Only these four inputs get defaults and become user-enterable; the derived values
            // stay empty until the calculations fill them.
            ambientTemperature.UserValue = 20.0;
            mechanicalEfficiency.UserValue = 95.0;
            maximumStaticFrictionForce.UserBaseValue = 0;
            dynamicFrictionCoefficient.UserValue = 0;

            ambientTemperature.UserEnterable = true;
            mechanicalEfficiency.UserEnterable = true;
            maximumStaticFrictionForce.UserEnterable = true;
            dynamicFrictionCoefficient.UserEnterable = true;

            // As in RotarySequenceData, the totals and peaks are refreshed first and
            // checkMotorValid runs last.
            this.sequencesChanged += new MethodInvoker(calculateTotalSequenceTime);
            this.sequencesChanged += new MethodInvoker(calculateMaximumRotarySpeed);
            this.sequencesChanged += new MethodInvoker(calculatePeakAcceleration);
            this.sequencesChanged += new MethodInvoker(calculateTotalRmsTorque);
            this.sequencesChanged += new MethodInvoker(calculatePeakCurrent);
            this.sequencesChanged += new MethodInvoker(calculateMinimumBusVoltage);

            // calculateFinalCoilTemperature needs motor constant, thermal resistance, RMS torque
            // and ambient temperature, so a change to any of the four recomputes it.
            this.Motor.MotorConstant.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
            this.totalRmsTorque.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
            this.Motor.ThermalResistance.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
            this.ambientTemperature.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);

            // RMS current depends on torque constant and RMS torque only.
            this.Motor.TorqueConstant.ValueChanged += new MethodInvoker(calculateRmsCurrent);
            this.totalRmsTorque.ValueChanged += new MethodInvoker(calculateRmsCurrent);

            // Validation reads coil temperature, bus voltage, continuous torque and RMS torque. On
            // totalRmsTorque this handler is added after the RMS current and coil temperature
            // handlers, so those recompute first.
            this.finalCoilTemperature.ValueChanged += new MethodInvoker(checkMotorValid);
            this.minimumBusVoltage.ValueChanged += new MethodInvoker(checkMotorValid);
            this.Motor.ContinuousTorque.ValueChanged += new MethodInvoker(checkMotorValid);
            this.totalRmsTorque.ValueChanged += new MethodInvoker(checkMotorValid);

            // Added last to the chain, so validation in AddMove and RemoveMove sees the freshly
            // recomputed totals and peaks.
            this.sequencesChanged += new MethodInvoker(checkMotorValid);
            // Lets a stage swap re-validate and lets motor or stage changes clear the replacement
            // flags.
            this.Motor.PropertyChanged += new PropertyChangedEventHandler(Motor_PropertyChanged);
            // Keeps the total mass equal to the stage mass whenever the stage mass changes.
            this.Motor.StageMass.ValueChanged += new MethodInvoker(calculateTotalMass);
        }

        /// <summary>
        /// Sums each move's total time in base units, for example 0.5 and 1.2 giving 1.7, unless
        /// the user entered the total.
        /// </summary>
        private void calculateTotalSequenceTime()
        {
            if (!totalSequenceTime.UserEntered)
            {
                double totalTime = 0.0;
                // The foreach casts every node to BallScrewMoveData; AddMove admits only that
                // type.
                foreach (BallScrewMoveData moveData in this.Nodes)
                {
                    if (!moveData.TotalMoveTime.HasValue)
                    {
                        // If a move has an empty total time, then we do not
                        // have a defined sequence time.
                        return;
                    }
                    totalTime += moveData.TotalMoveTime.BaseValue;
                }
                // With no moves the loop adds nothing and the total becomes 0.
                totalSequenceTime.BaseValue = totalTime;

                OnPropertyChanged(new PropertyChangedEventArgs("TotalSequenceTime"));
            }
        }

        /// <summary>
        /// Sets the target to the largest magnitude of a move value, as RotarySequenceData does for
        /// its peaks. A move without that value leaves the target unchanged; no moves give 0.
        /// </summary>
        private void calculateMaximum<TUnit>(UnitableEmptiableWithEvents<TUnit> target, Func<BallScrewMoveData, UnitableEmptiableWithEvents<TUnit>> moveValue, string propertyName)
        {
            // A user-entered target is never overwritten.
            if (!target.UserEntered)
            {
                double max = 0;
                foreach (BallScrewMoveData moveData in this.Nodes)
                {
                    // One move without a value aborts the update, so the previous target value
                    // stays, and so does the empty state if the target was never filled.
                    if (!moveValue(moveData).HasValue)
                    {
                        return;
                    }
                    // Magnitudes are compared, so move values of -30 and 20 give a maximum of 30.
                    max = Math.Max(Math.Abs(moveValue(moveData).BaseValue), max);
                }
                target.BaseValue = max;
                OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
            }
        }

        private void calculateMaximumRotarySpeed()
        {
            // Also refreshed directly by each move's MaximumRotarySpeed event hooked in AddMove.
            calculateMaximum(maximumRotarySpeed, moveData => moveData.MaximumRotarySpeed, "MaximumRotarySpeed");
        }

        private void calculatePeakAcceleration()
        {
            calculateMaximum(peakAcceleration, moveData => moveData.PeakAcceleration, "PeakAcceleration");
        }

        private void calculatePeakCurrent()
        {
            calculateMaximum(peakCurrent, moveData => moveData.PeakCurrent, "PeakCurrent");
        }

        private void calculateMinimumBusVoltage()
        {
            // The largest move requirement becomes the sequence minimum, because the bus must
            // satisfy every move.
            calculateMaximum(minimumBusVoltage, moveData => moveData.MinimumBusVoltage, "MinimumBusVoltage");
        }

        private void calculateTotalRmsTorque()
        {
            if (!totalRmsTorque.UserEntered)
            {
                // Unlike RotarySequenceData, a NaN (no move has torques yet, for example on a
                // stage without pitch) leaves the value unchanged instead of making it infinite.
                double rms = BallScrewMoveData.RmsCalculator(new System.Collections.ArrayList(this.Moves).ToArray(typeof(BallScrewMoveData)) as BallScrewMoveData[]);
                if (!double.IsNaN(rms))
                {
                    // Setting the value raises totalRmsTorque.ValueChanged, which in turn
                    // recomputes RMS current and coil temperature and then re-validates.
                    totalRmsTorque.BaseValue = rms;
                    OnPropertyChanged(new PropertyChangedEventArgs("TotalRmsTorque"));
                }
            }
        }

        private void calculateRmsCurrent()
        {
            // Runs only when both inputs have values. Example: 1.5 RMS torque over a 0.5 torque
            // constant gives 3.0 in base units.
            if (!rmsCurrent.UserEntered && totalRmsTorque.HasValue && currentMotor.TorqueConstant.HasValue)
            {
                rmsCurrent.BaseValue = totalRmsTorque.BaseValue / currentMotor.TorqueConstant.BaseValue;
                OnPropertyChanged(new PropertyChangedEventArgs("RmsCurrent"));
            }
        }

        private void calculateFinalCoilTemperature()
        {
            // Ambient temperature is not checked for a value, unlike the three other inputs.
            if (!finalCoilTemperature.UserEntered && currentMotor.ThermalResistance.HasValue && totalRmsTorque.HasValue && currentMotor.MotorConstant.HasValue)
            {
                // Ambient plus thermal resistance times (RMS torque / motor constant) squared.
                finalCoilTemperature.BaseValue = ambientTemperature.BaseValue + currentMotor.ThermalResistance.BaseValue * Math.Pow(totalRmsTorque.BaseValue / currentMotor.MotorConstant.BaseValue, 2);
                OnPropertyChanged(new PropertyChangedEventArgs("FinalCoilTemperature"));
            }
        }

        /// <summary>
        /// Total mass follows the stage mass alone and has no user-entered check, so any stage mass
        /// change overwrites it.
        /// </summary>
        private void calculateTotalMass()
        {
            totalMass.BaseValue = currentMotor.StageMass.BaseValue;
            OnPropertyChanged(new PropertyChangedEventArgs("TotalMass"));
        }

        #region Members added for xml file format

        public override void AddMove(MoveData moveData)
        {
            if (moveData is BallScrewMoveData)
            {
                // The node is added before the recalculations run, so the new move is included in
                // the totals.
                this.Nodes.Add(moveData);
                BallScrewMoveData moveDatum = moveData as BallScrewMoveData;
                // Each move value that feeds a sequence total or peak triggers its own
                // recalculation, and the move's validity change re-runs checkMotorValid.
                moveDatum.TotalMoveTime.ValueChanged += new MethodInvoker(calculateTotalSequenceTime);
                // Sets the move's parent to this sequence; RemoveMove clears it to null.
                moveDatum.SetParent(this);
                moveDatum.TotalRmsTorque.ValueChanged += new MethodInvoker(calculateTotalRmsTorque);
                moveDatum.MaximumRotarySpeed.ValueChanged += new MethodInvoker(calculateMaximumRotarySpeed);
                moveDatum.MinimumBusVoltage.ValueChanged += new MethodInvoker(calculateMinimumBusVoltage);
                moveDatum.PeakAcceleration.ValueChanged += new MethodInvoker(calculatePeakAcceleration);
                moveDatum.PeakCurrent.ValueChanged += new MethodInvoker(calculatePeakCurrent);
                moveDatum.MotorValidChanged += new MethodInvoker(checkMotorValid);
                if (this.sequencesChanged != null)
                {
                    // Runs every total, peak and validation once, because subscribing alone does
                    // not fire the handlers.
                    sequencesChanged();
                }
            }
            else
            {
                // Any other move type is rejected before it reaches Nodes, which keeps the casts
                // in the foreach loops valid.
                throw new ArgumentException("BallScrew Sequences can only accept ballScrew moves.");
            }

        }
        
        public override void RemoveMove(MoveData moveData)
        {
            if (moveData is BallScrewMoveData)
            {
                BallScrewMoveData moveDatum = moveData as BallScrewMoveData;
                moveDatum.SetParent(null);
                // A new delegate still unsubscribes, because delegate equality compares target and
                // method, so exactly the handlers AddMove attached come off.
                moveDatum.TotalMoveTime.ValueChanged -= new MethodInvoker(calculateTotalSequenceTime);
                moveDatum.TotalRmsTorque.ValueChanged -= new MethodInvoker(calculateTotalRmsTorque);
                moveDatum.MaximumRotarySpeed.ValueChanged -= new MethodInvoker(calculateMaximumRotarySpeed);
                moveDatum.MinimumBusVoltage.ValueChanged -= new MethodInvoker(calculateMinimumBusVoltage);
                moveDatum.PeakAcceleration.ValueChanged -= new MethodInvoker(calculatePeakAcceleration);
                moveDatum.PeakCurrent.ValueChanged -= new MethodInvoker(calculatePeakCurrent);
                moveDatum.MotorValidChanged -= new MethodInvoker(checkMotorValid);
                // The node is removed before sequencesChanged runs, so the totals exclude it. If
                // every move is removed, the time and peak values recompute to 0.
                this.Nodes.Remove(moveData);
                if (this.sequencesChanged != null)
                {
                    sequencesChanged();
                }
            }
            else
            {
                throw new ArgumentException("BallScrew Sequences can only accept ballScrew moves.");
            }

        }

        public override MotorSizerPlotData GeneratePlot(int pointsPerMove, TimeUnit timeUnit)
        {
            // Plotting is delegated to RotarySequenceData's static generator, fed with this
            // sequence's moves.
            return RotarySequenceData.GeneratePlot(this.Moves, pointsPerMove, timeUnit);
        }

        private void checkMotorValid()
        {
            // Validate the current motor.
            string errors;
            bool motorValid = this.ValidateMotor(this.currentMotor, out errors);
            // The header is added only when the sequence-level check produced text, so a valid
            // sequence with invalid moves begins directly with the move sections.
            if (errors != "")
            {
                errors = "ERRORS FOR SEQUENCE:" + Environment.NewLine + errors;
            }

            // Validate the move-specific motors.
            foreach (BallScrewMoveData moveData in this.Nodes)
            {
                // One invalid move makes the whole sequence invalid; each failing move appends its
                // name and its own error text.
                motorValid &= moveData.MotorValid;
                if (!moveData.MotorValid)
                {
                    errors += Environment.NewLine + "ERRORS IN " + moveData.Name + ":" +
                        Environment.NewLine + moveData.MotorErrors;
                }
            }
            this.motorValid = motorValid;
            this.motorErrors = errors;

            // Set the colors of this sequence and all moves based on the validity of the motor.
            this.Override.NodeAppearance.ForeColor = (motorValid) ? Color.Black : Color.Red;
            this.Override.SelectedNodeAppearance.BackColor = (motorValid) ? Color.FromKnownColor(KnownColor.Highlight) : Color.Maroon;

            // Fire the property changed event.
            base.OnPropertyChanged(new PropertyChangedEventArgs("MotorValid"));
        }

        /// <summary>
        /// The as-cast yields null for a non-ball-screw motor, which then fails with No Motor Set.
        /// </summary>
        public override bool ValidateMotor(MotorData motor)
        {
            return ValidateMotor(motor as BallScrewMotorData);
        }

        /// <summary>
        /// Answers whether a candidate motor fits: errors are discarded, and the move loop stops at
        /// the first failing move. Moves are checked only when the sequence-level check passes.
        /// </summary>
        public bool ValidateMotor(BallScrewMotorData motor)
        {
            string errors;
            bool motorValid = this.ValidateMotor(motor, out errors);

            // Validate the move-specific motors.
            if (motorValid)
            {
                foreach (BallScrewMoveData moveData in this.Nodes)
                {
                    motorValid &= moveData.ValidateMotor(motor);
                    if (!motorValid)
                    {
                        break;
                    }
                }
            }

            return motorValid;
        }

        /// <summary>
        /// Coil temperature, bus voltage and RMS torque come from this sequence's computed values,
        /// so only the stage check and the continuous-torque comparison depend on the motor passed
        /// in.
        /// </summary>
        private bool ValidateMotor(BallScrewMotorData motor, out string errors)
        {
            // Check if the motor is null.
            bool motorValid = true;
            StringBuilder errorString = new StringBuilder();
            if (motor == null)
            {
                errorString.AppendLine("No Motor Set");
                motorValid = false;
            }
            // Check to make sure that the selected motor is the correct motor.
            else
            {
                // A stage equal to the first row of its table skips the default-motor check, as
                // does a null stage.
                if (motor.Stage != null && motor.Stage != motor.Stage.Table.Rows[0])
                {
                    if (motor.Motor == null || motor.Stage.Motor != motor.Motor.Name)
                    {
                        errorString.AppendLine("Selected motor is not the default motor for the stage");
                        motorValid = false;
                    }
                }
            
                // Check the final coil temperature.
                if( finalCoilTemperature.BaseValue >= 125 )
                {
                    errorString.AppendLine("Coil temperature exceeds maximum rated value");
                    motorValid = false;
                }
                else if( finalCoilTemperature.BaseValue >= 90 )
                {
                    errorString.AppendLine("Warning: Coil temperature is above 90°C");
                    motorValid = false;
                }
            
                // Check the minimum bus voltage.

                if( minimumBusVoltage.BaseValue >= 370 )
                {
                    errorString.AppendLine( "Minimum bus voltage exceeds motor rating" );
                    motorValid = false;
                }


                // Example: with a continuous torque of 1.0, an RMS torque of 0.96 falls in the 5%
                // warning band (≥ 0.95), and 1.0 or more is an error; both make the motor invalid.
                if (totalRmsTorque.BaseValue >= motor.ContinuousTorque.BaseValue)
                {
                    errorString.AppendLine("Continuous stall force exceeds motor rating");
                    motorValid = false;
                }
                else if (totalRmsTorque.BaseValue >= motor.ContinuousTorque.BaseValue * 0.95)
                {
                    errorString.AppendLine("Warning: continuous stall force is within 5% of rated value");
                    motorValid = false;
                }
            }
            
            errors = errorString.ToString();
            return motorValid;
        }

        #region Xml save/load

        /// <summary>
        /// Writes the base sequence data, then adds Cooling, Stage and Motor child elements, each
        /// holding a single attribute that FromXml reads back.
        /// </summary>
        public override XmlElement ToXml(XmlElement parent)
        {
            // save regular sequence values to the Xml document
            XmlElement element = base.ToXml(parent);

            // get the owner document
            XmlDocument xmlDoc = element.OwnerDocument;

            // create a new Xml element to get the base move info, appends itself to the element element
            XmlElement newElement = xmlDoc.CreateElement("Cooling");
            element.AppendChild(newElement);            
            XmlAttribute newAttr = xmlDoc.CreateAttribute("value");
            newElement.Attributes.Append(newAttr);            
            // The enum name is written so that Enum.Parse in FromXml can restore it.
            newAttr.InnerText = cooling.ToString();

            // create a new Xml element to get the base move info, appends itself to the element element
            newElement = xmlDoc.CreateElement("Stage");
            element.AppendChild(newElement);
            XmlAttribute nameAttr = xmlDoc.CreateAttribute("name");
            newElement.Attributes.Append(nameAttr);
            nameAttr.InnerText = currentMotor.StageName;

            // create a new Xml element to get the base move info, appends itself to the element element
            newElement = xmlDoc.CreateElement("Motor");
            element.AppendChild(newElement);
            nameAttr = xmlDoc.CreateAttribute("name");
            newElement.Attributes.Append(nameAttr);
            nameAttr.InnerText = currentMotor.MotorName;
            
            return element;
        }

        /// <summary>
        /// Expects the Stage, Motor and Cooling child elements that ToXml writes, because each
        /// lookup dereferences the element and attribute directly.
        /// </summary>
        public override void FromXml(XmlElement from, Motors motorDataSet)
        {
            // load the regular sequence data first (name, color, pointlabels)
            base.FromXml(from, motorDataSet);

            // get the selected stage
            currentMotor.Stage = FindBallScrewStage(motorDataSet, from["Stage"].Attributes["name"].Value);

            // get the selected motor
            currentMotor.Motor = FindRotaryMotor(motorDataSet, from["Motor"].Attributes["name"].Value);

            // load options
            this.Cooling = (Cooling)Enum.Parse(typeof(Cooling), from["Cooling"].Attributes["value"].Value);
        }

        #endregion
        #endregion

        /// <summary>
        /// The destination must be a BallScrewSequenceData, or the cast throws
        /// InvalidCastException. Stage and motor references are assigned to it, not cloned.
        /// </summary>
        public override void CopyTo(MotorSizerTreeNode destination)
        {
            base.CopyTo(destination);

            BallScrewSequenceData seq = (BallScrewSequenceData)destination;
            // Assigning through the property pushes the cooling to the destination's motor and
            // raises its change events.
            seq.Cooling = this.cooling;
            seq.Motor.Stage = this.currentMotor.Stage;
            seq.Motor.Motor = this.currentMotor.Motor;
        }

        #endregion Methods
    }
}
