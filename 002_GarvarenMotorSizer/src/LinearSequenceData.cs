using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Xml;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinTree;

using Garvaren.MotorSizer.Properties;


namespace Garvaren.MotorSizer
{
	
	///<summary>Stores all the inputs and outputs needed for a linear motion sequence</summary>
	public class LinearSequenceData : SequenceData
	{
		//
		// Set in page 1
		// Some are related to the motor selection or axis setup, but not restricted to it
		//
		private UnitableEmptiableWithEvents<TemperatureUnit> ambientTemperature;
		private UnitableEmptiableWithEvents<PercentUnit> mechanicalEfficiency;
		private LinearMotorData currentMotor = new LinearMotorData(MovementType.Linear);
		private Cooling cooling;
		private SequenceData stackedAxis = SequenceData.None;

		//
		// Set in page 2
		// Some are related to a safety factor over the known limit
		//
		private UnitableEmptiableWithEvents<ForceUnit> maximumStaticFrictionForce;
		private UnitableEmptiableWithEvents<DynamicFrictionUnit> dynamicFrictionCoefficient;
		private UnitableEmptiableWithEvents<ForceUnit> totalRmsForce;
		private UnitableEmptiableWithEvents<TimeUnit> totalSequenceTime;
		private UnitableEmptiableWithEvents<SpeedUnit> maximumLinearSpeed;
		private UnitableEmptiableWithEvents<AccelerationUnit> peakAcceleration;
		private UnitableEmptiableWithEvents<CurrentUnit> peakCurrent;
		private UnitableEmptiableWithEvents<CurrentUnit> rmsCurrent;
		private UnitableEmptiableWithEvents<VoltageUnit> minimumBusVoltage;
		private UnitableEmptiableWithEvents<TemperatureUnit> finalCoilTemperature;
		
		// This is for internal use to automate calculations.
		// It should always be kept updated, it fires all of the calculations
		private MethodInvoker sequencesChanged;

		///<summary>Creates a LinearSequenceData with the specified name</summary>
		public LinearSequenceData(string name) : base(name)
		{
			Initialize();
		}

		/// <summary>
		/// This constructor keeps a given id, for example when restoring a sequence.
		/// </summary>
		internal LinearSequenceData(string name, long id)
			: base(name)
		{
			// The id is set before Initialize so that handlers attached there see the final id.
			this.id = id;
			Initialize();
		}

		///<summary>Creates a LinearSequenceData</summary>
		public LinearSequenceData() : this("") { }

		#region page 1
		///<summary>Ambient temperature, in °C by default</summary>
		public UnitableEmptiableWithEvents<TemperatureUnit> AmbientTemperature
		{
			get
			{
				return this.ambientTemperature;
			}
		}

		///<summary>The percent of the power delivered to the load from the motor</summary>
		public UnitableEmptiableWithEvents<PercentUnit> MechanicalEfficiency
		{
			get
			{
				return this.mechanicalEfficiency;
			}
		}

		private MethodInvoker coolingChanged;
		///<summary>An event that is invoked when the cooling type is changed</summary>
		public event MethodInvoker CoolingChanged
		{
			add
			{
				MethodInvoker old;
				MethodInvoker changeTo;
				// This is a lock-free add loop: it retries until no other thread has swapped the
				// delegate between the read and the write.
				do
				{
					old = this.coolingChanged;
					changeTo = (MethodInvoker)Delegate.Combine(old, value);
				} while (System.Threading.Interlocked.CompareExchange<MethodInvoker>(ref this.coolingChanged, changeTo, old) != old);
			}
			remove
			{
				MethodInvoker old;
				MethodInvoker changeTo;
				do
				{
					old = this.coolingChanged;
					changeTo = (MethodInvoker)Delegate.Remove(old, value);
				} while (System.Threading.Interlocked.CompareExchange<MethodInvoker>(ref this.coolingChanged, changeTo, old) != old);
			}
		}

		///<summary>The cooling type that will be applied to the motor</summary>
		public Cooling Cooling
		{
			get
			{
				return this.cooling;
			}
			set
			{
				// Events fire only on an actual change. Listeners are told before the motor's own
				// Cooling is updated.
				if (this.cooling != value)
				{
					this.cooling = value;
					//validity may have just changed if the coil has been heated
					if(coolingChanged != null)
						this.coolingChanged();
					OnPropertyChanged(new PropertyChangedEventArgs("Cooling"));
					if (this.currentMotor != null)
						currentMotor.Cooling = this.cooling;
				}
			}
		}

