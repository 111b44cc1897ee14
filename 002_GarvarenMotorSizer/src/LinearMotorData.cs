/*
 * Keeps the figures of a linear motor, each as a unit-aware value that can be empty and can be
 * marked as typed in by the user. Initialize attaches handlers to the base class's stage, motor
 * and cooling change events, and to the ValueChanged events of two of these values. Each handler
 * recomputes one figure from the current catalog motor or stage row and raises PropertyChanged
 * with the property's name. A handler leaves its figure alone once UserEntered is set.
 * setMotorForStage is the first handler attached to stage changes, so the motor it picks is in
 * place before later stage handlers read Motor.
 */
using System.ComponentModel;

namespace Garvaren.MotorSizer {
	public class LinearMotorData : MotorData {
		/// <summary>
		/// Each figure below is written only by its matching calculate method, and only while its
		/// UserEntered flag is false.
		/// </summary>
		private UnitableEmptiableWithEvents<ForceUnit> peakForce = new UnitableEmptiableWithEvents<ForceUnit>();
		private UnitableEmptiableWithEvents<ForceUnit> continuousForce = new UnitableEmptiableWithEvents<ForceUnit>();
		private UnitableEmptiableWithEvents<MotorForceConstantUnit> forceConstant = new UnitableEmptiableWithEvents<MotorForceConstantUnit>();
		private UnitableEmptiableWithEvents<MotorConstantUnit> motorConstant = new UnitableEmptiableWithEvents<MotorConstantUnit>();
		private UnitableEmptiableWithEvents<BackEmfUnit> backEmfConstant = new UnitableEmptiableWithEvents<BackEmfUnit>();
		private UnitableEmptiableWithEvents<ResistanceUnit> coilResistance = new UnitableEmptiableWithEvents<ResistanceUnit>();
		private UnitableEmptiableWithEvents<ThermalResistanceUnit> thermalResistance = new UnitableEmptiableWithEvents<ThermalResistanceUnit>();
		private UnitableEmptiableWithEvents<MassUnit> coilMass = new UnitableEmptiableWithEvents<MassUnit>();
		private UnitableEmptiableWithEvents<LengthUnit> coilLength = new UnitableEmptiableWithEvents<LengthUnit>();
		private UnitableEmptiableWithEvents<MassUnit> carriageMass = new UnitableEmptiableWithEvents<MassUnit>();
		private UnitableEmptiableWithEvents<ResistanceUnit> resistanceAtMaxTemp = new UnitableEmptiableWithEvents<ResistanceUnit>();

		/// <summary>
		/// Every constructor calls Initialize, so the handlers are wired whichever base constructor
		/// runs.
		/// </summary>
		public LinearMotorData(System.ComponentModel.IContainer container)
			: base(container) {
			Initialize();
		}
		public LinearMotorData()
			: base() {
			Initialize();
		}

		public LinearMotorData(MovementType movementType)
			: base(movementType) {
			Initialize();
		}

		#region Getter Properties
		/// <summary>
		/// Because of the as cast, reading gives null when the base holds no stage or holds a row
		/// of another type; writing is handed to the base property.
		/// </summary>
		public Motors.LinearStageRow Stage {
			get {
				return currentStage as Motors.LinearStageRow;
			}
			set {
				base.Stage = value;
			}
		}
		public Motors.LinearRow Motor {
			get {
				return currentMotor as Motors.LinearRow;
			}
			set {
				base.Motor = value;
			}
		}
		/// <summary>
		/// Without a stage, one motor is assumed. With a stage of 2 motors, peak force, continuous
		/// force and coil mass are doubled, and both resistances are halved.
		/// </summary>
		public int NumMotors {
			get {
				if(Stage != null)
					return Stage.NumMotors;
				return 1;
			}
		}


