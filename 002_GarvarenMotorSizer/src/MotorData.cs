using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Reflection;

namespace Garvaren.MotorSizer
{
    /// <summary>
    /// This is the one and only place that contains data about the current project being edited.  This
    /// class contains all the working specifics that is being modified by the user.
    /// </summary>
    public abstract class MotorData : IComponent, INotifyPropertyChanged
    {
        private ISite site;
        /// <summary>
        /// Invoked after the Stage PropertyChanged event has been raised, and only when the Stage
        /// setter sees a different reference.
        /// </summary>
        protected MethodInvoker currentStageChanged = null;
        /// <summary>
        /// This is the current stage that is being tested.
        /// </summary>
        protected DataRow currentStage = null;
        protected MethodInvoker currentMotorChanged = null;
        /// <summary>
        /// This is the current motor that is being tested.
        /// </summary>
        protected DataRow currentMotor = null;
        protected MethodInvoker coolingChanged = null;
        /// <summary>
        /// This is the current cooling being assessed
        /// </summary>
        protected Cooling cooling = Cooling.NoCooling;
        /// <summary>
        /// This is the kind of movement of the project (linear, rotary or ball screw).
        /// </summary>
        protected MovementType movementType = MovementType.Linear;

        /// <summary>
        /// This is the mass of the stage being worked with.
        /// </summary>
        protected UnitableEmptiableWithEvents<MassUnit> stageMass = new UnitableEmptiableWithEvents<MassUnit>();

        public MotorData(System.ComponentModel.IContainer container)
        {
            // Registers this instance with the given container. A null container throws
            // NullReferenceException.
            container.Add(this);
        }

        public MotorData()
        {
        }

        /// <summary>
        /// The other constructors leave the movement type at its Linear default.
        /// </summary>
        public MotorData(MovementType movementType)
        {
            this.movementType = movementType;
        }

        #region IComponent Members

        ISite IComponent.Site
        {
            get
            {
                return this.site;
            }
            set
            {
                this.site = value;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// This allows us to get and set the current stage that
        /// is being tested.  The value must be either a null value
        /// or one of the stage values.  If the value is null (nothing),
        /// a null value is saved in the current stage - null is a legal
        /// value.  If a stage value is passed in, it is checked to make
        /// sure that it is a linear stage row for linear projects, a rotary
        /// stage row for rotary projects and a ball screw stage row for
        /// ball screw projects, otherwise a null value is saved.
        /// </summary>
        public DataRow Stage
        {
            get
            {
                return this.currentStage;
            }
            set
            {
                // The same reference returns with no notification. Any other value raises both
                // notifications, including a row of the wrong kind that ends up stored as null.
                if (this.currentStage != value)
                {
                    // A null value fails every "is" test, so null and unsuitable rows both store
                    // null. For example, a LinearStageRow given to a rotary project leaves Stage
                    // null.
                    if ((this.movementType == MovementType.Linear && !(value is Motors.LinearStageRow))
                        || (this.movementType == MovementType.Rotary && !(value is Motors.RotaryStageRow) || this.movementType == MovementType.BallScrew && !(value is Motors.BallScrewStageRow)))
                    {
                        this.currentStage = null;
                    }
                    else
                    {
                        this.currentStage = value;
                    }
                    // PropertyChanged is raised before the currentStageChanged callback, so the
                    // callback runs after the event handlers.
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Stage"));
                    if (this.currentStageChanged != null)
                    {
                        this.currentStageChanged();
                    }
                }
            }
        }

        /// <summary>
        /// This allows us to get and set the current motor that
        /// is being tested.  The value must be either a null value
        /// or one of the motor values.  If the value is null (nothing),
        /// a null value is saved in the current motor - null is a legal
        /// value.  If a motor value is passed in, it is checked to make
        /// sure that it is a linear motor row for linear projects and a
        /// rotary motor row for all other projects, otherwise a null
        /// value is saved.
        /// </summary>
        public DataRow Motor
        {
            get
            {
                return this.currentMotor;
            }
            set
            {
                if (this.currentMotor != value)
                {
                    // Rotary and BallScrew projects both take a RotaryRow motor, while Linear
                    // projects take a LinearRow.
                    if (this.movementType == MovementType.Linear && !(value is Motors.LinearRow)
                        || this.movementType != MovementType.Linear && !(value is Motors.RotaryRow))
                    {
                        this.currentMotor = null;
                    }
                    else
                    {
                        this.currentMotor = value;
                    }
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Motor"));
                    if (this.currentMotorChanged != null)
                    {
                        this.currentMotorChanged();
                    }
                }
            }
        }

        /// <summary>
        /// This allows us to get and set the current cooling values that
        /// are being tested.
        /// </summary>
        public Cooling Cooling
        {
            get
            {
                return this.cooling;
            }
            set
            {
                if (this.cooling != value)
                {
                    this.cooling = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Cooling"));
                    if (this.coolingChanged != null)
                    {
                        this.coolingChanged();
                    }
                }
            }
        }

        /// <summary>
        /// This determines if we are a linear project or
        /// a rotary project.  This also resets all the
        /// stages and motors as inapplicable for the
        /// given type of project.  If the current Motor or
        /// Stage does not suit the movement type, it is
        /// reset to null (nothing).
        /// </summary>
        public MovementType MovementType
        {
            get
            {
                return this.movementType;
            }
            set
            {
                // There is no equality check, so PropertyChanged fires on every set. It fires
                // before the stage and motor are checked, so its handlers still see the old Stage
                // and Motor.
                this.movementType = value;
                this.OnPropertyChanged(new PropertyChangedEventArgs("MovementType"));
                if ((this.movementType == MovementType.Linear && !(currentStage is Motors.LinearStageRow))
                    || (this.movementType == MovementType.Rotary && !(currentStage is Motors.RotaryStageRow))
                    || (this.movementType == MovementType.BallScrew && !(currentStage is Motors.BallScrewStageRow)))
                {
                    // Goes through the Stage setter so that its notifications fire. If the current
                    // stage is already null, the setter returns without raising anything.
                    this.Stage = null;
                }
                if ((this.movementType == MovementType.Linear && !(currentMotor is Motors.LinearRow))
                    || (this.movementType != MovementType.Linear && !(currentMotor is Motors.RotaryRow)))
                {
                    // Goes through the Motor setter for the same reason. An unsuitable motor is
                    // cleared after the stage.
                    this.Motor = null;
                }
            }
        }

        /// <summary>
        /// This is mass of the stage being worked with.
        /// </summary>
        public UnitableEmptiableWithEvents<MassUnit> StageMass
        {
            get
            {
                return this.stageMass;
            }
        }

        public string StageName
        {
            get
            {
                // Returns an empty string rather than null when no stage is selected.
                if (this.currentStage == null)
                {
                    return "";
                }
                else
                {
                    // The cast expects the Name column to hold a string.
                    return (string)this.currentStage["Name"];
                }
            }
        }

        public string MotorName
        {
            get
            {
                if (this.currentMotor == null)
                {
                    return "";
                }
                else
                {
                    return (string)this.currentMotor["Name"];
                }
            }
        }


        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is fired if the object is disposed.
        /// </summary>
        event EventHandler IComponent.Disposed
        {
            add
            {
                disposed += value;
            }
            remove
            {
                disposed -= value;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Only notifies Disposed subscribers and clears no state of its own.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (disposed != null)
                disposed(this, new EventArgs());
        }

        /// <summary>
        /// Events are raised with this instance as the sender.
        /// </summary>
        protected void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        #endregion

        #region Private Vars

        private EventHandler disposed;

        #endregion

    }
}
