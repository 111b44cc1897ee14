using System.ComponentModel;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Motor and stage data for a rotary stage driven by a rotary motor. Each value is refilled
	/// from the catalogue row when the motor, stage or cooling changes, unless the user has typed
	/// that value in.
	/// </summary>
	public class RotaryMotorData : MotorData
	{
		#region Constructors

		public RotaryMotorData( IContainer container ) : base( container )
		{
			Initialize();
		}

		public RotaryMotorData( MovementType movementType ) : base( movementType )
		{
			Initialize();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Casts the base class's current stage, so this returns null when the stage is not a
		/// RotaryStageRow.
		/// </summary>
		public Motors.RotaryStageRow Stage
		{
			get { return currentStage as Motors.RotaryStageRow; }
			set { base.Stage = value; }
		}

		public Motors.RotaryRow Motor
		{
			get { return currentMotor as Motors.RotaryRow; }
			set { base.Motor = value; }
		}

		public UnitableEmptiableWithEvents<TorqueUnit> PeakTorque
		{
			get{ return peakTorque; }
		}

		public UnitableEmptiableWithEvents<TorqueUnit> ContinuousTorque
		{
			get{ return continuousTorque; }
		}

		public UnitableEmptiableWithEvents<MotorTorqueConstantUnit> TorqueConstant
		{
			get{ return torqueConstant; }
		}

		public UnitableEmptiableWithEvents<RotaryMotorConstantUnit> MotorConstant
		{
			get{ return motorConstant; }
		}

		public UnitableEmptiableWithEvents<RotaryBackEmfUnit> BackEmfConstant
		{
			get{ return backEmfConstant; }
		}

		public UnitableEmptiableWithEvents<ResistanceUnit> CoilResistance
		{
			get{ return coilResistance; }
		}

		public UnitableEmptiableWithEvents<ThermalResistanceUnit> ThermalResistance
		{
			get{ return thermalResistance; }
		}

		public UnitableEmptiableWithEvents<InertiaUnit> RotorInertia
		{
			get{ return rotorInertia; }
		}

		public UnitableEmptiableWithEvents<InertiaUnit> CarriageInertia
		{
			get{ return carriageInertia; }
		}

		public UnitableEmptiableWithEvents<ResistanceUnit> ResistanceAtMaxTemp
		{
			get{ return resistanceAtMaxTemp; }
		}
		#endregion Properties

		#region Private Members

		private UnitableEmptiableWithEvents<TorqueUnit> peakTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
		private UnitableEmptiableWithEvents<TorqueUnit> continuousTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
		private UnitableEmptiableWithEvents<MotorTorqueConstantUnit> torqueConstant = new UnitableEmptiableWithEvents<MotorTorqueConstantUnit>();
		private UnitableEmptiableWithEvents<RotaryMotorConstantUnit> motorConstant = new UnitableEmptiableWithEvents<RotaryMotorConstantUnit>();
		private UnitableEmptiableWithEvents<RotaryBackEmfUnit> backEmfConstant = new UnitableEmptiableWithEvents<RotaryBackEmfUnit>();
		private UnitableEmptiableWithEvents<ResistanceUnit> coilResistance = new UnitableEmptiableWithEvents<ResistanceUnit>();
		private UnitableEmptiableWithEvents<ThermalResistanceUnit> thermalResistance = new UnitableEmptiableWithEvents<ThermalResistanceUnit>();
		private UnitableEmptiableWithEvents<InertiaUnit> rotorInertia = new UnitableEmptiableWithEvents<InertiaUnit>();
		private UnitableEmptiableWithEvents<InertiaUnit> carriageInertia = new UnitableEmptiableWithEvents<InertiaUnit>();
		private UnitableEmptiableWithEvents<ResistanceUnit> resistanceAtMaxTemp = new UnitableEmptiableWithEvents<ResistanceUnit>();

		/// <summary>
		/// Wires each derived value to the change that should refresh it. setMotorForStage comes
		/// first, so a stage change sets the stage's motor before the stage values are refreshed.
		/// </summary>
		private void Initialize()
		{
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker( this.setMotorForStage );
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker( this.calculateMotorValues );
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker( this.calculateContinuousTorque );
			this.coolingChanged += new System.Windows.Forms.MethodInvoker( this.calculateContinuousTorque );
			// Thermal resistance depends on two derived values rather than on the motor row, so it
			// is recomputed whenever either one is set, by the catalogue or by the user.
			this.motorConstant.ValueChanged += new System.Windows.Forms.MethodInvoker( this.calculateThermalResistance );
			this.continuousTorque.ValueChanged += new System.Windows.Forms.MethodInvoker( this.calculateThermalResistance );
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker( this.calculateStageValues );
		}

		/// <summary>
		/// A stage that names a motor switches to that motor. Otherwise the motor changes only
		/// when none is set or the current one is marked OnlyForStage.
		/// </summary>
		private void setMotorForStage()
		{
			if( this.currentStage != null )
			{
				if( this.Stage.Motor != "Unknown" )
					this.Motor = this.Stage.GetParentRows( "Rotary_RotaryStage" )[0] as Motors.RotaryRow;
				else if( this.Motor == null || this.Motor.OnlyForStage )
					this.Motor = ( this.Stage.Table.DataSet as Motors ).Rotary[ 1 ];
			}
		}

		/// <summary>
		/// Sets each value that comes straight from the motor row and that the user has not
		/// typed in. The motor constant is set before its ValueChanged recomputes thermal
		/// resistance.
		/// </summary>
		private void calculateMotorValues()
		{
			if( this.Motor == null )
				return;
			setFromRow( this.peakTorque, this.Motor.PeakTorque, "PeakTorque" );
			setFromRow( this.torqueConstant, this.Motor.TorqueConstantPeak, "TorqueConstant" );
			setFromRow( this.motorConstant, this.Motor.MotorConstant, "MotorConstant" );
			setFromRow( this.backEmfConstant, this.Motor.BackEmfConstant, "BackEmfConstant" );
			// Coil resistance is filled from the same column as ResistanceAtMaxTemp.
			setFromRow( this.coilResistance, this.Motor.ResistanceAtMaxTemp, "CoilResistance" );
			setFromRow( this.rotorInertia, this.Motor.RotorInertia, "RotorInertia" );
			setFromRow( this.resistanceAtMaxTemp, this.Motor.ResistanceAtMaxTemp, "ResistanceAtMaxTemp" );
		}

		private void calculateStageValues()
		{
			if( this.Stage == null )
				return;
			setFromRow( this.carriageInertia, this.Stage.CarriageInertia, "CarriageInertia" );
			setFromRow( this.stageMass, this.Stage.Mass, "StageMass" );
		}

		private void setFromRow( IUnitableEmptiableWithEvents value, double baseValue, string propertyName )
		{
			if( ! value.UserEntered )
			{
				value.BaseValue = baseValue;
				this.OnPropertyChanged( new PropertyChangedEventArgs( propertyName ) );
			}
		}

		/// <summary>
		/// The catalogue gives a continuous torque only without cooling and in vacuum; any other
		/// cooling gives zero, which also makes thermal resistance zero.
		/// </summary>
		private void calculateContinuousTorque()
		{
			if( this.Motor == null )
				return;
			setFromRow( this.continuousTorque, this.cooling == Cooling.NoCooling ? this.Motor.ContStallTorque
				: this.cooling == Cooling.Vacuum ? this.Motor.ContStallTorqueInVacuum : 0, "ContinuousTorque" );
		}

		private void calculateThermalResistance()
		{
			// Both inputs must already hold values. A zero continuous torque gives zero instead of
			// dividing by zero.
			if( ! this.thermalResistance.UserEntered && this.motorConstant.HasValue && this.continuousTorque.HasValue )
			{
				if( this.continuousTorque.BaseValue == 0 )
					this.thermalResistance.BaseValue = 0;
				else
					this.thermalResistance.BaseValue = this.motorConstant.BaseValue * this.motorConstant.BaseValue * 105.0 / this.continuousTorque.BaseValue / this.continuousTorque.BaseValue;

				this.OnPropertyChanged( new PropertyChangedEventArgs( "ThermalResistance" ) );
			}
		}
		#endregion Private Members

	}
}