		///<summary>The data for the selected motor</summary>
		public LinearMotorData Motor
		{
			get
			{
				return this.currentMotor;
			}
		}

		///<summary>The MotorData type that describes the relevant motor information for this sequence</summary>
		public override MotorData MotorData
		{
			get { return this.currentMotor; }
		}

		// stackedAxisChanged: does exactly what the name implies
		// This can be used internally to say "it got changed somewhere else"
		private MethodInvoker stackedAxisChanged;
		///<summary>An event invoked when the stacked axis is changed</summary>
		public event MethodInvoker StackedAxisChanged
		{
			add
			{
				MethodInvoker old;
				MethodInvoker changeTo;
				do
				{
					old = this.stackedAxisChanged;
					changeTo = (MethodInvoker)Delegate.Combine(old, value);
				} while (System.Threading.Interlocked.CompareExchange<MethodInvoker>(ref this.stackedAxisChanged, changeTo, old) != old);
			}
			remove
			{
				MethodInvoker old;
				MethodInvoker changeTo;
				do
				{
					old = this.stackedAxisChanged;
					changeTo = (MethodInvoker)Delegate.Remove(old, value);
				} while (System.Threading.Interlocked.CompareExchange<MethodInvoker>(ref this.stackedAxisChanged, changeTo, old) != old);
			}
		}
		///<summary>
		/// The axis that is being carried by the load of this axis.
		/// Any sequence that is not the LinearSequence.None signifies a stacked axis.
		///</summary>
		public override SequenceData StackedAxis
		{
			get
			{
				return this.stackedAxis;
			}
			set
			{
				if (this.stackedAxis != value)
				{
					// The handler is removed from the old axis before replacing it. Otherwise the
					// old axis would keep raising StackedAxis changes on this sequence.
					if (this.stackedAxis != null && this.stackedAxis != SequenceData.None)
						stackedAxis.PropertyChanged -= new PropertyChangedEventHandler(stackedAxis_PropertyChanged);

					this.stackedAxis = value;
					// Null is normalized to None, so readers compare against None rather than
					// checking for null.
					if (this.stackedAxis == null)
						this.stackedAxis = SequenceData.None;

					// Only a real axis is subscribed to, so that changes on the shared None object
					// are not forwarded.
					if (this.stackedAxis != SequenceData.None)
						stackedAxis.PropertyChanged += new PropertyChangedEventHandler(stackedAxis_PropertyChanged);

					if(this.stackedAxisChanged != null)
						this.stackedAxisChanged();

					this.OnPropertyChanged(new PropertyChangedEventArgs("StackedAxis"));
				}
			}
		}
		#endregion

		#region page 2
		///<summary>Force (e.g. Newtons) of static friction necessary to break static friction on table</summary>
		public UnitableEmptiableWithEvents<ForceUnit> MaximumStaticFrictionForce
		{
			get
			{
				return this.maximumStaticFrictionForce;
			}
		}

		///<summary>Coefficient of kinetic friction between table and bearing material, as a ratio of (force of friction) / (normal force)</summary>
		public UnitableEmptiableWithEvents<DynamicFrictionUnit> DynamicFrictionCoefficient
		{
			get
			{
				return this.dynamicFrictionCoefficient;
			}
		}
		
		///<summary>Total RMS force for this sequence</summary>
		public UnitableEmptiableWithEvents<ForceUnit> TotalRmsForce
		{
			get
			{
				return this.totalRmsForce;
			}
		}
		
		///<summary>Total time for this sequence, in seconds by default</summary>
		public UnitableEmptiableWithEvents<TimeUnit> TotalSequenceTime
		{
			get
			{
				return this.totalSequenceTime;
			}
		}
		
		///<summary>Maximum linear speed during sequence, in meters/second by default</summary>
		public UnitableEmptiableWithEvents<SpeedUnit> MaximumLinearSpeed
		{
			get
			{
				return this.maximumLinearSpeed;
			}
		}
		
		///<summary>Peak acceleration for the sequence, in meters/second/second by default</summary>
		public UnitableEmptiableWithEvents<AccelerationUnit> PeakAcceleration
		{
			get
			{
				return this.peakAcceleration;
			}
		}
		
