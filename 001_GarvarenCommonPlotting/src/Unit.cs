using System;

namespace Garvaren.Common.Plotting
{
  /// <summary>
  /// Represents a unit of measure.
  /// </summary>
  public class Unit
  {
    /// <summary>
    /// The unit name.
    /// </summary>
    private string name;

    /// <summary>
    /// The conversion factor.
    /// </summary>
    private double conversionFactor;

    /// <summary>
    /// Initializes a new instance of the Unit class.
    /// </summary>
    /// <param name="name">The unit name.</param>
    /// <param name="conversionFactor">The conversion factor.</param>
    public Unit(string name, double conversionFactor)
    {
      // The name may be null, for example when a null string is converted.
      this.name = name;
      this.conversionFactor = conversionFactor;
    }

    /// <summary>
    /// Initializes a new instance of the Unit class.
    /// </summary>
    /// <param name="name">The unit name.</param>
    public Unit(string name) : this(name, 1.0)
    {
    }

    /// <summary>
    /// Initializes a new instance of the Unit class.
    /// </summary>
    public Unit() : this("", 1.0)
    {
    }

    /// <summary>
    /// Gets the unit name.
    /// </summary>
    public string Name
    {
      get { return this.name; }
    }

    /// <summary>
    /// Gets the conversion factor.
    /// </summary>
    public double ConversionFactor
    {
      get { return this.conversionFactor; }
    }

    /// <summary>
    /// Returns the unit name.
    /// </summary>
    /// <returns>The unit name.</returns>
    public override string ToString()
    {
      return this.name;
    }

    /// <summary>
    /// Converts a String to a Unit.
    /// </summary>
    public static implicit operator Unit(string name)
    {
      // Every converted string gets a factor of 1.0. It still equals, by name, any unit of that
      // name that has a different factor.
      return new Unit(name);
    }

    /// <summary>
    /// Converts a Unit to a String.
    /// </summary>
    public static implicit operator string(Unit unit)
    {
      // cast to null so we don't recursively execute
      return (unit == (Unit)null ? null : unit.ToString());
    }

    /// <summary>
    /// Determines whether the specified Object is equal to the current Object.
    /// </summary>
    /// <param name="obj">The Object to compare with the current Object.</param>
    /// <returns>true if the specified Object is equal to the current Object; otherwise, false.</returns>
    public override bool Equals(object obj)
    {
      // The conversion factor is not compared. Units with the same name and different factors are
      // equal.
      Unit unit = obj as Unit;
      // Casting null to Unit selects this class's == operator, which checks references before
      // calling Equals, so this comparison does not recurse.
      if (unit == (Unit)null)
      {
        // if not a Unit, we can just do a simple string compare
        return (obj is string && this.name == (string)obj);
      }

      // do Name compare
      return (this.name == unit.Name);
    }

    /// <summary>
    /// Returns the hash code for the Object.
    /// </summary>
    /// <returns>A 32-bit signed integer that is the hash code for the Object.</returns>
    public override int GetHashCode()
    {
      // The hash depends on the name alone, matching Equals. A Unit and a string with the same
      // name are equal and also get the same hash, because this is the string's own hash. A
      // null name hashes as 0.
      return this.Name == null ? 0 : this.Name.GetHashCode();
    }

    /// <summary>
    /// Determines whether the two instances are equal.
    /// </summary>
    /// <param name="a">The left Object.</param>
    /// <param name="b">The right Object.</param>
    /// <returns>true if the left-hand Object is equal to the right-hand Object; otherwise, false.</returns>
    public static bool operator ==(Unit a, Unit b)
    {
      // If both are null, or both are same instance, return true.
      if (object.ReferenceEquals(a, b))
        return true;

      // If one is null, but not both, return false.
      if (((object)a == null) || ((object)b == null))
        return false;

      // This is reached only when both operands are non-null and different instances.
      return a.Equals(b);
    }

    /// <summary>
    /// Determines whether the two instances are not equal.
    /// </summary>
    /// <param name="a">The left Object.</param>
    /// <param name="b">The right Object.</param>
    /// <returns>true if the left-hand Object is not equal to the right-hand Object; otherwise, false.</returns>
    public static bool operator !=(Unit a, Unit b)
    {
      return !(a == b);
    }
  }
}
