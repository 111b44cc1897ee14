using System.Collections.Generic;
using System.Reflection;
using System.Xml;
using System.Windows.Forms;
using System;
using System.IO;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using System.Diagnostics.CodeAnalysis;

namespace Garvaren.MotorSizer
{
    /// <summary>
    /// Helper class for Motor Sizer 
    /// </summary>
    public static class Utilities
    {
        #region variables
        /// <summary>
        /// Assembly definition version date
        /// </summary>
        private static DateTime dataVersion;
        #endregion variables

        #region functions
        #region serialization
        /// <summary>
        /// Saves MotorSizerTreeNode as XML
        /// </summary>
        /// <param name="obj">the object to serialize</param>
        /// <param name="parent">parent XML node</param>
        /// <returns>The XML node created for this object</returns>
        public static XmlElement ToXml(MotorSizerTreeNode obj, XmlElement parent)
        {
            XmlDocument doc = parent.OwnerDocument;

            // The element is named after the runtime type, so renaming a MotorSizerTreeNode
            // subclass changes the tag in files saved after the rename.
            XmlElement xmlObject = doc.CreateElement(obj.GetType().Name);
            parent.AppendChild(xmlObject);
            XmlAttribute name = doc.CreateAttribute("name");
            xmlObject.Attributes.Append(name);
            name.Value = obj.Name;

            XmlElement comment = doc.CreateElement("Comment");
            xmlObject.AppendChild(comment);
            comment.InnerText = obj.Comment;

            // DeclaredOnly means only properties declared on the runtime type are saved.
            // Properties inherited from a base class are skipped here, but FromXml loads inherited
            // ones too.
            foreach (PropertyInfo property in obj.GetType().GetProperties(
                BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
            {
                // The match is by full type name, so a property typed as any interface or class
                // that implements IUnitableEmptiableWithEvents is included. A property that is
                // null is still matched, and the call on it fails.
                if (property.PropertyType.FindInterfaces((Type t, object interfaceType) =>
                    { return t.FullName.Equals((interfaceType as Type).FullName); },
                    typeof(IUnitableEmptiableWithEvents)).Length > 0)
                {
                    IUnitableEmptiableWithEvents value = property.GetValue(obj, null) as IUnitableEmptiableWithEvents;
                    // Only values the user entered are written. Values left empty or computed get
                    // no element, so on load FromXml finds no child and leaves them as they are.
                    if (value.UserEntered)
                    {
                        PropertyToXml(property.Name, value, xmlObject);
                    }
                }
            }

            return xmlObject;
        }

        /// <summary>
        /// Serializes an object that supports IUnitableEmptiableWithEvents as XML
        /// </summary>
        /// <param name="name">Name of property</param>
        /// <param name="value">property value</param>
        /// <param name="parent">parent XML node</param>
        /// <returns>XML node containing the serialized property</returns>
        private static XmlElement PropertyToXml(string name, IUnitableEmptiableWithEvents value, XmlElement parent)
        {
            XmlDocument doc = parent.OwnerDocument;

            XmlElement xmlProperty = doc.CreateElement(name);
            parent.AppendChild(xmlProperty);

            value.ToXml(xmlProperty);
            return xmlProperty;
        }

        /// <summary>
        /// Loads this object from saved XML data
        /// </summary>
        /// <param name="from">XML to serialize from</param>
        /// <param name="obj">the object to load into</param>
        public static void FromXml(XmlElement from, MotorSizerTreeNode obj)
        {
            // All public properties are read here, including inherited ones, so a saved file can
            // fill in more than ToXml wrote.
            foreach (PropertyInfo property in obj.GetType().GetProperties())
            {
                if (property.PropertyType.FindInterfaces((Type t, object interfaceType) =>
                    { return t.FullName.Equals((interfaceType as Type).FullName); },
                    typeof(IUnitableEmptiableWithEvents)).Length > 0)
                {
                    // SelectSingleNode treats the property name as an XPath relative to this
                    // element. It finds the child that PropertyToXml wrote under the same name.
                    XmlElement propertyData = from.SelectSingleNode(property.Name) as XmlElement;
                    if (propertyData != null)
                    {
                        (property.GetValue(obj, null) as
                            IUnitableEmptiableWithEvents).FromXml(propertyData);
                    }
                }
            }
            // Name and Comment are read after the properties. FromXml throws if the element has no
            // "name" attribute or no Comment child, and in that case the properties have already
            // been loaded into obj.
            obj.Name = from.Attributes["name"].InnerText;
            obj.Comment = from["Comment"].InnerText;
        }

        /// <summary>
        /// Deserializes an object that supports Unitable as XML
        /// </summary>
        /// <param name="property">XML node containing the property</param>
        /// <param name="value">property value</param>
        private static void PropertyFromXml(XmlElement property, IUnitableEmptiableWithEvents value)
        {
            value.FromXml(property);
        }
        #endregion serialization

        #region properties

        /// <summary>
        /// Where this app looks for data
        /// * Data directory is taken from the AppDomain if it was set there
        /// * Otherwise the application startup path is used
        /// </summary>
        public static string DataDirectory
        {
            get
            {
                // A value set in the AppDomain under "DataDirectory" takes priority. The cast
                // throws if that value is not a string.
                string directory = (string)AppDomain.CurrentDomain.GetData("DataDirectory");
                if (directory != null)
                {
                    return directory;
                }

                return Application.StartupPath;
            }
        }

        /// <summary>
        /// Defines the user data directory and creates it if it doesn't already exist
        /// </summary>
        public static string UserDataDirectory
        {
            get
            {
                // The path is resolved under the user's Documents folder on every read. Directory
                // creation runs each time the folder is missing, and any IO failure surfaces to
                // the caller.
                string directory = Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                    "Garvaren\\MotorSizer");
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                return directory;
            }
        }

        /// <summary>
        /// The version of Motor Sizer as string
        /// </summary>
        public static string Version
        {
            get
            {
                // string format: vMajor.Minor.Patch.Build
                // "3" tells it to format as "Major.Minor.Patch" and omit Build
                return Assembly.GetCallingAssembly().GetName().Version.ToString(3);
            }
        }

        /// <summary>
        /// The date of the entity definition data
        /// </summary>
        public static DateTime DataVersion
        {
            get { return dataVersion; }
            internal set { dataVersion = value; }
        }

        /// <summary>
        /// String version of a Cooling value
        /// </summary>
        /// <param name="cooling">Cooling value</param>
        /// <returns>For example: Cooling.Vacuum -> "Vacuum"</returns>
        public static string CoolingString(Cooling cooling)
        {
            switch (cooling)
            {
                case Cooling.NoCooling:
                    return "No Cooling";
                case Cooling._10PSI:
                    return "10 PSI";
                case Cooling._20PSI:
                    return "20 PSI";
                case Cooling._40PSI:
                    return "40 PSI";
                case Cooling.Vacuum:
                    return "Vacuum";
                // This covers Cooling values with no case above. Each new enum member needs a case
                // here, or CoolingStrings lists it as "ERROR".
                default:
                    return "ERROR";
            }
        }

        /// <summary>
        /// string versions of a Cooling value for all Cooling types
        /// </summary>
        /// <returns>For example [Cooling._10PSI, "10 PSI"], [Cooling.Vacuum, "Vacuum"]</returns>
        public static List<KeyValuePair<Cooling, string>> CoolingStrings()
        {
            List<KeyValuePair<Cooling, string>> list = new List<KeyValuePair<Cooling, string>>();

            // Every enum member is listed in declaration order, so adding a member to Cooling adds
            // an entry here.
            foreach (Cooling cooling in Enum.GetValues(typeof(Cooling)))
            {
                list.Add(new KeyValuePair<Cooling, string>(cooling, CoolingString(cooling)));
            }
            return list;
        }

        /// <summary>
        /// string versions of the Cooling values Cooling.NoCooling and Cooling.Vacuum
        /// </summary>
        /// <returns>[Cooling.NoCooling, "No Cooling"], [Cooling.Vacuum, "Vacuum"]</returns>
        public static List<KeyValuePair<Cooling, string>> CoolingStringsNoCooling()
        {
            // This covers only the two options listed, no cooling and vacuum, for callers that
            // must not offer the PSI levels.
            return new List<KeyValuePair<Cooling, string>>()
            {
                new KeyValuePair<Cooling, string>(Cooling.NoCooling, CoolingString(Cooling.NoCooling)),
                new KeyValuePair<Cooling, string>(Cooling.Vacuum, CoolingString(Cooling.Vacuum)),
            };
        }
        #endregion properties
        /// <summary>
        /// Calculate the max of an array of values
        /// </summary>
        /// <param name="values">List of values</param>
        /// <returns>The maximum value among values</returns>
        public static double Max(params double[] values)
        {
            // With no values this returns double.MinValue rather than throwing. Math.Max returns
            // NaN if any value is NaN, so one NaN makes the result NaN.
            double max = double.MinValue;

            foreach (double value in values)
            {
                max = Math.Max(max, value);
            }

            return max;
        }

        /// <summary>
        /// Calculate the peak of an array of positive valus and negative values.
        /// </summary>
        /// <param name="values">List of values</param>
        /// <returns>The positive or negative value with the maximum magnitude from values</returns>
        public static double MaxAbs(params double[] values)
        {
            // Both start at 0, so an empty or all-zero input returns 0. When two values share the
            // largest magnitude, for example -5 and 5, the one seen first wins because the test is
            // strictly greater.
            double value = 0;
            double maxAbs = 0;

            foreach (double step in values)
            {
                double abs = Math.Abs(step);
                if (abs > maxAbs)
                {
                    value = step;
                    maxAbs = abs;
                }
            }
            return value;
        }

        /// <summary>
        /// Figure out if a value is positive or negative
        /// </summary>
        /// <param name="value">value to check</param>
        /// <returns>1 if positive (or zero) or -1 if negative</returns>
        public static double Sign(double value)
        {
            // Zero counts as positive, so Sign(0) is 1, unlike Math.Sign. NaN also gives 1.
            return value < 0 ? -1 : 1;
        }

        #endregion functions
    }

