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
    public class BallScrewMoveData : MoveData
    {
        private UnitableEmptiableWithEvents<TimeUnit> accelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<TimeUnit> traverseTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<TimeUnit> decelerationTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<TimeUnit> dwellTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<MassUnit> loadMass = new UnitableEmptiableWithEvents<MassUnit>();
        private UnitableEmptiableWithEvents<AngleUnit> inclineAngle = new UnitableEmptiableWithEvents<AngleUnit>();
        private UnitableEmptiableWithEvents<LengthUnit> travelLength = new UnitableEmptiableWithEvents<LengthUnit>();
        private UnitableEmptiableWithEvents<ForceUnit> thrustForce = new UnitableEmptiableWithEvents<ForceUnit>();

        private UnitableEmptiableWithEvents<TimeUnit> totalMoveTime = new UnitableEmptiableWithEvents<TimeUnit>();
        private UnitableEmptiableWithEvents<PercentUnit> dutyCycle = new UnitableEmptiableWithEvents<PercentUnit>();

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

        public static double RmsCalculator(BallScrewMoveData[] ballScrewDatas)
        {
            double totalTime = double.NaN;
            double allTorquesSquared = 0;

            foreach (var ballScrewData in ballScrewDatas)
            {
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
            // With no parent, a fresh empty value is returned on each call, so changes made to it
            // are not kept.
            get { return Parent != null ? Parent.TotalRmsTorque : new UnitableEmptiableWithEvents<TorqueUnit>(); }
        }

        /// <summary>
        /// This hides the base Parent. It returns null when the base parent is not a
        /// BallScrewSequenceData.
        /// </summary>
        public new BallScrewSequenceData Parent { get { return base.Parent as BallScrewSequenceData; } }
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
        /// <summary>
        /// The setter raises both notifications on every assignment, even when the value is
        /// unchanged.
        /// </summary>
        public AccelerationProfile AccelerationProfile
        {
            get
            {
                return this.accelerationProfile;
            }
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
        /// The move is added to the container before its fields are initialised.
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
        /// This recreates every value object, sets the default inputs, and marks only the eight
        /// input quantities as user-enterable. The derived quantities remain computed-only.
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
			// Dwell torque starts at 0 instead of empty, so it has a value before any calculation
			// runs.
			totalDwellTorque = new UnitableEmptiableWithEvents<TorqueUnit>(0);
			totalRmsTorque = new UnitableEmptiableWithEvents<TorqueUnit>();
			peakCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
			rmsCurrent = new UnitableEmptiableWithEvents<CurrentUnit>();
			finalCoilTemperature = new UnitableEmptiableWithEvents<TemperatureUnit>();
			minimumBusVoltage = new UnitableEmptiableWithEvents<VoltageUnit>();
			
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

            this.accelerationTime.ValueChanged += this.calculateDutyCycle;
            this.traverseTime.ValueChanged += this.calculateDutyCycle;
            this.decelerationTime.ValueChanged += this.calculateDutyCycle;
            this.totalMoveTime.ValueChanged += this.calculateDutyCycle;

            this.accelerationTime.UserValue = 250;
            this.traverseTime.UserValue = 1000;
            this.decelerationTime.UserValue = 250;
            this.dwellTime.UserValue = 1000;

            this.loadMass.UserValue = 0.25;
            this.inclineAngle.UserValue = 0;
            this.travelLength.UserValue = 100;
            this.thrustForce.UserValue = 0;

            accelerationTime.UserEnterable = true;
            this.traverseTime.UserEnterable = true;
            this.decelerationTime.UserEnterable = true;
            this.dwellTime.UserEnterable = true;

            this.loadMass.UserEnterable = true;
            this.inclineAngle.UserEnterable = true;
            this.travelLength.UserEnterable = true;
            this.thrustForce.UserEnterable = true;
        }

       private MethodInvoker parentChanged;
        BallScrewSequenceData previousParent;
        /// <summary>
        /// Passing a non-null parent first calls this method with null, which clears any previous
        /// parent. When a parent is being replaced, parentChanged therefore fires twice, once for
        /// the clear and once for the new parent. When there was no previous parent it fires once.
        /// Passing null when there is no parent does nothing.
        /// </summary>
        public void SetParent(BallScrewSequenceData ballScrewSequenceData)
        {
            if(ballScrewSequenceData != null)
            {
                SetParent(null);                
                previousParent = ballScrewSequenceData;
                if (parentChanged != null)
                    parentChanged();
            }
            else if(previousParent != null)
            {
                previousParent = null;
                if (parentChanged != null)
                    parentChanged();
            }
        }

        private void calculateTotalMoveTime()
        {
            // A user-entered total is never overwritten. The sum is computed only when all four
            // phase times have values.
            if (!this.totalMoveTime.UserEntered)
            {
                if (accelerationTime.HasValue && traverseTime.HasValue && decelerationTime.HasValue && dwellTime.HasValue)
                {
                    // With the defaults, 250 + 1000 + 250 + 1000 gives 2500.
                    this.totalMoveTime.BaseValue = (this.accelerationTime + this.traverseTime + this.decelerationTime + this.dwellTime).BaseValue;
                    OnPropertyChanged(new PropertyChangedEventArgs("TotalMoveTime"));
                }
            }
        }
        private void calculateDutyCycle()
        {
            if (!this.dutyCycle.UserEntered)
            {
                if (this.accelerationTime.HasValue && this.traverseTime.HasValue && this.decelerationTime.HasValue && this.totalMoveTime.HasValue)
                {
                    // The duty cycle is the moving time divided by the whole cycle, stored as a
                    // fraction. With the defaults, 1500 / 2500 gives 0.6. A total of zero would
                    // divide by zero.
                    this.dutyCycle.BaseValue = (this.accelerationTime + this.traverseTime + this.decelerationTime).BaseValue / this.totalMoveTime.BaseValue;
                    OnPropertyChanged(new PropertyChangedEventArgs("DutyCycle"));
                }
            }
        }
        #endregion

        #region Plotting

        public override MotorSizerPlotData GeneratePlot(int points, object distanceUnit, object speedUnit, object accelerationUnit, object timeUnit)
        {
            return GeneratePlot(points);
        }
        /// <summary>
        /// Any call to this throws. The overload that takes units forwards here and ignores its
        /// unit arguments.
        /// </summary>
        public override MotorSizerPlotData GeneratePlot(int points)
        {
            throw new NotImplementedException("Ballscrew plot is not implemented");
        }


        #endregion
        
        #region Motor functions

        /// <summary>
        /// Parent is dereferenced without a null check, so this runs only while the move belongs to
        /// a sequence. The tree node colours show the result: red text and a maroon selection mark
        /// an invalid move.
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
            // The "as" cast gives null for any motor that is not a BallScrewMotorData. Such a
            // motor is reported as "No Motor Set".
            return ValidateMotor(motor as BallScrewMotorData);
        }
        public bool ValidateMotor(BallScrewMotorData motor)
        {
            string errors;
            return ValidateMotor(motor, out errors);
        }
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
                // The three temperature checks are an else-if chain, so at most one temperature
                // message is produced and the highest threshold wins. For example, a coil at 130
                // reports only the rated-value message, and a coil at 95 reports only the 90
                // warning. The warnings also set motorValid to false, so a warning marks the move
                // invalid just like an error does.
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

                // The bus voltage check is separate from the temperature chain. A move can
                // therefore collect both a temperature message and a voltage message.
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

        public override MoveData Clone()
        {
            var newMove = new BallScrewMoveData(Name);

            foreach (var unitableProperty in this.GetType().GetProperties())
            {
                if (unitableProperty.PropertyType == typeof(IUnitableEmptiableWithEvents))
                {
                    var cloneUnitableProperty = unitableProperty.GetValue(newMove, null) as IUnitableEmptiableWithEvents;
                    var thisUnitableProperty = unitableProperty.GetValue(this, null) as IUnitableEmptiableWithEvents;

                    // Only user-enterable values and their UserEntered flags are copied. Derived
                    // values are left for the new move to recompute, while the display unit is
                    // always copied.
                    if (thisUnitableProperty.UserEnterable)
                    {
                        cloneUnitableProperty.BaseValue = thisUnitableProperty.BaseValue;
                        cloneUnitableProperty.UserEntered = thisUnitableProperty.UserEntered;
                    }

                    cloneUnitableProperty.Unit = thisUnitableProperty.Unit;
                }
            }
            // The profile is set through the property, so the clone raises its change events.
            newMove.AccelerationProfile = this.AccelerationProfile;
            newMove.Comment = this.Comment;

            return newMove;
        }

        public override XmlElement ToXml(System.Xml.XmlElement parent)
        {
            XmlElement data = base.ToXml(parent);
            XmlDocument doc = data.OwnerDocument;

            XmlElement accelerationProf = doc.CreateElement("AccelerationProfile");
            data.AppendChild(accelerationProf);

            XmlAttribute attribute;

            attribute = doc.CreateAttribute("value");
            accelerationProf.Attributes.Append(attribute);
            // The enum member name is written, and FromXml parses it back by name. Renaming a
            // member therefore breaks files that were already saved.
            attribute.InnerText = accelerationProfile.ToString();

            return data;
        }

        public override void FromXml(XmlElement from, Motors motorDataSet)
        {
            // This assigns the field directly, so no property-changed or profile-changed events
            // fire during loading. The stored text must match an enum member name exactly, or
            // Enum.Parse throws. If the AccelerationProfile element is missing, the indexer
            // returns null and the lookup throws.
            this.accelerationProfile = (AccelerationProfile)Enum.Parse(typeof(AccelerationProfile), from["AccelerationProfile"].Attributes["value"].Value);
            base.FromXml(from, motorDataSet);
        }

        public override void CopyTo(MotorSizerTreeNode destination)
        {
            base.CopyTo(destination);
            // This cast throws if the destination is not a BallScrewMoveData.
            var destinationMotor = (BallScrewMoveData)destination;
            destinationMotor.AccelerationProfile = accelerationProfile;
        }
        #endregion
    }
}
