/*
 * Holds the sizing inputs for a ball-screw stage driven by a rotary motor, filling each value from
 * the selected stage and motor rows. Every constructor calls Initialize, which hooks handlers to
 * the base class's stage, motor and cooling change events. A stage change picks a motor and copies
 * screw sizes, carriage mass and stage mass from the stage row. A motor change copies torque,
 * constants, resistance and inertia from the motor row. Thermal resistance follows changes to
 * motor constant or continuous torque, and each update raises PropertyChanged with the property's
 * name.
 */
using System.ComponentModel;

namespace Garvaren.MotorSizer
{
	public class BallScrewMotorData : MotorData
	{
		#region Constructors

		public BallScrewMotorData( IContainer container ) : base( container )
		{
			// Each constructor must call Initialize; without it no handler is attached and none of
			// the derived values ever fill in.
			Initialize();
		}

		public BallScrewMotorData()
		{
			Initialize();
		}

		public BallScrewMotorData( MovementType movementType ) : base( movementType )
		{
			Initialize();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// The getter uses an "as" cast, so it returns null when the base class holds a stage that
		/// is not a ball-screw stage row; the setter goes through the base property, which owns the
		/// change event.
		/// </summary>
		public Motors.BallScrewStageRow Stage
		{
			get 
			{
				return currentStage as Motors.BallScrewStageRow; 
			}
			set
			{
				base.Stage = value;
			}
		}

		/// <summary>
		/// As with Stage, a base motor that is not a rotary row reads back as null here, and the
		/// handlers then skip all motor-derived values.
		/// </summary>
		public Motors.RotaryRow Motor
		{
			get 
			{
				return currentMotor as Motors.RotaryRow; 
			}
			set
			{
				base.Motor = value;
			}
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

		public UnitableEmptiableWithEvents<MassUnit> CarriageMass
		{
			get{ return carriageMass; }
		}

		/// <summary>
		/// Unlike the motor-derived values, the screw values can be replaced; a later stage change
		/// writes into whichever object is held at that time.
		/// </summary>
		public UnitableEmptiableWithEvents<LengthUnit> ScrewDiameter
		{
			get{ return screwDiameter; }
			set{ screwDiameter = value; }
		}

		public UnitableEmptiableWithEvents<LengthUnit> ScrewLength
		{
			get{ return screwLength; }
			set{ screwLength = value; }
		}

		public UnitableEmptiableWithEvents<ScrewPitchUnit> ScrewPitch
		{
			get{ return screwPitch; }
			set{ screwPitch = value; }
		}

		/// <summary>
		/// Filled from the same motor column as CoilResistance, so the two match unless one of them
		/// is user-entered.
		/// </summary>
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
		private UnitableEmptiableWithEvents<MassUnit> carriageMass = new UnitableEmptiableWithEvents<MassUnit>();

		private UnitableEmptiableWithEvents<LengthUnit> screwDiameter = new UnitableEmptiableWithEvents<LengthUnit>();
		private UnitableEmptiableWithEvents<LengthUnit> screwLength = new UnitableEmptiableWithEvents<LengthUnit>();
		private UnitableEmptiableWithEvents<ScrewPitchUnit> screwPitch = new UnitableEmptiableWithEvents<ScrewPitchUnit>();
		private UnitableEmptiableWithEvents<ResistanceUnit> resistanceAtMaxTemp = new UnitableEmptiableWithEvents<ResistanceUnit>();

		/// <summary>
		/// A multicast delegate calls its handlers in subscription order, so on a stage change
		/// setMotorForStage runs before the screw, carriage-mass and stage-mass handlers.
		/// </summary>
		private void Initialize()
		{
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker ( this.setMotorForStage );
			
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculatePeakTorque );

			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculateContinuousTorque );
			this.coolingChanged += new System.Windows.Forms.MethodInvoker ( this.calculateContinuousTorque );

			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculateTorqueConstant );					//motor change
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculateMotorConstant );

			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculateBackEmfConstant );
			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculateCoilResistance );
			// Thermal resistance depends on two derived values, so it is hooked to their own
			// ValueChanged events rather than to the motor change.
			this.motorConstant.ValueChanged += new System.Windows.Forms.MethodInvoker ( this.calculateThermalResistance );
			this.continuousTorque.ValueChanged += new System.Windows.Forms.MethodInvoker ( this.calculateThermalResistance );

			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculateRotorInertia );

			this.currentStageChanged += new System.Windows.Forms.MethodInvoker ( this.calculateCarriageMass );

			this.currentMotorChanged += new System.Windows.Forms.MethodInvoker ( this.calculateResistanceAtMaxTemp );

			this.currentStageChanged += new System.Windows.Forms.MethodInvoker ( this.calculateScrewLength );
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker ( this.calculateScrewDiameter );
			this.currentStageChanged += new System.Windows.Forms.MethodInvoker ( this.calculateScrewPitch );

			this.currentStageChanged += new System.Windows.Forms.MethodInvoker ( this.calculateStageMass );



		}

		/// <summary>
		/// If the stage row names a motor other than "Unknown", the motor becomes the first parent
		/// row through the "Rotary_BallScrewStage" relation. Otherwise the motor changes only when
		/// there is none or the current one is marked OnlyForStage; it is then replaced by the
		/// rotary row at index 1. A motor the user picked freely is kept.
		/// </summary>
		private void setMotorForStage()
		{
			if( this.Stage != null )
			{
				//set the motor to the recommended motor (if there's a recommended motor), otherwise to the default motor
				if( this.Stage.Motor != "Unknown" )
					this.Motor = this.Stage.GetParentRows("Rotary_BallScrewStage")[0] as Motors.RotaryRow;
				else if( this.Motor == null || this.Motor.OnlyForStage )
					this.Motor = ( this.Stage.Table.DataSet as Motors ).Rotary[ 1 ];
				
			}
		}

		/// <summary>
		/// The same pattern is used by every motor-derived value: skip it when the user has entered
		/// it or no motor is selected, otherwise copy the motor column and announce the property.
		/// </summary>
		private void calculatePeakTorque()
		{
			if( ! this.peakTorque.UserEntered && this.Motor != null )
			{
				this.peakTorque.BaseValue = this.Motor.PeakTorque;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("PeakTorque"));
			}
		}

		private void calculateContinuousTorque()
		{
			if( ! this.continuousTorque.UserEntered && this.Motor != null )
			{
				// NoCooling uses the plain stall torque and Vacuum uses the in-vacuum figure. Any
				// other cooling value stores 0, which in turn sets thermal resistance to 0 through
				// its zero guard.
				switch( this.cooling )
				{
					case Cooling.NoCooling:
						this.continuousTorque.BaseValue = this.Motor.ContStallTorque;
						break;

					case Cooling.Vacuum:
						this.continuousTorque.BaseValue = this.Motor.ContStallTorqueInVacuum;
						break;

					default:
						this.continuousTorque.BaseValue = 0;
						break;
				}
				
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("ContinuousTorque"));
			}
		}

		private void calculateTorqueConstant()
		{
			if( ! this.torqueConstant.UserEntered && this.Motor != null )
			{
				this.torqueConstant.BaseValue = this.Motor.TorqueConstantPeak;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("TorqueConstant"));
			}
		}

		private void calculateMotorConstant()
		{
			if( ! this.motorConstant.UserEntered && this.Motor != null )
			{
				this.motorConstant.BaseValue = this.Motor.MotorConstant;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("MotorConstant"));
			}
		}

		private void calculateBackEmfConstant()
		{
			if( ! this.backEmfConstant.UserEntered && this.Motor != null )
			{
				this.backEmfConstant.BaseValue = this.Motor.BackEmfConstant;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("BackEmfConstant"));
			}
		}

		private void calculateCoilResistance()
		{
			if( ! this.coilResistance.UserEntered && this.Motor != null )
			{
				// Coil resistance comes from the motor's ResistanceAtMaxTemp column, not from a
				// separate resistance column.
				this.coilResistance.BaseValue = this.Motor.ResistanceAtMaxTemp;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("CoilResistance"));
			}
		}

		private void calculateThermalResistance()
		{
			// Both inputs must hold a value, so this does nothing until the motor constant and
			// continuous torque have been filled.
			if( ! this.thermalResistance.UserEntered && this.motorConstant.HasValue && this.continuousTorque.HasValue )
			{
				// The result is motorConstant squared times 105, divided by continuousTorque
				// squared. For example, 0.5 and 1.0 give 0.25 × 105 / 1 = 26.25. A continuous
				// torque of 0 stores 0 and avoids a division by zero.
				if( this.continuousTorque.BaseValue == 0 )
					this.thermalResistance.BaseValue = 0;
				else
					this.thermalResistance.BaseValue = this.motorConstant.BaseValue * this.motorConstant.BaseValue * 105.0 / this.continuousTorque.BaseValue / this.continuousTorque.BaseValue;

				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("ThermalResistance"));
			}
		}

		private void calculateRotorInertia()
		{
			if( ! this.rotorInertia.UserEntered && this.Motor != null )
			{
				this.rotorInertia.BaseValue = this.Motor.RotorInertia;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("RotorInertia"));
			}
		}

		private void calculateCarriageMass()
		{
			if( ! this.carriageMass.UserEntered && this.Stage != null )
			{
				this.carriageMass.BaseValue = this.Stage.CarriageMass;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("CarriageMass"));
			}
		}

		/// <summary>
		/// No UserEntered check is made here, so every stage change overwrites the screw diameter;
		/// the same holds for screw length and pitch below.
		/// </summary>
		private void calculateScrewDiameter()
		{
			if( this.Stage != null )
			{
				this.screwDiameter.BaseValue = this.Stage.ScrewDiameter;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("ScrewDiameter"));
			}
		}

		private void calculateScrewLength()
		{
			if( this.Stage != null )
			{
				this.screwLength.BaseValue = this.Stage.ScrewLength;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("ScrewLength"));
			}
		}

		private void calculateScrewPitch()
		{
			if( this.Stage != null )
			{
				this.screwPitch.BaseValue = this.Stage.ScrewPitch;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("ScrewPitch"));
			}
		}

		private void calculateResistanceAtMaxTemp()
		{
			// This reads through the property, which returns the same object as the
			// resistanceAtMaxTemp field.
			if( ! this.ResistanceAtMaxTemp.UserEntered && this.Motor != null )
			{
				this.ResistanceAtMaxTemp.BaseValue = this.Motor.ResistanceAtMaxTemp;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("ResistanceAtMaxTemp"));
			}
		}

		private void calculateStageMass()
		{
			// stageMass is not declared in this class, but it follows the same
			// skip-if-user-entered rule and raises "StageMass".
			if( ! this.stageMass.UserEntered && this.Stage != null )
			{
				this.stageMass.BaseValue = this.Stage.Mass;
				this.OnPropertyChanged (new System.ComponentModel.PropertyChangedEventArgs("StageMass"));
			}
		}
		#endregion Private Members

	}
}