    /// <summary>
    /// Stores physics constants as double statics
    /// </summary>
    public class PhysicsConstants
    {
        /// <summary>
        /// Acceleration due to gravity
        /// * meters/second^2
        /// </summary>
        public const double g = 9.80665;
    }

    /// <summary>
    /// This holds matching distance, speed, acceleration and time series for plotting. Index i of
    /// each array is meant to be the same sample.
    /// </summary>
    public class MotorSizerPlotData
    {
        private Object distanceUnit;
        private double[] distanceData;
        private Object speedUnit;
        private double[] speedData;
        private Object accelerationUnit;
        private double[] accelerationData;
        private Object timeUnit;
        private double[] timeData;

        /// <summary>
        /// All four arrays get the same length, points. The unit objects are kept as given and are
        /// not checked.
        /// </summary>
        public MotorSizerPlotData(int points, Object distanceUnit, Object speedUnit, Object accelerationUnit, Object timeUnit)
        {
            distanceData = new double[points];
            speedData = new double[points];
            accelerationData = new double[points];
            timeData = new double[points];
            this.distanceUnit = distanceUnit;
            this.speedUnit = speedUnit;
            this.accelerationUnit = accelerationUnit;
            this.timeUnit = timeUnit;
        }

        /// <summary>
        /// data must have at least four arrays, ordered distance, speed, acceleration, time. The
        /// arrays are stored by reference, not copied, and the units stay null.
        /// </summary>
        public MotorSizerPlotData(double[][] data)
        {
            distanceData = data[0];
            speedData = data[1];
            accelerationData = data[2];
            timeData = data[3];
        }

        ///////properties//////////////////////////////////////////////////////////

        public Object DistanceUnit
        {
            get { return distanceUnit; }
            set { distanceUnit = value; }
        }
        public double[] DistanceData
        {
            get { return distanceData; }
            set { distanceData = value; }
        }
        public Object SpeedUnit
        {
            get { return speedUnit; }
            set { speedUnit = value; }
        }
        public double[] SpeedData
        {
            get { return speedData; }
            set { speedData = value; }
        }
        public Object AccelerationUnit
        {
            get { return accelerationUnit; }
            set { accelerationUnit = value; }
        }
        public double[] AccelerationData
        {
            get { return accelerationData; }
            set { accelerationData = value; }
        }
        public Object TimeUnit
        {
            get { return timeUnit; }
            set { timeUnit = value; }
        }
        public double[] TimeData
        {
            get { return timeData; }
            set { timeData = value; }
        }
    }
}