		///<summary>Peak current for the sequence, in Amps by default</summary>
		public UnitableEmptiableWithEvents<CurrentUnit> PeakCurrent
		{
			get
			{
				return this.peakCurrent;
			}
		}

		///<summary>The RMS Current for the sequence</summary>
		public UnitableEmptiableWithEvents<CurrentUnit> RmsCurrent
		{
			get
			{
				return this.rmsCurrent;
			}
		}

		///<summary>Minimum bus voltage during sequence, in volts by default</summary>
		public UnitableEmptiableWithEvents<VoltageUnit> MinimumBusVoltage
		{
			get
			{
				return this.minimumBusVoltage;
			}
		}
		
		///<summary>Final temperature (°C by default) of the coil, should be less than 100 °C to avoid serious damage</summary>
		public UnitableEmptiableWithEvents<TemperatureUnit> FinalCoilTemperature
		{
			get
			{
				return this.finalCoilTemperature;
			}
		}
		#endregion
		#region lots of code
		// Used whenever the motor is loaded for some reason (probably from XML)
		private void Motor_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A stage change re-runs validation. The replaced flags are cleared once the motor or
			// stage name no longer matches the recorded replacement.
			if (e.PropertyName == "Stage")
				checkMotorValid();
			if (MotorReplaced && ReplacedMotorInformation.ReplacementItemName != currentMotor.MotorName)
				MotorReplaced = false;
			if (StageReplaced && ReplacedStageInformation.ReplacementItemName != currentMotor.StageName)
				StageReplaced = false;
		}

