/*
 * Extends the evented quantity with an empty state and a record of user entry. Any write to Value
 * or BaseValue marks it as having a value. The HasValue setter and the User* setters also mark it
 * as user-entered. The parameterless and handler-only constructors start empty. Through the
 * non-generic interface it exposes the unit as an int along with its enum type, and it saves and
 * restores its value and unit as XML attributes.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Xml;

#endregion

namespace Garvaren.MotorSizer
{
    public class UnitableEmptiableWithEvents<TUnitCategory> : UnitableWithEvents<TUnitCategory>, IUnitableEmptiableWithEvents
    {
        #region Fields
        /// <summary>
        /// Clearing this flag leaves the stored number as it is, and only the flag reports the
        /// quantity as empty.
        /// </summary>
        bool hasValue;
        bool userEntered;
        bool userEnterable;
        #endregion

        #region Constructors
        public UnitableEmptiableWithEvents()
        {
        }
        /// <summary>
        /// The base constructor writes the field directly and bypasses the Value setters, so the
        /// flag has to be set here.
        /// </summary>
        public UnitableEmptiableWithEvents(double value)
            : base(value)
        {
            hasValue = true;
        }
        public UnitableEmptiableWithEvents(double value, TUnitCategory unit)
            : base(value, unit)
        {
            hasValue = true;
        }
        /// <summary>
        /// Copies the value in the source's unit, so the copy holds the same base quantity. The
        /// copy is marked as having a value even when the source is empty, and its user-entered
        /// flag starts false.
        /// </summary>
        public UnitableEmptiableWithEvents(UnitableEmptiableWithEvents<TUnitCategory> copyFrom)
            : base(copyFrom.Value, copyFrom.Unit)
        {
            hasValue = true;
        }
        public UnitableEmptiableWithEvents(MethodInvoker valueChangedEventHandler)
            : base(valueChangedEventHandler)
        {
        }
        public UnitableEmptiableWithEvents(double value, MethodInvoker valueChangedEventHandler)
            : base(value, valueChangedEventHandler)
        {
            hasValue = true;
        }
        public UnitableEmptiableWithEvents(double value, TUnitCategory unit, MethodInvoker valueChangedEventHandler)
            : base(value, unit, valueChangedEventHandler)
        {
            hasValue = true;
        }
        #endregion

        #region Properties
        public bool HasValue
        {
            get { return hasValue; }
            // Any set, even to true, counts as a user entry.
            set
            {
                userEntered = true;
                hasValue = value;
            }
        }
        public bool UserEntered
        {
            get { return userEntered; }
            set { userEntered = value; }
        }
        public double UserValue
        {
            get
            {
                return this.Value;
            }
            // Goes through Value, which also sets hasValue and may raise ValueChanged.
            set
            {
                userEntered = true;
                this.Value = value;
            }
        }
        public double UserBaseValue
        {
            get
            {
                return this.BaseValue;
            }
            set
            {
                userEntered = true;
                hasValue = true;
                this.BaseValue = value;
            }
        }
        public override double Value
        {
            get
            {
                return base.Value;
            }
            // The flag is set before the base setter raises ValueChanged, so handlers already see
            // HasValue as true.
            set
            {
                hasValue = true;
                base.Value = value;
            }
        }
        public override double BaseValue
        {
            get
            {
                return base.BaseValue;
            }
            // Same order as Value: the flag is set before any event fires.
            set
            {
                hasValue = true;
                base.BaseValue = value;
            }
        }
        public bool UserEnterable
        {
            get { return userEnterable; }
            set { userEnterable = value; }
        }
        #endregion

        #region IUnitableEmptiableWithEvents Members
        /// <summary>
        /// Lets non-generic callers read and set the unit as its integer value.
        /// </summary>
        int IUnitableEmptiableWithEvents.Unit
        {
            get { return Convert.ToInt32(unit); }
            set { this.Unit = (TUnitCategory)Enum.ToObject(typeof(TUnitCategory), value); }
        }
        System.Type IUnitableEmptiableWithEvents.UnitType
        {
            get { return typeof(TUnitCategory);}
        }
        /// <summary>
        /// Writes the value in its current unit using the R format so Double.Parse gives back the
        /// same number. The unit is written as its enum member name.
        /// </summary>
        void IUnitableEmptiableWithEvents.ToXml(XmlElement node)
        {
            XmlDocument doc = node.OwnerDocument;

            XmlAttribute valueAttribute = doc.CreateAttribute("value");
            node.Attributes.Append(valueAttribute);
            XmlAttribute unitAttribute = doc.CreateAttribute("unit");
            node.Attributes.Append(unitAttribute);

            valueAttribute.InnerText = string.Format("{0:R}", Value);
            unitAttribute.Value = Unit.ToString();
        }
        /// <summary>
        /// The unit must be restored first, because UserValue converts the number from the current
        /// unit. This marks the quantity as user-entered and having a value, and may raise
        /// ValueChanged.
        /// </summary>
        void IUnitableEmptiableWithEvents.FromXml(XmlElement node)
        {
            this.Unit = (TUnitCategory)Enum.Parse( ((IUnitableEmptiableWithEvents)this).UnitType, node.Attributes["unit"].Value);
            this.UserValue = Double.Parse(node.Attributes["value"].Value);
        }
        #endregion
    }
}
