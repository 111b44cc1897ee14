/*
 * Adds a ValueChanged notification to the unit quantity. Each set of Value or BaseValue raises it
 * after the number is stored, unless ThrowEvents is false. Changing Unit alone raises nothing.
 * Constructors can attach one handler.
 */
#region Using directives

using System.Windows.Forms;
#endregion

namespace Garvaren.MotorSizer
{
    public class UnitableWithEvents<TUnitCategory> : Unitable<TUnitCategory>
    {
        #region Events
        //
        // change event
        //
        event MethodInvoker onValueChange;
        public event MethodInvoker ValueChanged
        {
            add
            {
                onValueChange += value;
            }
            remove
            {
                // A profile hooks a list of its handlers at once. Under Mono, taking a list out of
                // a longer one leaves a list of one whose handler can no longer be taken out, so
                // each handler is taken out alone.
                foreach (MethodInvoker handler in value.GetInvocationList())
                {
                    onValueChange -= handler;
                }
            }
        }
        #endregion

        #region Fields
        //
        // variable indicating whether or not to throw an event
        //
        bool throwEvents;
        #endregion

        #region Constructors
        /// <summary>
        /// Each constructor turns events on in its body. Until then the flag is false, so values
        /// set by base constructors raise nothing.
        /// </summary>
        public UnitableWithEvents()
        {
            this.throwEvents = true;
        }
        public UnitableWithEvents(double value)
            : base(value)
        {
            this.throwEvents = true;
        }
        public UnitableWithEvents(double value, TUnitCategory unit)
            : base(value, unit)
        {
            this.throwEvents = true;
        }
        /// <summary>
        /// The handler is attached after the base constructor, so it is not called for the initial
        /// value.
        /// </summary>
        public UnitableWithEvents(MethodInvoker valueChangedEventHandler)
        {
            this.ValueChanged += valueChangedEventHandler;
            this.throwEvents = true;
        }
        public UnitableWithEvents(double value, MethodInvoker valueChangedEventHandler)
            : base(value)
        {
            this.ValueChanged += valueChangedEventHandler;
            this.throwEvents = true;
        }
        public UnitableWithEvents(double value, TUnitCategory unit, MethodInvoker valueChangedEventHandler)
            : base(value, unit)
        {
            this.ValueChanged += valueChangedEventHandler;
            this.throwEvents = true;
        }
        #endregion
        #region Properties
        /// <summary>
        /// Turning events back on does not raise a notification for changes made while they were
        /// off.
        /// </summary>
        public bool ThrowEvents
        {
            get { return throwEvents; }
            set { throwEvents = value; }
        }
        public override double Value
        {
            get
            {
                return base.Value;
            }
            // The event fires after the store, so handlers read the new value.
            set
            {
                base.Value = value;
                if (throwEvents && onValueChange != null)
                    onValueChange();
            }
        }
        /// <summary>
        /// Same pattern as Value, for writes that are already in base units.
        /// </summary>
        public override double BaseValue
        {
            get
            {
                return base.BaseValue;
            }
            set
            {
                base.BaseValue = value;
                if (throwEvents && onValueChange != null)
                    onValueChange();
            }
        }
        #endregion

    }
}