		public UnitableEmptiableWithEvents<ForceUnit> PeakForce {
			get {
				return peakForce;
			}
		}
		public UnitableEmptiableWithEvents<ForceUnit> ContinuousForce {
			get {
				return continuousForce;
			}
		}
		public UnitableEmptiableWithEvents<MotorForceConstantUnit> ForceConstant {
			get {
				return forceConstant;
			}
		}
		public UnitableEmptiableWithEvents<MotorConstantUnit> MotorConstant {
			get {
				return motorConstant;
			}
		}
		public UnitableEmptiableWithEvents<BackEmfUnit> BackEmfConstant {
			get {
				return backEmfConstant;
			}
		}
		public UnitableEmptiableWithEvents<ResistanceUnit> CoilResistance {
			get {
				return coilResistance;
			}
		}
		public UnitableEmptiableWithEvents<ThermalResistanceUnit> ThermalResistance {
			get {
				return thermalResistance;
			}
		}
		public UnitableEmptiableWithEvents<MassUnit> CoilMass {
			get {
				return coilMass;
			}
		}
		public UnitableEmptiableWithEvents<LengthUnit> CoilLength {
			get {
				return coilLength;
			}
		}
		public UnitableEmptiableWithEvents<MassUnit> CarriageMass {
			get {
				return carriageMass;
			}
		}

		public UnitableEmptiableWithEvents<ResistanceUnit> ResistanceAtMaxTemp {
			get { return resistanceAtMaxTemp; }
		}
		#endregion

