/*
 * Models a sequence of rotary moves for sizing a motor. It holds user inputs (ambient temperature,
 * mechanical efficiency, rolling friction) and results worked out from its child moves and its
 * motor, and keeps them current through ValueChanged events. Initialize wires the handlers between
 * these quantities. AddMove and RemoveMove attach or detach handlers on each move's quantities and
 * then raise sequencesChanged, which recomputes the totals and peaks. The recomputed RMS torque
 * feeds coil temperature, RMS current and checkMotorValid, which merges the sequence's own checks
 * with each move's MotorValid and colours the tree node. The class also stitches move plots into
 * one sequence plot and handles XML and copying.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Garvaren.MotorSizer {
    /// <summary>
    /// Only RotaryMoveData children are accepted; AddMove and RemoveMove throw ArgumentException
    /// for any other MoveData.
    /// </summary>
    public class RotarySequenceData : SequenceData {
        #region Public Properties

        public UnitableEmptiableWithEvents<TemperatureUnit> AmbientTemperature {
            get {
                return ambientTemperature;
            }
        }

        public UnitableEmptiableWithEvents<PercentUnit> MechanicalEfficiency {
            get {
                return mechanicalEfficiency;
            }
        }

        /// <summary>
        /// The explicit accessors store handlers in the private coolingChanged delegate, so the
        /// Cooling setter can invoke it directly.
        /// </summary>
        public event MethodInvoker CoolingChanged {
            add {
                coolingChanged += value;
            }
            remove {
                coolingChanged -= value;
            }
        }

        public Cooling Cooling {
            get {
                return cooling;
            }

            // Acts only on a real change. It raises coolingChanged, then PropertyChanged, then
            // copies the value onto the current motor, so the motor's cooling setting always
            // follows the sequence's.
            set {
                if (cooling != value) {
                    cooling = value;
                    if (coolingChanged != null) {
                        coolingChanged();
                    }
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Cooling"));
                    if (currentMotor != null) {
                        currentMotor.Cooling = cooling;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the same object as the MotorData override below, typed as RotaryMotorData.
        /// </summary>
        public RotaryMotorData Motor {
            get {
                return currentMotor;
            }
        }

        public UnitableEmptiableWithEvents<RollingFrictionUnit> RollingFriction {
            get {
                return rollingFriction;
            }
        }

        public UnitableEmptiableWithEvents<TorqueUnit> TotalRmsTorque {
            get {
                return totalRmsTorque;
            }
        }

        public UnitableEmptiableWithEvents<TimeUnit> TotalSequenceTime {
            get {
                return totalSequenceTime;
            }
        }

        public UnitableEmptiableWithEvents<AngularSpeedUnit> MaximumRotarySpeed {
            get {
                return maximumRotarySpeed;
            }
        }

        public UnitableEmptiableWithEvents<AngularAccelerationUnit> PeakAcceleration {
            get {
                return peakAcceleration;
            }
        }

        public UnitableEmptiableWithEvents<CurrentUnit> PeakCurrent {
            get {
                return peakCurrent;
            }
        }

        public UnitableEmptiableWithEvents<CurrentUnit> RmsCurrent {
            get {
                return rmsCurrent;
            }
        }

        public UnitableEmptiableWithEvents<VoltageUnit> MinimumBusVoltage {
            get {
                return minimumBusVoltage;
            }
        }

        public UnitableEmptiableWithEvents<TemperatureUnit> FinalCoilTemperature {
            get {
                return finalCoilTemperature;
            }
        }
        #endregion

        #region Private Variables
        private UnitableEmptiableWithEvents<TemperatureUnit> ambientTemperature;
        private UnitableEmptiableWithEvents<PercentUnit> mechanicalEfficiency;

        /// <summary>
        /// Backing delegate for the CoolingChanged event; null while no handler is attached.
        /// </summary>
        private MethodInvoker coolingChanged;

        private Cooling cooling;

        /// <summary>
        /// The field initializer runs before the constructor body, so the motor already exists when
        /// Initialize subscribes to its MotorConstant, ThermalResistance, TorqueConstant,
        /// ContinuousTorque and StageMass.
        /// </summary>
        private RotaryMotorData currentMotor = new RotaryMotorData(MovementType.Rotary);
        private UnitableEmptiableWithEvents<RollingFrictionUnit> rollingFriction;

        /// <summary>
        /// Computed from the moves by calculateTotalRmsTorque. Its ValueChanged drives the final
        /// coil temperature, the RMS current and the validity check.
        /// </summary>
        private UnitableEmptiableWithEvents<TorqueUnit> totalRmsTorque;
        // Data from moves in the sequence
        private UnitableEmptiableWithEvents<TimeUnit> totalSequenceTime;
        private UnitableEmptiableWithEvents<AngularSpeedUnit> maximumRotarySpeed;
        private UnitableEmptiableWithEvents<AngularAccelerationUnit> peakAcceleration;
        private UnitableEmptiableWithEvents<CurrentUnit> peakCurrent;
        private UnitableEmptiableWithEvents<CurrentUnit> rmsCurrent;
        private UnitableEmptiableWithEvents<VoltageUnit> minimumBusVoltage;
        private UnitableEmptiableWithEvents<TemperatureUnit> finalCoilTemperature;

        /// <summary>
        /// Multicast chain of recalculations. It is raised after every AddMove and RemoveMove, and
        /// its handlers run in the order Initialize added them.
        /// </summary>
        private MethodInvoker sequencesChanged;
        #endregion

        /// <summary>
        /// Initialize runs after the base constructor, so every quantity and handler is in place
        /// before the object is used.
        /// </summary>
        public RotarySequenceData(string name)
            : base(name) {
            Initialize();
        }

        /// <summary>
        /// Creates a sequence with an empty name.
        /// </summary>
        public RotarySequenceData()
            : this("") {
        }

        #region Set from Motor Data

        public override MotorData MotorData {
            get {
                return currentMotor;
            }
        }

        /// <summary>
        /// A Stage change re-runs validation. On every motor property change, the replacement flags
        /// are cleared once the motor or stage name no longer matches the recorded replacement item
        /// name.
        /// </summary>
        private void Motor_PropertyChanged(object sender, PropertyChangedEventArgs e) {
            if (e.PropertyName == "Stage") {
                checkMotorValid();
            }
            if (this.MotorReplaced) {
                if (this.ReplacedMotorInformation.ReplacementItemName != currentMotor.MotorName) {
                    this.MotorReplaced = false;
                }
            }
            if (this.StageReplaced) {
                if (this.ReplacedStageInformation.ReplacementItemName != currentMotor.StageName) {
                    this.StageReplaced = false;
                }
            }
        }

        #endregion

        /// <summary>
        /// Builds the quantity objects first, then wires the handlers, then sets the defaults.
        /// Because the handlers are already attached when UserValue is set, any ValueChanged raised
        /// by those assignments reaches them.
        /// </summary>
        public void Initialize() {
            movementType = MovementType.Rotary;
            #region Data

            // For eventing, make sure that "userEntered" is closely monitored at all times and that you do not accidentally set "baseValue" instead of "userValue"--they interact with eachother!
            ambientTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
            mechanicalEfficiency = new UnitableEmptiableWithEvents<PercentUnit>();
            rollingFriction = new UnitableEmptiableWithEvents<RollingFrictionUnit>();

            totalSequenceTime = new UnitableEmptiableWithEvents<TimeUnit>();
            maximumRotarySpeed = new UnitableEmptiableWithEvents<AngularSpeedUnit>();
            peakAcceleration = new UnitableEmptiableWithEvents<AngularAccelerationUnit>();
            totalRmsTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
            peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
            rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
            minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();
            finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();

            #endregion

            #region Event Handlers

            #region Eventing between containers

            // Aggregates are recomputed first and checkMotorValid is added last, so validation
            // after a move is added or removed sees the fresh totals.
            this.sequencesChanged += new MethodInvoker(calculateTotalSequenceTime);
            this.sequencesChanged += new MethodInvoker(calculateMaximumRotarySpeed);
            this.sequencesChanged += new MethodInvoker(calculatePeakAcceleration);
            this.sequencesChanged += new MethodInvoker(calculateTotalRmsTorque);
            this.sequencesChanged += new MethodInvoker(calculatePeakCurrent);
            this.sequencesChanged += new MethodInvoker(calculateMinimumBusVoltage);

            // Final coil temperature depends on four inputs (motor constant, RMS torque, thermal
            // resistance and ambient temperature), so a change to any of them recomputes it.
            this.Motor.MotorConstant.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
            this.totalRmsTorque.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
            this.Motor.ThermalResistance.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
            ambientTemperature.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);

            // RMS current is RMS torque divided by torque constant, so it tracks both.
            this.Motor.TorqueConstant.ValueChanged += new MethodInvoker(calculateRmsCurrent);
            this.totalRmsTorque.ValueChanged += new MethodInvoker(calculateRmsCurrent);

            // Every quantity that ValidateMotor compares against a limit re-runs the check when it
            // changes.
            this.finalCoilTemperature.ValueChanged += new MethodInvoker(checkMotorValid);
            this.minimumBusVoltage.ValueChanged += new MethodInvoker(checkMotorValid);
            this.Motor.ContinuousTorque.ValueChanged += new MethodInvoker(checkMotorValid);
            this.totalRmsTorque.ValueChanged += new MethodInvoker(checkMotorValid);

            this.sequencesChanged += new MethodInvoker(checkMotorValid);
            this.Motor.PropertyChanged += new PropertyChangedEventHandler(Motor_PropertyChanged);
            // Total mass mirrors the stage mass of the current motor.
            this.Motor.StageMass.ValueChanged += new MethodInvoker(calculateTotalMass);


            #endregion
            #endregion

            #region Initialize children
            // Defaults: ambient 20, efficiency 95, rolling friction 0. They are set as UserValue
            // and made user enterable, unlike the computed results.
            ambientTemperature.UserValue = 20;
            mechanicalEfficiency.UserValue = 95;
            rollingFriction.UserValue = 0;

            // Set sequence as user enterable
            ambientTemperature.UserEnterable = true;
            mechanicalEfficiency.UserEnterable = true;
            rollingFriction.UserEnterable = true;
            #endregion
        }

        #region Calculate Methods

        /// <summary>
        /// Sums each move's TotalMoveTime (for example 0.5 and 1.2 give 1.7). If any move has no
        /// value, it returns early and the previous total stays. With no moves, the total is 0. A
        /// user-entered value is never overwritten.
        /// </summary>
        private void calculateTotalSequenceTime() {
            if (!totalSequenceTime.UserEntered) {
                double total = 0;
                foreach (RotaryMoveData move in Nodes) {
                    if (!move.TotalMoveTime.HasValue) {
                        return;
                    }
                    total += move.TotalMoveTime.BaseValue;
                }
                totalSequenceTime.BaseValue = total;
                this.OnPropertyChanged(new PropertyChangedEventArgs("TotalSequenceTime"));
            }
        }
        /// <summary>
        /// Takes the largest absolute speed over all moves, so moves of -300 and 200 give 300. A
        /// move without a value aborts the update, and no moves gives 0.
        /// </summary>
        private void calculateMaximumRotarySpeed() {
            if (!maximumRotarySpeed.UserEntered) {
                double max = 0;
                foreach (RotaryMoveData move in Nodes) {
                    if (!move.MaximumRotarySpeed.HasValue) {
                        return;
                    }
                    max = Math.Max(Math.Abs(move.MaximumRotarySpeed.BaseValue), max);
                }
                maximumRotarySpeed.BaseValue = max;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MaximumRotarySpeed"));
            }
        }
        /// <summary>
        /// Same pattern as the speed: the largest absolute peak acceleration, with no update if any
        /// move lacks a value.
        /// </summary>
        private void calculatePeakAcceleration() {
            if (!peakAcceleration.UserEntered) {
                double max = 0;
                foreach (RotaryMoveData move in Nodes) {
                    if (!move.PeakAcceleration.HasValue) {
                        return;
                    }
                    max = Math.Max(Math.Abs(move.PeakAcceleration.BaseValue), max);
                }
                peakAcceleration.BaseValue = max;
                this.OnPropertyChanged(new PropertyChangedEventArgs("PeakAcceleration"));
            }
        }
        /// <summary>
        /// The moves are copied into a RotaryMoveData array for RmsCalculator. A NaN result is
        /// stored as positive infinity, so the torque check against a finite continuous rating
        /// fails and the coil temperature becomes infinite rather than NaN.
        /// </summary>
        private void calculateTotalRmsTorque() {
            if (!totalRmsTorque.UserEntered) {
                double rms = RotaryMoveData.RmsCalculator(new System.Collections.ArrayList(this.Moves).ToArray(typeof(RotaryMoveData)) as RotaryMoveData[]);

                if (double.IsNaN(rms)) {
                    totalRmsTorque.BaseValue = double.PositiveInfinity;
                }
                else {
                    totalRmsTorque.BaseValue = rms;
                }
                this.OnPropertyChanged(new PropertyChangedEventArgs("TotalRmsTorque"));
            }
        }
        /// <summary>
        /// The largest absolute peak current over the moves, with the same early return when a move
        /// has no value.
        /// </summary>
        private void calculatePeakCurrent() {
            if (!peakCurrent.UserEntered) {
                double current = 0;
                foreach (RotaryMoveData move in Nodes) {
                    if (!move.PeakCurrent.HasValue) {
                        return;
                    }
                    current = Math.Max(Math.Abs(move.PeakCurrent.BaseValue), current);
                }
                peakCurrent.BaseValue = current;
                this.OnPropertyChanged(new PropertyChangedEventArgs("PeakCurrent"));
            }
        }
        /// <summary>
        /// Updates only when both torque values exist, otherwise the old value stays. For example,
        /// torque 2 with constant 0.5 gives 4.
        /// </summary>
        private void calculateRmsCurrent() {
            if (!rmsCurrent.UserEntered) {
                if(this.TotalRmsTorque.HasValue && this.Motor.TorqueConstant.HasValue){
                    rmsCurrent.BaseValue = totalRmsTorque.BaseValue / this.Motor.TorqueConstant.BaseValue;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("RmsCurrent"));
                }
            }
        }
        /// <summary>
        /// Takes the largest per-move minimum bus voltage, since the sequence needs the highest of
        /// those minimums (120 and 300 give 300). A move without a value leaves the result
        /// unchanged.
        /// </summary>
        private void calculateMinimumBusVoltage() {
            if (!minimumBusVoltage.UserEntered) {
                double voltage = 0;
                foreach (RotaryMoveData move in Nodes) {
                    if (!move.MinimumBusVoltage.HasValue) {
                        return;
                    }
                    voltage = Math.Max(Math.Abs(move.MinimumBusVoltage.BaseValue), voltage);
                }
                minimumBusVoltage.BaseValue = voltage;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MinimumBusVoltage"));
            }
        }
        /// <summary>
        /// Ambient plus thermal resistance times the square of RMS torque over motor constant. For
        /// example, 20 + 2 × (3 / 1.5)² = 28. The ambient temperature is used without a HasValue
        /// check.
        /// </summary>
        private void calculateFinalCoilTemperature() {
            if (!finalCoilTemperature.UserEntered && Motor != null && this.Motor.ThermalResistance.HasValue && this.totalRmsTorque.HasValue && Motor.MotorConstant.HasValue) {
                finalCoilTemperature.BaseValue = ambientTemperature.BaseValue + Motor.ThermalResistance.BaseValue * Math.Pow(totalRmsTorque.BaseValue / Motor.MotorConstant.BaseValue, 2);
                this.OnPropertyChanged(new PropertyChangedEventArgs("FinalCoilTemperature"));
            }
        }
        /// <summary>
        /// Unlike the other calculations, this runs without a UserEntered or HasValue check and
        /// copies the stage mass into the inherited totalMass.
        /// </summary>
        private void calculateTotalMass() {
            totalMass.BaseValue = currentMotor.StageMass.BaseValue;
            this.OnPropertyChanged(new PropertyChangedEventArgs("TotalMass"));
        }
        #endregion

        // Adds a move
        public override void AddMove(MoveData moveData) {
            // The move is added to Nodes before its handlers are attached and before
            // sequencesChanged runs, so the recalculations already include it. A change to any
            // listed move quantity later recomputes only the matching sequence value.
            if (moveData is RotaryMoveData) {
                Nodes.Add(moveData);
                RotaryMoveData rotaryMoveData = moveData as RotaryMoveData;
                rotaryMoveData.SetParent(this);
                rotaryMoveData.TotalRmsTorque.ValueChanged += new MethodInvoker(calculateTotalRmsTorque);
                rotaryMoveData.MaximumRotarySpeed.ValueChanged += new MethodInvoker(calculateMaximumRotarySpeed);
                rotaryMoveData.MinimumBusVoltage.ValueChanged += new MethodInvoker(calculateMinimumBusVoltage);
                rotaryMoveData.PeakAcceleration.ValueChanged += new MethodInvoker(calculatePeakAcceleration);
                rotaryMoveData.PeakCurrent.ValueChanged += new MethodInvoker(calculatePeakCurrent);
                rotaryMoveData.TotalMoveTime.ValueChanged += new MethodInvoker(calculateTotalSequenceTime);
                rotaryMoveData.FinalCoilTemperature.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
                rotaryMoveData.MotorValidChanged += new MethodInvoker(checkMotorValid);
                
                if (sequencesChanged != null) { sequencesChanged(); }
            }
            else {
                throw new ArgumentException("Rotary Sequences can only accept rotary moves.");
            }
        }

        // Removes a move
        public override void RemoveMove(MoveData moveData) {
            // Removal works with fresh delegate instances because delegates compare equal by
            // target and method. sequencesChanged runs after the move leaves Nodes, so the totals
            // exclude it.
            if (moveData is RotaryMoveData) {
                RotaryMoveData rotaryMoveData = moveData as RotaryMoveData;
                rotaryMoveData.SetParent(null);
                rotaryMoveData.TotalRmsTorque.ValueChanged -= new MethodInvoker(calculateTotalRmsTorque);
                rotaryMoveData.MaximumRotarySpeed.ValueChanged -= new MethodInvoker(calculateMaximumRotarySpeed);
                rotaryMoveData.MinimumBusVoltage.ValueChanged -= new MethodInvoker(calculateMinimumBusVoltage);
                rotaryMoveData.PeakAcceleration.ValueChanged -= new MethodInvoker(calculatePeakAcceleration);
                rotaryMoveData.PeakCurrent.ValueChanged -= new MethodInvoker(calculatePeakCurrent);
                rotaryMoveData.TotalMoveTime.ValueChanged -= new MethodInvoker(calculateTotalSequenceTime);
                rotaryMoveData.FinalCoilTemperature.ValueChanged -= new MethodInvoker(calculateFinalCoilTemperature);
                rotaryMoveData.MotorValidChanged -= new MethodInvoker(checkMotorValid);
                
                Nodes.Remove(moveData); //has to be last line to prevent backwards eventing
                if (sequencesChanged != null) { sequencesChanged(); }
            }
            else {
                throw new ArgumentException("Rotary Sequences can only accept rotary moves.");
            }
        }

        /// <summary>
        /// Plots this sequence's Moves through the shared static stitcher.
        /// </summary>
        public override MotorSizerPlotData GeneratePlot(int pointsPerMove, TimeUnit timeUnit) {
            return GeneratePlot(Moves, pointsPerMove, timeUnit);
        }

        /// <summary>
        /// Joins the plots of rotary or ball-screw moves one after the other, in units chosen from
        /// the moves' own.
        /// </summary>
        internal static MotorSizerPlotData GeneratePlot(System.Collections.Generic.List<MoveData> moves, int pointsPerMove, TimeUnit timeUnit) {
            // Each move must implement IRotaryPlotUnits. Its distance, speed and acceleration
            // units, and its time unit, are gathered so that one unit can be picked per quantity.
            AngleUnit[] distanceUnits = new AngleUnit[moves.Count];
            AngleUnit distanceUnit;
            AngularSpeedUnit[] speedUnits = new AngularSpeedUnit[moves.Count];
            AngularSpeedUnit speedUnit;
            AngularAccelerationUnit[] accelerationUnits = new AngularAccelerationUnit[moves.Count];
            AngularAccelerationUnit accelerationUnit;
            TimeUnit[] timeUnits = new TimeUnit[moves.Count];
            System.Collections.Generic.List<MotorSizerPlotData> plots = new System.Collections.Generic.List<MotorSizerPlotData>(moves.Count);

            // set up unit selection
            for (int i = 0; i < moves.Count; i++) {
                IRotaryPlotUnits move = moves[i] as IRotaryPlotUnits;
                distanceUnits[i] = move.DistanceUnit;
                speedUnits[i] = move.SpeedUnit;
                accelerationUnits[i] = move.AccelerationUnit;
                timeUnits[i] = moves[i].TimeUnit;
            }
            // GetExtremeUnit picks one unit from each list according to the UseWhichUnitForPlots
            // setting, and every move is then plotted in that unit.
            distanceUnit = UnitConverter.GetExtremeUnit<AngleUnit>(Garvaren.MotorSizer.Properties.Settings.Default.UseWhichUnitForPlots, distanceUnits);
            speedUnit = UnitConverter.GetExtremeUnit<AngularSpeedUnit>(Garvaren.MotorSizer.Properties.Settings.Default.UseWhichUnitForPlots, speedUnits);
            accelerationUnit = UnitConverter.GetExtremeUnit<AngularAccelerationUnit>(Garvaren.MotorSizer.Properties.Settings.Default.UseWhichUnitForPlots, accelerationUnits);
            // A negative time unit means the caller left the choice to the moves; any other value
            // is kept as given.
            if (timeUnit < 0) {
                timeUnit = UnitConverter.GetExtremeUnit<TimeUnit>(Garvaren.MotorSizer.Properties.Settings.Default.UseWhichUnitForPlots, timeUnits);
            }

            // Generate all moves
            foreach (MoveData move in moves) {
                plots.Add(move.GeneratePlot(pointsPerMove, distanceUnit, speedUnit, accelerationUnit, timeUnit));
            }

            // The output buffer holds pointsPerMove samples for each move.
            MotorSizerPlotData seqData = new MotorSizerPlotData(pointsPerMove * moves.Count, distanceUnit, speedUnit, accelerationUnit, timeUnit);

            // Stitch moves together
            int globalI = 0; // we are resetting unit values for each move so we need to rembember the last values
            // Each move's plot starts from its own zero. Distance and time are shifted by the last
            // stitched sample, while speed and acceleration are copied as they are. For example, a
            // first move ending at distance 10 and time 0.5 makes the next move's 0 become 10 and
            // 0.5.
            double previousDistance = 0; // ... same as above
            double previousTime = 0; // ... same as above
            foreach (MotorSizerPlotData plot in plots) {
                for (int i = 0; i < plot.TimeData.Length; i++) {
                    seqData.DistanceData[globalI] = plot.DistanceData[i] + previousDistance;
                    seqData.SpeedData[globalI] = plot.SpeedData[i];
                    seqData.AccelerationData[globalI] = plot.AccelerationData[i];
                    seqData.TimeData[globalI] = plot.TimeData[i] + previousTime;
                    globalI++;
                }
                // The offsets are taken only while more samples remain. After the final plot,
                // globalI equals the buffer length and nothing is read past the last written
                // sample.
                if (0 < globalI && globalI < seqData.TimeData.Length) {
                    previousDistance = seqData.DistanceData[globalI - 1];
                    previousTime = seqData.TimeData[globalI - 1];
                }
            }

            return seqData;
        }

        #region Validate Methods

        // Checks if motorData is valid via calls to the moves
        private void checkMotorValid() {
            // The sequence's own errors get a header only when there are any. Each invalid move
            // then appends its name and errors, and the overall result is the AND of all of them.
            string myErrors;
            bool myIsValid = ValidateMotor(currentMotor, out myErrors);
            if (myErrors != "") {
                myErrors = "ERRORS FOR SEQUENCE:" + Environment.NewLine + myErrors;
            }
            foreach (RotaryMoveData move in Nodes) {
                myIsValid &= move.MotorValid;
                if (!move.MotorValid) {
                    myErrors += Environment.NewLine + "ERRORS IN " + move.Name + ":" + Environment.NewLine
                                + move.MotorErrors;
                }
            }
            motorValid = myIsValid;
            motorErrors = myErrors;

            // Invalid sequences show red text and a maroon selection background in the tree; valid
            // ones use black text and the system highlight.
            this.Override.NodeAppearance.ForeColor = motorValid ? Color.Black : Color.Red;
            this.Override.SelectedNodeAppearance.BackColor = motorValid ? 
                Color.FromKnownColor(KnownColor.Highlight) : 
                Color.Maroon;

            // Validity and error text are stored before PropertyChanged, so listeners read the new
            // state.
            this.OnPropertyChanged(new PropertyChangedEventArgs("MotorValid"));
        }

        // Checks for stage motor validity
        public override bool ValidateMotor(MotorData motor) {
            // A motor that is not RotaryMotorData becomes null through the cast and fails as "No
            // Motor Set".
            return ValidateMotor(motor as RotaryMotorData);
        }

        /// <summary>
        /// Tests a candidate motor without storing the result or error text. It stops at the first
        /// move that rejects the motor.
        /// </summary>
        public bool ValidateMotor(RotaryMotorData motor) {
            string myErrors;
            bool myIsValid = ValidateMotor(motor, out myErrors);
            if (myIsValid) {
                foreach (RotaryMoveData move in Nodes) {
                    myIsValid &= move.ValidateMotor(motor);
                    if (!myIsValid) {
                        break;
                    }
                }
            }
            return myIsValid;
        }

        /// <summary>
        /// Collects one line per failed rule. Warnings also make the result false, so any message
        /// means invalid. The limits compare this sequence's own computed coil temperature, bus
        /// voltage and RMS torque, not values worked out for the motor argument.
        /// </summary>
        private bool ValidateMotor(RotaryMotorData motor, out string errors) {
            bool valid = true;
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            if (motor == null) {
                builder.AppendLine("No Motor Set");
                valid = false;
            }
            else {
                // Check Defaults
                if (motor.Stage != null && motor.Motor != null) {
                    // The motor must be the stage's default only when the stage is not the first
                    // row of its table.
                    if (motor.Stage != motor.Stage.Table.Rows[0]) {
                        if (motor.Motor == null || motor.Stage.Motor != motor.Motor.Name) {
                            builder.AppendLine("Selected motor is not the default motor for the stage");
                            valid = false;
                        }
                    }
                }

                // Check thermals
                if (finalCoilTemperature.BaseValue >= 125) {
                    builder.AppendLine("Coil temperature exceeds maximum rated value");
                    valid = false;
                }
                else if (finalCoilTemperature.BaseValue >= 90) {
                    builder.AppendLine("Warning: Coil temperature is above 90°C");
                    valid = false;
                }

                // Check minBusVoltage
                if (minimumBusVoltage.BaseValue >= 370) {
                    builder.AppendLine("Minimum bus voltage exceeds motor rating");
                    valid = false;
                }

                // Check torque
                if (totalRmsTorque.BaseValue >= motor.ContinuousTorque.BaseValue) {
                    builder.AppendLine("Continuous stall torque exceeds motor rating");
                    valid = false;
                }
                else if (totalRmsTorque.BaseValue >= motor.ContinuousTorque.BaseValue * 0.95) {
                    builder.AppendLine("Warning: continuous stall torque is within 5% of rated value");
                    valid = false;
                }
            }
            errors = builder.ToString();
            return valid;
        }
        #endregion

        #region XML Support
        /// <summary>
        /// Adds Cooling, Stage and Motor child elements to the base element, each storing a single
        /// attribute. FromXml reads these back.
        /// </summary>
        public override XmlElement ToXml(XmlElement parent) {
            XmlElement me = base.ToXml(parent);
            XmlDocument doc = me.OwnerDocument;

            XmlElement sub = doc.CreateElement("Cooling");
            me.AppendChild(sub);
            XmlAttribute attrib = doc.CreateAttribute("value");
            sub.Attributes.Append(attrib);
            attrib.InnerText = this.cooling.ToString();

            //Create a stage section
            sub = doc.CreateElement("Stage");
            me.AppendChild(sub);

            //the name of the stage node
            attrib = doc.CreateAttribute("name");
            sub.Attributes.Append(attrib);
            attrib.InnerText = currentMotor.StageName;

            //Create a rotary motor section
            sub = doc.CreateElement("Motor");
            me.AppendChild(sub);

            //the name of the motor node
            attrib = doc.CreateAttribute("name");
            sub.Attributes.Append(attrib);
            attrib.InnerText = currentMotor.MotorName;

            return me;
        }

        public override void FromXml(XmlElement from, Motors motorDataSet) {
            base.FromXml(from, motorDataSet);
            // The Stage, Motor and Cooling elements must exist, or the indexer returns null and
            // the attribute read throws. The stage is set before the motor, and Cooling goes
            // through its property, so its events fire and the motor receives the value.
            currentMotor.Stage = FindRotaryStage(motorDataSet, from["Stage"].Attributes["name"].Value);
            currentMotor.Motor = FindRotaryMotor(motorDataSet, from["Motor"].Attributes["name"].Value);
            this.Cooling = (Cooling) Enum.Parse(typeof(Cooling), from["Cooling"].Attributes["value"].Value);
        }

        public override void CopyTo(MotorSizerTreeNode destination) {
            base.CopyTo(destination);
            // The destination must be a RotarySequenceData or the cast throws. Cooling is copied
            // through the property, and the stage and motor rows are shared rather than looked up
            // again.
            RotarySequenceData sequence = (RotarySequenceData) destination;
            sequence.Cooling = this.cooling;
            sequence.Motor.Stage = this.currentMotor.Stage;
            sequence.Motor.Motor = this.currentMotor.Motor;
        }
        #endregion
    }
}
