/*
 * Attribute placed on a unit enum member that gives a short label, which Unitable.ToString appends
 * after the number, and a longer full name.
 */
#region Using directives

using System;

#endregion

namespace Garvaren.MotorSizer
{
	public class NamesAttribute : Attribute
	{
		#region Instance variables
		string shortName;
		string fullName;
		#endregion

		#region Constructor
		/// <summary>
		/// With only one argument, FullName takes a copy of the short name.
		/// </summary>
		public NamesAttribute(string shortName)
		{
			this.shortName = shortName;
			this.fullName = shortName;
		}
		public NamesAttribute(string shortName, string fullName)
		{
			this.shortName = shortName;
			this.fullName = fullName;
		}
		#endregion

		#region Public Properties
		public string ShortName
		{
			get
			{
				return shortName;
			}
		}
		public string FullName
		{
			get
			{
				return fullName;
			}
		}
		#endregion
	}
}