		// Used to make sure changes to the stackedAxis are reported
		private void stackedAxis_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// A change anywhere on the stacked axis is reported as a change of StackedAxis itself,
			// so its mass is recalculated.
			if(this.stackedAxisChanged != null)
				this.stackedAxisChanged();
			this.OnPropertyChanged(new PropertyChangedEventArgs("StackedAxis"));
		}
		
		///<summary>Tells the sequence to get everything set up. Used internally during construction.</summary>
		public void Initialize()
		{
			// Initialize must run before any property is used, because every value holder is
			// created here.
			this.movementType = MovementType.Linear;
			#region Constructing all of the UnitableEmpties
			ambientTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
			mechanicalEfficiency = new UnitableEmptiableWithEvents<PercentUnit>();
			
			maximumStaticFrictionForce = new UnitableEmptiableWithEvents<ForceUnit>();
			dynamicFrictionCoefficient = new UnitableEmptiableWithEvents<DynamicFrictionUnit>();
			totalSequenceTime = new UnitableEmptiableWithEvents<TimeUnit>();
			maximumLinearSpeed = new UnitableEmptiableWithEvents<SpeedUnit>();
			peakAcceleration = new UnitableEmptiableWithEvents<AccelerationUnit>();
			totalRmsForce = new UnitableEmptiableWithEvents<ForceUnit>();
			peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
			rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
			minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();
			finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
			#endregion

			// ties things like the estimates to the actual stuff
			// recalculates if user moves are added/removed
			#region Automated Calculations
			sequencesChanged += calculateTotalSequenceTime;
			sequencesChanged += calculateMaximumLinearSpeed;
			sequencesChanged += calculatePeakAcceleration;
			sequencesChanged += calculateTotalRmsForce;
			sequencesChanged += this.calculatePeakCurrent;
			sequencesChanged += this.calculateMinimumBusVoltage;

			// These subscriptions are made before the defaults are set below, so setting the
			// defaults already runs the dependent calculations.
			Motor.MotorConstant.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
			totalRmsForce.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
			Motor.ThermalResistance.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
			ambientTemperature.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);

			Motor.ForceConstant.ValueChanged += new MethodInvoker(calculateRmsCurrent);
			totalRmsForce.ValueChanged += new MethodInvoker(calculateRmsCurrent);

			finalCoilTemperature.ValueChanged += new MethodInvoker(checkMotorValid);
			minimumBusVoltage.ValueChanged += new MethodInvoker(checkMotorValid);
			Motor.ContinuousForce.ValueChanged += new MethodInvoker(checkMotorValid);
			totalRmsForce.ValueChanged += new MethodInvoker(checkMotorValid);
			// Validation is also re-run when moves change, so that the per-move results are
			// gathered again.
			sequencesChanged += checkMotorValid;
			Motor.PropertyChanged += new PropertyChangedEventHandler(Motor_PropertyChanged);

			// The carried mass follows any change to the stacked axis, and the total mass follows
			// the stage and coil masses it is computed from.
			this.StackedAxisChanged += new MethodInvoker(calculateStackedAxisMass);
			Motor.StageMass.ValueChanged += new MethodInvoker(calculateTotalMass);
			Motor.CoilMass.ValueChanged += new MethodInvoker(calculateTotalMass);

			sequencesChanged += calculateTotalMass;
			#endregion

			#region Default values and options
			// Set default initial values
			ambientTemperature.UserValue = 20;
			mechanicalEfficiency.UserValue = 95;

			maximumStaticFrictionForce.UserValue = 0;
			dynamicFrictionCoefficient.UserValue = 0;

			// The stacked axis mass starts at zero, meaning nothing is carried.
			this.stackedAxisMass.UserBaseValue = 0;
			
			// Allow the user to enter them (not allow the user to NOT enter them)
			ambientTemperature.UserEnterable = true;
			mechanicalEfficiency.UserEnterable = true;

			maximumStaticFrictionForce.UserEnterable = true;
			dynamicFrictionCoefficient.UserEnterable = true;
			#endregion
		}
		
		#region Automated Calculation Handlers
		///<summary>Calculates the total sequence time, why would you (as a programmer) be interested?</summary>
		void calculateTotalSequenceTime()
		{
			// A value the user entered is never overwritten by the calculated one.
			if(!totalSequenceTime.UserEntered)
			{
				double time = 0;
				foreach(LinearMoveData move in this.Nodes )
				{
					// If any move has no value yet, this returns without writing, so the previous
					// total stays in place until every move has a time.
					if(!move.TotalMoveTime.HasValue)
						return;
					time += move.TotalMoveTime.BaseValue;
				}
				
				totalSequenceTime.BaseValue = time;
				OnPropertyChanged(new PropertyChangedEventArgs("TotalSequenceTime"));
			}
		}
		
		void calculateMaximumLinearSpeed()
		{
			if(!maximumLinearSpeed.UserEntered)
			{
				double speed = 0;
				foreach(LinearMoveData move in this.Nodes )
				{
					if(!move.MaximumLinearSpeed.HasValue)
						return;
					// Absolute values are used so that moves in the negative direction count
					// toward the peak.
					speed = Math.Max(Math.Abs(move.MaximumLinearSpeed.BaseValue), speed);
				}
				
				maximumLinearSpeed.BaseValue = speed;
				OnPropertyChanged(new PropertyChangedEventArgs("MaximumLinearSpeed"));
			}
		}
		
		void calculatePeakAcceleration()
		{
			if(!peakAcceleration.UserEntered)
			{
				double acceleration = 0;
				foreach(LinearMoveData move in this.Nodes )
				{
					if(!move.PeakAcceleration.HasValue)
						return;
					acceleration = Math.Max(Math.Abs(move.PeakAcceleration.BaseValue), acceleration);
				}
				
				peakAcceleration.BaseValue = acceleration;
				OnPropertyChanged(new PropertyChangedEventArgs("PeakAcceleration"));
			}
		}
		
		void calculateTotalRmsForce()
		{
			if(!totalRmsForce.UserEntered)
			{
				// The moves are copied into a typed array because RmsCalculator takes
				// LinearMoveData[].
				double rmsForce = LinearMoveData.RmsCalculator((LinearMoveData[])new ArrayList(this.Moves).ToArray(typeof(LinearMoveData)));
				// A NaN result is stored as infinity so that the continuous-force check in
				// ValidateMotor treats it as exceeding the rating.
				if (double.IsNaN(rmsForce))
					totalRmsForce.BaseValue = double.PositiveInfinity;
				else
					totalRmsForce.BaseValue = rmsForce;
				OnPropertyChanged(new PropertyChangedEventArgs("TotalRmsForce"));
			}
		}
		
		void calculatePeakCurrent()
		{
			if(!peakCurrent.UserEntered)
			{
				double current = 0;
				foreach(LinearMoveData move in this.Nodes )
				{
					if(!move.PeakCurrent.HasValue)
						return;
					current = Math.Max(Math.Abs(move.PeakCurrent.BaseValue), current);
				}
				peakCurrent.BaseValue = current;
				OnPropertyChanged(new PropertyChangedEventArgs("PeakCurrent"));
			}
		}

		void calculateRmsCurrent()
		{
			if (!this.rmsCurrent.UserEntered && this.TotalRmsForce.HasValue && currentMotor.ForceConstant.HasValue)
			{
				// RMS current is RMS force divided by the force constant. For example, 40 N / 20
				// N/A = 2 A. This runs only when both inputs have values; otherwise the previous
				// result is kept.
				rmsCurrent.BaseValue = this.totalRmsForce.BaseValue / currentMotor.ForceConstant.BaseValue;
				OnPropertyChanged(new PropertyChangedEventArgs("RmsCurrent"));
			}
		}

		void calculateMinimumBusVoltage()
		{
			if(!minimumBusVoltage.UserEntered)
			{
				double voltage = 0;
				foreach(LinearMoveData move in this.Nodes )
				{
					if(!move.MinimumBusVoltage.HasValue)
						return;
					voltage = Math.Max(Math.Abs(move.MinimumBusVoltage.BaseValue), voltage);
				}
				minimumBusVoltage.BaseValue = voltage;
				OnPropertyChanged(new PropertyChangedEventArgs("MinimumBusVoltage"));
			}
		}

		void calculateFinalCoilTemperature()
		{
			if(!finalCoilTemperature.UserEntered && Motor != null &&
				Motor.ThermalResistance.HasValue && totalRmsForce.HasValue && Motor.MotorConstant.HasValue)
			{
				// Coil temperature is ambient plus thermal resistance times (RMS force / motor
				// constant)². For example, 20 + 2 × (50 / 25)² = 28.
				finalCoilTemperature.BaseValue = ambientTemperature.BaseValue +
					Motor.ThermalResistance.BaseValue * Math.Pow(totalRmsForce.BaseValue / Motor.MotorConstant.BaseValue,2);
				OnPropertyChanged(new PropertyChangedEventArgs("FinalCoilTemperature"));
			}
		}

		private void calculateStackedAxisMass()
		{
			// None carries no mass.
			if (this.stackedAxis == SequenceData.None)
			{
				this.stackedAxisMass.BaseValue = 0;
				return;
			}
			
			this.stackedAxisMass.BaseValue = this.stackedAxis.TotalMass.BaseValue;
		}

		private void calculateTotalMass()
		{
			double loadMass = 0;
			double stageMass = this.MotorData.StageMass.BaseValue;
			// A stage mass of zero falls back to the coil mass, so the moving mass is never
			// counted as zero when a coil mass is known.
			if (stageMass == 0)
				stageMass = this.currentMotor.CoilMass.BaseValue;
			List<MoveData> moves = this.Moves;

			foreach (LinearMoveData moveData in moves)
			{
				loadMass += moveData.LoadMass.BaseValue;
			}
			// The load mass is the average across the moves, not their sum. For example, loads of
			// 2 kg and 4 kg give 3 kg. With no moves there is no load.
			if (moves.Count > 0)
				loadMass /= moves.Count;

			this.totalMass.BaseValue = stageMass + loadMass;
			OnPropertyChanged(new PropertyChangedEventArgs("TotalMass"));
		}
		#endregion
		#region main functions
		///<summary>
		///Appends the specified MoveData to the moves to be made by this sequence.
		///Is not affected by the UserEntered property.
		///</summary>
		///<param name="moveData">The LinearMoveData to append to the list of moves.</param>
		public override void AddMove(MoveData moveData)
		{
			if (moveData is LinearMoveData)
			{
				// The move is added before the handlers are attached and before the recalculation,
				// so the totals include it.
				this.Nodes.Add(moveData);
				LinearMoveData move = moveData as LinearMoveData;
				
				move.SetParent(this);
				// Every move value that feeds a sequence total is wired to the matching
				// calculation. RemoveMove must detach the same set.
				move.TotalRmsForce.ValueChanged += new MethodInvoker(calculateTotalRmsForce);
				move.MaximumLinearSpeed.ValueChanged += new MethodInvoker(calculateMaximumLinearSpeed);
				move.MinimumBusVoltage.ValueChanged += new MethodInvoker(calculateMinimumBusVoltage);
				move.PeakAcceleration.ValueChanged += new MethodInvoker(calculatePeakAcceleration);
				move.PeakCurrent.ValueChanged += new MethodInvoker(calculatePeakCurrent);
				move.TotalMoveTime.ValueChanged += new MethodInvoker(calculateTotalSequenceTime);
				move.FinalCoilTemperature.ValueChanged += new MethodInvoker(calculateFinalCoilTemperature);
				move.LoadMass.ValueChanged += new MethodInvoker(calculateTotalMass);
				move.MotorValidChanged += new MethodInvoker(checkMotorValid);

				// Adding a move changes every aggregate, so all the calculations are run again at
				// once.
				if(this.sequencesChanged != null)
					this.sequencesChanged();
			}
			else
				throw new ArgumentException("Linear Sequences can only accept linear moves.");
		}

		///<summary>
		///Attempts to find and remove the specified MoveData from the moves to be made by this sequence.
		///</summary>
		///<param name="moveData">The LinearMoveData to remove</param>
		public override void RemoveMove(MoveData moveData)
		{
			if (moveData is LinearMoveData)
			{
				LinearMoveData move = moveData as LinearMoveData;
				
				// The handlers are detached before removal, so the removed move no longer drives
				// this sequence's calculations.
				move.SetParent(null);
				move.TotalRmsForce.ValueChanged -= new MethodInvoker(calculateTotalRmsForce);
				move.MaximumLinearSpeed.ValueChanged -= new MethodInvoker(calculateMaximumLinearSpeed);
				move.MinimumBusVoltage.ValueChanged -= new MethodInvoker(calculateMinimumBusVoltage);
				move.PeakAcceleration.ValueChanged -= new MethodInvoker(calculatePeakAcceleration);
				move.PeakCurrent.ValueChanged -= new MethodInvoker(calculatePeakCurrent);
				move.TotalMoveTime.ValueChanged -= new MethodInvoker(calculateTotalSequenceTime);
				move.FinalCoilTemperature.ValueChanged -= new MethodInvoker(calculateFinalCoilTemperature);
				move.LoadMass.ValueChanged -= new MethodInvoker(calculateTotalMass);
				move.MotorValidChanged -= new MethodInvoker(checkMotorValid);
				
				// Totals are recalculated after the move is gone, so it is excluded from them.
				this.Nodes.Remove(moveData);
				if (this.sequencesChanged != null)
					this.sequencesChanged();
			}
			else
				throw new ArgumentException("Linear Sequences can only accept linear moves.");
		}

		///<summary>
		///Generates a plot of position vs time for the specified movements.
		///</summary>
		///<param name="pointsPerMove">How many points (used for graph resolution) to use to calculate each move</param>
		///<param name="timeUnit">If left at the default of TimeUnits.NoValue, has no effect. Otherwise, serves as an override for the default time unit.</param>
		///<returns>The plot data as an animate-able plot data object</returns>
		public override MotorSizerPlotData GeneratePlot(int pointsPerMove, TimeUnit timeUnit)
		{
			List<MoveData> moves = this.Moves;
			LengthUnit[] distanceUnits = new LengthUnit[moves.Count];
			LengthUnit distanceUnit;
			SpeedUnit[] speedUnits = new SpeedUnit[moves.Count];
			SpeedUnit speedUnit;
			AccelerationUnit[] accelerationUnits = new AccelerationUnit[moves.Count];
			AccelerationUnit accelerationUnit;
			TimeUnit[] timeUnits = new TimeUnit[moves.Count];
			List<MotorSizerPlotData> plots = new List<MotorSizerPlotData>(moves.Count);

			for (int i = 0; i < moves.Count; i++)
			{
				LinearMoveData move = moves[i] as LinearMoveData;
				distanceUnits[i] = move.DistanceUnit;
				speedUnits[i] = move.SpeedUnit;
				accelerationUnits[i] = move.AccelerationUnit;
				timeUnits[i] = move.TimeUnit;
			}

			// One shared unit per quantity is picked from all the moves' units, so the joined
			// curves are on the same scale.
			distanceUnit = UnitConverter.GetExtremeUnit<LengthUnit>(Settings.Default.UseWhichUnitForPlots, distanceUnits);
			speedUnit = UnitConverter.GetExtremeUnit<SpeedUnit>(Settings.Default.UseWhichUnitForPlots, speedUnits);
			accelerationUnit = UnitConverter.GetExtremeUnit<AccelerationUnit>(Settings.Default.UseWhichUnitForPlots, accelerationUnits);

			// A negative time unit means there is no override, so the unit is chosen from the
			// moves just like the other axes.
			if (timeUnit < 0)
				timeUnit = UnitConverter.GetExtremeUnit<TimeUnit>(Settings.Default.UseWhichUnitForPlots, timeUnits);



			foreach (LinearMoveData move in this.Nodes)
			{
				plots.Add(move.GeneratePlot(pointsPerMove, distanceUnit, speedUnit, accelerationUnit, timeUnit));
			}

			// The buffer holds pointsPerMove points for each move, and the copy loop below fills
			// it in move order.
			MotorSizerPlotData plotData = new MotorSizerPlotData(pointsPerMove * moves.Count,
				distanceUnit, speedUnit, accelerationUnit, timeUnit);

			int copyLocation = 0;
			double distanceOffset = 0;
			double timeOffset = 0;

			foreach (MotorSizerPlotData plot in plots)
			{
				for (int i = 0; i < plot.TimeData.Length; i++)
				{
					plotData.DistanceData[copyLocation] = plot.DistanceData[i] + distanceOffset;
					plotData.SpeedData[copyLocation] = plot.SpeedData[i];
					plotData.AccelerationData[copyLocation] = plot.AccelerationData[i];
					plotData.TimeData[copyLocation] = plot.TimeData[i] + timeOffset;
					copyLocation++;
				}

				// Each move's plot starts at its own zero, so the last stored point becomes the
				// offset for the next move. For example, if move 1 ends at 0.2 s and 5 mm, move
				// 2's points are shifted by 0.2 s and 5 mm. Once the buffer is full, the offsets
				// stop being updated.
				if (copyLocation > 0 && copyLocation < plotData.TimeData.Length)
				{
					distanceOffset = plotData.DistanceData[copyLocation - 1];
					timeOffset = plotData.TimeData[copyLocation - 1];
				}
			}

			return plotData;
		}
		#endregion

		private void checkMotorValid()
		{
			string motorErrors;
			bool motorValid = this.ValidateMotor(this.currentMotor, out motorErrors);
			
			// The header is added only when there are sequence-level errors, so a valid sequence
			// keeps an empty string.
			if (motorErrors != "")
				motorErrors = "ERRORS FOR SEQUENCE:" + Environment.NewLine + motorErrors;

			foreach (LinearMoveData move in this.Nodes)
			{
				// Any single invalid move makes the whole sequence invalid, and its errors are
				// appended under its name.
				motorValid &= move.MotorValid;
				if (!move.MotorValid)
					motorErrors += Environment.NewLine + "ERRORS IN " + move.Name + ":" +
						Environment.NewLine + move.MotorErrors;
			}

			this.motorValid = motorValid;
			this.motorErrors = motorErrors;

			// The tree node turns red and its selection turns maroon while the motor is invalid.
			this.Override.NodeAppearance.ForeColor = this.motorValid ? Color.Black : Color.Red;
			this.Override.SelectedNodeAppearance.BackColor = this.motorValid ? 
				Color.FromKnownColor(KnownColor.Highlight) : Color.Maroon;

			OnPropertyChanged(new PropertyChangedEventArgs("MotorValid"));
		}
		
		///<summary>Returns true if the motor selection is valid</summary>
		public override bool ValidateMotor(MotorData motor)
		{
			return this.ValidateMotor(motor as LinearMotorData);
		}

		///<summary>Returns true if the motor is valid.</summary>
		///<param name="motor">The motor object to verify.</param>
		public bool ValidateMotor(LinearMotorData motor)
		{
			string result;
			bool motorOK = this.ValidateMotor(motor, out result);
			
			if (motorOK)
			{
				foreach (LinearMoveData move in this.Nodes)
				{
					motorOK &= move.ValidateMotor(motor);
					// This stops at the first move that rejects the motor, since the result can no
					// longer become true.
					if (!motorOK)
						break;
				}
			}

			return motorOK;
		}

		private bool ValidateMotor(LinearMotorData motor, out string errors)
		{
			bool motorOK = true;
			StringBuilder errorsBuilder = new StringBuilder();

			if (motor == null)
			{
				errorsBuilder.AppendLine("No Motor Set");
				motorOK = false;
			}
			else
			{
				// The stage in the table's first row is exempt from the default-motor check. Every
				// other stage must be paired with the motor named in its row.
				if (motor.Stage != null && motor.Stage != motor.Stage.Table.Rows[0])
				{
					if (motor.Motor == null || motor.Stage.Motor != motor.Motor.Name)
					{
						errorsBuilder.AppendLine("Selected motor is not the default motor for the stage");
						motorOK = false;
					}
				}
				// Warnings also clear motorOK, so a coil at 90 °C or more makes the motor invalid,
				// not just the 125 °C limit.
				if (this.finalCoilTemperature.BaseValue >= 125)
				{
					errorsBuilder.AppendLine("Coil temperature exceeds maximum rated value");
					motorOK = false;
				}
				else if (this.finalCoilTemperature.BaseValue >= 90)
				{
					errorsBuilder.AppendLine("Warning: Coil temperature is above 90°C");
					motorOK = false;
				}

				if (this.minimumBusVoltage.BaseValue >= 370)
				{
					errorsBuilder.AppendLine("Minimum bus voltage exceeds motor rating");
					motorOK = false;
				}

				// Anything at or over the rating is an error. Anything at or over 95% of the
				// rating is reported as a warning, but the warning still marks the motor invalid.
				if (this.totalRmsForce.BaseValue >= motor.ContinuousForce.BaseValue)
				{
					errorsBuilder.AppendLine("Continuous stall force exceeds motor rating");
					motorOK = false;
				}
				else if (this.totalRmsForce.BaseValue >= motor.ContinuousForce.BaseValue * 0.95)
				{
					errorsBuilder.AppendLine("Warning: continuous stall force is within 5% of rated value");
					motorOK = false;
				}
			}

			errors = errorsBuilder.ToString();
			return motorOK;
		}

		///<summary>Appends an XmlElement representing this object to the specified parent.</summary>
		///<returns>The XML element</returns>
		///<param name="parent">The XmlElement that will be the parent of the returned XmlElement</param>
		public override XmlElement ToXml(XmlElement parent)
		{
			XmlElement thisRoot = base.ToXml(parent);
			XmlDocument doc = thisRoot.OwnerDocument;
			XmlElement element = doc.CreateElement("Cooling");
			thisRoot.AppendChild(element);
			XmlAttribute attribute = doc.CreateAttribute("value");
			element.Attributes.Append(attribute);
			// Cooling is stored by enum name so that FromXml can read it back with Enum.Parse.
			attribute.InnerText = cooling.ToString();

			element = doc.CreateElement("Stage");
			thisRoot.AppendChild(element);
			attribute = doc.CreateAttribute("name");
			element.Attributes.Append(attribute);
			attribute.InnerText = this.currentMotor.StageName;

			element = doc.CreateElement("Motor");
			thisRoot.AppendChild(element);
			attribute = doc.CreateAttribute("name");
			element.Attributes.Append(attribute);
			attribute.InnerText = this.currentMotor.MotorName;

			return thisRoot;
		}

		///<summary>Initializes all values of this object based on the information in the supplied XmlElement</summary>
		///<param name="from">An XmlElement containing information about a LinearSequenceData object</param>
		///<param name="motorDataSet">The Motors object representing the database to use for motor and stage selection</param>
		public override void FromXml(XmlElement from, Motors motorDataSet)
		{
			// The base data is loaded first. Then the stage is set before the motor, and Cooling
			// is set through the property so that its change events fire.
			base.FromXml(from, motorDataSet);
			this.currentMotor.Stage = FindLinearStage(motorDataSet, from["Stage"].Attributes["name"].Value);
			this.currentMotor.Motor = FindLinearMotor(motorDataSet, from["Motor"].Attributes["name"].Value);
			// Enum.Parse throws if the saved name is not a Cooling member.
			this.Cooling = (Cooling)Enum.Parse(typeof(Cooling), from["Cooling"].Attributes["value"].Value);
		}

		///<summary>
		///Copies all inputs for this LinearSequenceData into the specified sequence,
		///also does a deep copy of the move data.
		///</summary>
		///<param name="destination">A LinearSequenceData object to copy this into</param>
		public override void CopyTo(MotorSizerTreeNode destination)
		{
			base.CopyTo(destination);
			// The destination must be a LinearSequenceData; any other node type throws on this
			// cast.
			LinearSequenceData dest = (LinearSequenceData)destination;
			dest.Cooling = this.cooling;
			// Stage and motor rows are assigned, not copied, so both sequences refer to the same
			// rows.
			dest.Motor.Stage = this.currentMotor.Stage;
			dest.Motor.Motor = this.currentMotor.Motor;
		}
		#endregion
	}
}
