using System;
using System.Data;
using System.IO;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// The motor database: linear and rotary motors and the linear, rotary and ball screw stages
	/// that use them, as typed tables keyed by Name. Each stage's Motor names its default motor
	/// through a relation without a foreign key constraint, so a stage may name "Unknown".
	/// </summary>
	public class Motors : DataSet
	{
		/// <summary>
		/// The name of the data file, looked for in Utilities.DataDirectory.
		/// </summary>
		public const string DataFileName = "Motors.xml";

		/// <summary>
		/// The file this data set was read from, and that Save writes back to.
		/// </summary>
		private string fileName;

		public Motors()
		{
			this.DataSetName = "Motors";
			this.Tables.Add(new LinearDataTable());
			this.Tables.Add(new RotaryDataTable());
			this.Tables.Add(new LinearStageDataTable());
			this.Tables.Add(new RotaryStageDataTable());
			this.Tables.Add(new BallScrewStageDataTable());
			this.Relations.Add("Linear_LinearStage", this.Linear.Columns["Name"], this.LinearStage.Columns["Motor"], false);
			this.Relations.Add("Rotary_RotaryStage", this.Rotary.Columns["Name"], this.RotaryStage.Columns["Motor"], false);
			this.Relations.Add("Rotary_BallScrewStage", this.Rotary.Columns["Name"], this.BallScrewStage.Columns["Motor"], false);
		}

		#region Tables

		// The tables are looked up by name, so a copy made by DataSet.Copy or Clone, whose
		// tables are new instances, reads its own tables.
		public LinearDataTable Linear
		{
			get { return (LinearDataTable)this.Tables["Linear"]; }
		}

		public RotaryDataTable Rotary
		{
			get { return (RotaryDataTable)this.Tables["Rotary"]; }
		}

		public LinearStageDataTable LinearStage
		{
			get { return (LinearStageDataTable)this.Tables["LinearStage"]; }
		}

		public RotaryStageDataTable RotaryStage
		{
			get { return (RotaryStageDataTable)this.Tables["RotaryStage"]; }
		}

		public BallScrewStageDataTable BallScrewStage
		{
			get { return (BallScrewStageDataTable)this.Tables["BallScrewStage"]; }
		}

		#endregion

		#region Loading and saving

		/// <summary>
		/// Reads the motor database file from Utilities.DataDirectory into a new data set, and
		/// sets Utilities.DataVersion to the newest LastModified date among its rows.
		/// </summary>
		public static Motors Load()
		{
			Motors motors = new Motors();
			motors.fileName = Path.Combine(Utilities.DataDirectory, DataFileName);
			motors.ReadXml(motors.fileName, XmlReadMode.IgnoreSchema);
			// The rows read stay Added until accepted; accepted, RejectChanges undoes later edits.
			motors.AcceptChanges();
			DateTime version = DateTime.MinValue;
			foreach (DataTable table in motors.Tables)
			{
				foreach (DataRow row in table.Rows)
				{
					if ((DateTime)row["LastModified"] > version)
					{
						version = (DateTime)row["LastModified"];
					}
				}
			}
			Utilities.DataVersion = version;
			return motors;
		}

		/// <summary>
		/// Writes the data set back to the file that Load read it from.
		/// </summary>
		public void Save()
		{
			this.WriteXml(this.fileName);
		}

		#endregion

		#region Typed tables

		/// <summary>
		/// A table keyed by its Name column, which also holds the URL and LastModified columns
		/// that every motor and stage table has.
		/// </summary>
		public abstract class NamedDataTable<TRow> : DataTable where TRow : DataRow
		{
			protected NamedDataTable(string tableName) : base(tableName)
			{
				this.PrimaryKey = new DataColumn[] { this.Columns.Add("Name", typeof(string)) };
				this.Columns.Add("URL", typeof(string));
				// Written without a zone offset, so a file saved in another time zone reads back
				// the same LastModified and does not look changed.
				this.Columns.Add("LastModified", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
			}

			public TRow this[int index]
			{
				get { return (TRow)this.Rows[index]; }
			}

			/// <summary>
			/// Returns null when no row has this name.
			/// </summary>
			public TRow FindByName(string name)
			{
				return (TRow)this.Rows.Find(name);
			}

			protected void AddColumns(Type type, params string[] names)
			{
				foreach (string name in names)
				{
					this.Columns.Add(name, type);
				}
			}

			protected override Type GetRowType()
			{
				return typeof(TRow);
			}
		}

		public class LinearDataTable : NamedDataTable<LinearRow>
		{
			public LinearDataTable() : base("Linear")
			{
				AddColumns(typeof(bool), "OnlyForStage");
				AddColumns(typeof(double), "PeakForce", "ContStallForceAt0Psi", "ContStallForceAt10Psi", "ContStallForceAt20Psi",
					"ContStallForceAt40Psi", "ContStallForceInVacuum", "ForceConstantPeak", "MotorConstant", "BackEmfConstant",
					"ResistanceAtMaxTemp", "CoilMass", "CoilLength");
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new LinearRow(builder);
			}
		}

		public class RotaryDataTable : NamedDataTable<RotaryRow>
		{
			public RotaryDataTable() : base("Rotary")
			{
				AddColumns(typeof(bool), "OnlyForStage");
				AddColumns(typeof(double), "PeakTorque", "ContStallTorque", "ContStallTorqueInVacuum", "TorqueConstantPeak",
					"MotorConstant", "BackEmfConstant", "ResistanceAtMaxTemp", "RotorInertia");
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new RotaryRow(builder);
			}
		}

		public class LinearStageDataTable : NamedDataTable<LinearStageRow>
		{
			public LinearStageDataTable() : base("LinearStage")
			{
				AddColumns(typeof(string), "Motor");
				AddColumns(typeof(int), "NumMotors");
				AddColumns(typeof(double), "CarriageMass", "Mass");
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new LinearStageRow(builder);
			}
		}

		public class RotaryStageDataTable : NamedDataTable<RotaryStageRow>
		{
			public RotaryStageDataTable() : base("RotaryStage")
			{
				AddColumns(typeof(string), "Motor");
				AddColumns(typeof(double), "CarriageInertia", "Mass");
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new RotaryStageRow(builder);
			}
		}

		public class BallScrewStageDataTable : NamedDataTable<BallScrewStageRow>
		{
			public BallScrewStageDataTable() : base("BallScrewStage")
			{
				AddColumns(typeof(string), "Motor");
				AddColumns(typeof(double), "CarriageMass", "ScrewDiameter", "ScrewLength", "ScrewPitch", "Mass");
			}

			protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
			{
				return new BallScrewStageRow(builder);
			}
		}

		#endregion

		#region Typed rows

		/// <summary>
		/// The columns every motor and stage row has. The getters cast, so a null value throws.
		/// </summary>
		public abstract class NamedRow : DataRow
		{
			protected internal NamedRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Name
			{
				get { return (string)this["Name"]; }
			}

			public DateTime LastModified
			{
				get { return (DateTime)this["LastModified"]; }
				set { this["LastModified"] = value; }
			}
		}

		/// <summary>
		/// A stage row: the name of its default motor ("Unknown" for none) and its total mass.
		/// </summary>
		public abstract class StageRow : NamedRow
		{
			protected internal StageRow(DataRowBuilder builder) : base(builder)
			{
			}

			public string Motor
			{
				get { return (string)this["Motor"]; }
			}

			public double Mass
			{
				get { return (double)this["Mass"]; }
			}
		}

		public class LinearRow : NamedRow
		{
			protected internal LinearRow(DataRowBuilder builder) : base(builder)
			{
			}

			public bool OnlyForStage { get { return (bool)this["OnlyForStage"]; } }
			public double PeakForce { get { return (double)this["PeakForce"]; } }
			public double ContStallForceAt0Psi { get { return (double)this["ContStallForceAt0Psi"]; } }
			public double ContStallForceAt10Psi { get { return (double)this["ContStallForceAt10Psi"]; } }
			public double ContStallForceAt20Psi { get { return (double)this["ContStallForceAt20Psi"]; } }
			public double ContStallForceAt40Psi { get { return (double)this["ContStallForceAt40Psi"]; } }
			public double ContStallForceInVacuum { get { return (double)this["ContStallForceInVacuum"]; } }
			public double ForceConstantPeak { get { return (double)this["ForceConstantPeak"]; } }
			public double MotorConstant { get { return (double)this["MotorConstant"]; } }
			public double BackEmfConstant { get { return (double)this["BackEmfConstant"]; } }
			public double ResistanceAtMaxTemp { get { return (double)this["ResistanceAtMaxTemp"]; } }
			public double CoilMass { get { return (double)this["CoilMass"]; } }
			public double CoilLength { get { return (double)this["CoilLength"]; } }
		}

		public class RotaryRow : NamedRow
		{
			protected internal RotaryRow(DataRowBuilder builder) : base(builder)
			{
			}

			public bool OnlyForStage { get { return (bool)this["OnlyForStage"]; } }
			public double PeakTorque { get { return (double)this["PeakTorque"]; } }
			public double ContStallTorque { get { return (double)this["ContStallTorque"]; } }
			public double ContStallTorqueInVacuum { get { return (double)this["ContStallTorqueInVacuum"]; } }
			public double TorqueConstantPeak { get { return (double)this["TorqueConstantPeak"]; } }
			public double MotorConstant { get { return (double)this["MotorConstant"]; } }
			public double BackEmfConstant { get { return (double)this["BackEmfConstant"]; } }
			public double ResistanceAtMaxTemp { get { return (double)this["ResistanceAtMaxTemp"]; } }
			public double RotorInertia { get { return (double)this["RotorInertia"]; } }
		}

		public class LinearStageRow : StageRow
		{
			protected internal LinearStageRow(DataRowBuilder builder) : base(builder)
			{
			}

			public int NumMotors { get { return (int)this["NumMotors"]; } }
			public double CarriageMass { get { return (double)this["CarriageMass"]; } }
		}

		public class RotaryStageRow : StageRow
		{
			protected internal RotaryStageRow(DataRowBuilder builder) : base(builder)
			{
			}

			public double CarriageInertia { get { return (double)this["CarriageInertia"]; } }
		}

		public class BallScrewStageRow : StageRow
		{
			protected internal BallScrewStageRow(DataRowBuilder builder) : base(builder)
			{
			}

			public double CarriageMass { get { return (double)this["CarriageMass"]; } }
			public double ScrewDiameter { get { return (double)this["ScrewDiameter"]; } }
			public double ScrewLength { get { return (double)this["ScrewLength"]; } }
			public double ScrewPitch { get { return (double)this["ScrewPitch"]; } }
		}

		#endregion
	}
}
