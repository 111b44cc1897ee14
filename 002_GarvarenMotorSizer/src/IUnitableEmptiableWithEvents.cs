using System;
using System.Windows.Forms;
using System.Xml;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Represents a value which may or may not actually be set.  Provides some wrapper functions on type IEmptiable and IUnitable
	/// as well as some functions to make life easier
	/// </summary>
	public interface IUnitableEmptiableWithEvents
	{
		/// <summary>
		/// The User values are what was typed in the chosen unit. The plain and Base values are the
		/// displayed and SI forms.
		/// </summary>
		double UserValue { get; set; }
		double UserBaseValue { get; set; }
		bool UserEnterable { get; set; }
		bool UserEntered { get; set; }
		double Value { get; set; }
		double BaseValue { get; set; }
		/// <summary>
		/// Unit holds the enum member of UnitType as an int, so it must be a valid value of that
		/// enum.
		/// </summary>
		int Unit { get; set; }
		/// <summary>
		/// return the Type describing the units allowed for this empty-unitable, as the value of its StandardUnit variable.
		/// </summary>
		Type UnitType { get; }
		/// <summary>
		/// This is raised when the value changes, so listeners can recompute dependent values.
		/// </summary>
		event MethodInvoker ValueChanged;
		/// <summary>
		/// ToXml writes under the given parent element, and FromXml reads back from a single
		/// element.
		/// </summary>
		void ToXml( XmlElement parent );
		void FromXml( XmlElement value );
		string ToString( string format );
	}
}