		/// <summary>
		/// Delegates run in the order they were added, so setMotorForStage runs before the other
		/// stage handlers. Calling this twice would attach every handler twice and run each
		/// calculation twice.
		/// </summary>
		private void Initialize() {
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(setMotorForStage);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculatePeakForce);
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(calculatePeakForce);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateContinuousForce);
			this.coolingChanged += new System.Windows.Forms.MethodInvoker(calculateContinuousForce);
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(calculateContinuousForce);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateForceConstant);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateMotorConstant);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateBackEmfConstant);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateCoilResistance);
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(calculateCoilResistance);
			// Thermal resistance listens to the two input values rather than to the motor or
			// stage, so it is recomputed whenever either value raises ValueChanged.
			this.motorConstant.ValueChanged += new System.Windows.Forms.MethodInvoker(calculateThermalResistance);
			this.continuousForce.ValueChanged += new System.Windows.Forms.MethodInvoker(calculateThermalResistance);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateCoilMass);
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(calculateCoilMass);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateCoilLength);
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(calculateCarriageMass);
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker(calculateResistanceAtMaxTemp);
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(calculateResistanceAtMaxTemp);
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker(calculateStageMass);
		}

		/// <summary>
		/// When a stage names a specific motor, that motor is taken from the parent row of the
		/// Linear_LinearStage relation. When the link cannot be read, Linear[1] is used, which is
		/// the second row of the Linear table.
		/// </summary>
		private void setMotorForStage() {
			if(currentStage != null) {
				if(Stage.Motor != "Unknown") {	// Tables have this value
					try {
						Motor = (Motors.LinearRow)Stage.GetParentRows("Linear_LinearStage")[0];
					} catch {	// If the link breaks somehow
						Motor = ((Motors)(Stage.Table.DataSet)).Linear[1];
					}
				}
				else if(Motor == null || Motor.OnlyForStage) {
					Motor = ((Motors)(Stage.Table.DataSet)).Linear[1];
				}
			}
		}

		/// <summary>
		/// The catalog peak force is multiplied by the motor count. For example, 100 with 2 motors
		/// gives 200.
		/// </summary>
		private void calculatePeakForce() {
			if(!peakForce.UserEntered && Motor != null) {
				peakForce.BaseValue = Motor.PeakForce * this.NumMotors;
				OnPropertyChanged(new PropertyChangedEventArgs("PeakForce"));
			}
		}

		private void calculateContinuousForce() {
			if(!continuousForce.UserEntered && Motor != null) {
				// Cooling selects which stall-force column is used. A cooling value outside these
				// five cases leaves the old figure in place, but PropertyChanged is still raised.
				switch(cooling) {
					case Cooling.NoCooling:
						continuousForce.BaseValue = Motor.ContStallForceAt0Psi * this.NumMotors;
						break;
					case Cooling._10PSI:
						continuousForce.BaseValue = Motor.ContStallForceAt10Psi * this.NumMotors;
						break;
					case Cooling._20PSI:
						continuousForce.BaseValue = Motor.ContStallForceAt20Psi * this.NumMotors;
						break;
					case Cooling._40PSI:
						continuousForce.BaseValue = Motor.ContStallForceAt40Psi * this.NumMotors;
						break;
					case Cooling.Vacuum:
						continuousForce.BaseValue = Motor.ContStallForceInVacuum * this.NumMotors;
						break;
				}
				OnPropertyChanged(new PropertyChangedEventArgs("ContinuousForce"));
			}
		}

		private void calculateForceConstant() {
			if(!forceConstant.UserEntered && Motor != null) {
				forceConstant.BaseValue = Motor.ForceConstantPeak;
				OnPropertyChanged(new PropertyChangedEventArgs("ForceConstant"));
			}
		}
		private void calculateMotorConstant() {
			if(!motorConstant.UserEntered && Motor != null) {
				motorConstant.BaseValue = Motor.MotorConstant;
				OnPropertyChanged(new PropertyChangedEventArgs("MotorConstant"));
			}
		}
		private void calculateBackEmfConstant() {
			if(!backEmfConstant.UserEntered && Motor != null) {
				backEmfConstant.BaseValue = Motor.BackEmfConstant;
				OnPropertyChanged(new PropertyChangedEventArgs("BackEmfConstant"));
			}
		}
		/// <summary>
		/// This takes the same catalog column as calculateResistanceAtMaxTemp and divides it by the
		/// motor count. For example, 8 with 2 motors gives 4.
		/// </summary>
		private void calculateCoilResistance() {
			if(!coilResistance.UserEntered && Motor != null) {
				coilResistance.BaseValue = Motor.ResistanceAtMaxTemp / NumMotors;
				OnPropertyChanged(new PropertyChangedEventArgs("CoilResistance"));
			}
		}

		/// <summary>
		/// This runs only when both inputs have values. It computes motor constant squared times
		/// 105, divided by continuous force squared. For example, 10 and 100 give 100 × 105 / 10000
		/// = 1.05. A continuous force of zero gives 0 instead of dividing.
		/// </summary>
		private void calculateThermalResistance() {
			if(!thermalResistance.UserEntered && motorConstant.HasValue && continuousForce.HasValue) {
				if(continuousForce.BaseValue == 0)
					thermalResistance.BaseValue = 0;
				else
					thermalResistance.BaseValue = motorConstant.BaseValue * motorConstant.BaseValue * 105 / continuousForce.BaseValue / continuousForce.BaseValue;
				OnPropertyChanged(new PropertyChangedEventArgs("ThermalResistance"));
			}
		}
		/// <summary>
		/// Coil mass is summed over all motors and is also recomputed when the stage changes,
		/// because the count comes from the stage.
		/// </summary>
		private void calculateCoilMass() {
			if(!coilMass.UserEntered && Motor != null) {
				coilMass.BaseValue = Motor.CoilMass * NumMotors;
				OnPropertyChanged(new PropertyChangedEventArgs("CoilMass"));
			}
		}
		/// <summary>
		/// Coil length is per motor and is not scaled. It follows motor changes only.
		/// </summary>
		private void calculateCoilLength() {
			if(!coilLength.UserEntered && Motor != null) {
				coilLength.BaseValue = Motor.CoilLength;
				OnPropertyChanged(new PropertyChangedEventArgs("CoilLength"));
			}
		}
		/// <summary>
		/// Carriage mass comes from the stage row, so it is recomputed on stage changes only.
		/// </summary>
		private void calculateCarriageMass() {
			if(!carriageMass.UserEntered && Stage != null) {
				carriageMass.BaseValue = Stage.CarriageMass;
				OnPropertyChanged(new PropertyChangedEventArgs("CarriageMass"));
			}
		}
		private void calculateResistanceAtMaxTemp() {
			if(!ResistanceAtMaxTemp.UserEntered && Motor != null) {
				ResistanceAtMaxTemp.BaseValue = Motor.ResistanceAtMaxTemp / NumMotors;
				OnPropertyChanged(new PropertyChangedEventArgs("ResistanceAtMaxTemp"));
			}
		}

		/// <summary>
		/// stageMass is a field of the base class. Here it is filled from the stage row's Mass
		/// whenever the stage changes.
		/// </summary>
		private void calculateStageMass() {
			if(!stageMass.UserEntered && Stage != null) {
				stageMass.BaseValue = Stage.Mass;
				OnPropertyChanged(new PropertyChangedEventArgs("StageMass"));
			}
		}
	}
}
