using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using Garvaren.MotorSizer;
using Xunit;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the motor database's jobs, through the Motors data set read from the shipped
	/// Motors.xml: choosing a stage and a motor in the motor panel, the rotary motor values taken
	/// from a stage and motor row, a rotary sequence's results following its motor and cooling, and
	/// the finding of stages and motors by name, alias and fallback when a project is read.
	/// </summary>
	public class MotorDatabaseTests
	{
		/// <summary>
		/// The folder of the program, where the build copies the shipped Motors.xml (the code base,
		/// since a runner may run a shadow copy of the assemblies).
		/// </summary>
		internal static string ShippedDirectory
		{
			get { return Path.GetDirectoryName(new Uri(typeof(Motors).Assembly.CodeBase).LocalPath); }
		}

		private static Motors LoadShipped()
		{
			AppDomain.CurrentDomain.SetData("DataDirectory", ShippedDirectory);
			return Motors.Load();
		}

		private static SequenceData NewSequence(MovementType kind)
		{
			switch (kind)
			{
				case MovementType.Linear: return new LinearSequenceData("Linear");
				case MovementType.Rotary: return new RotarySequenceData("Rotary");
				default: return new BallScrewSequenceData("Ball screw");
			}
		}

		/// <summary>
		/// The number shown by the visible entry of that name, in the entry's own unit.
		/// </summary>
		private static double Shown(Control panel, string entryName)
		{
			Control entry = panel.Controls.Find(entryName, true).Single(c => c.Parent.Visible);
			return double.Parse(entry.Controls.OfType<TextBox>().Single().Text);
		}

		[Fact]
		public void ShippedFileHoldsTheRowsTheCodeAssumesAndSetsDataVersion()
		{
			Utilities.DataVersion = DateTime.MinValue;
			Motors motors = LoadShipped();

			// The data's date is that of its newest row.
			Assert.Equal(motors.Tables.Cast<DataTable>().SelectMany(t => t.Rows.Cast<Motors.NamedRow>()).Max(r => r.LastModified), Utilities.DataVersion);
			// [0] is the default motor and [1] the fallback; each table has a motor that only a
			// stage may pick.
			Assert.True(motors.Linear.Rows.Count >= 2 && motors.Rotary.Rows.Count >= 2);
			Assert.Contains(motors.Linear.Rows.Cast<Motors.LinearRow>(), m => m.OnlyForStage);
			Assert.Contains(motors.Rotary.Rows.Cast<Motors.RotaryRow>(), m => m.OnlyForStage);
			Assert.False(motors.Linear[0].OnlyForStage || motors.Linear[1].OnlyForStage || motors.Rotary[0].OnlyForStage || motors.Rotary[1].OnlyForStage);
			// Every stage table starts with "(no stage)", and every stage names a motor of the
			// table its relation reads, or "Unknown".
			foreach (Motors.StageRow[] stages in new[] {
				motors.LinearStage.Rows.Cast<Motors.StageRow>().ToArray(),
				motors.RotaryStage.Rows.Cast<Motors.StageRow>().ToArray(),
				motors.BallScrewStage.Rows.Cast<Motors.StageRow>().ToArray() })
			{
				Assert.Equal("(no stage)", stages[0].Name);
				foreach (Motors.StageRow stage in stages)
				{
					bool linear = stage is Motors.LinearStageRow;
					Assert.True(stage.Motor == "Unknown" || (linear ? (object)motors.Linear.FindByName(stage.Motor) : motors.Rotary.FindByName(stage.Motor)) != null, stage.Name);
				}
			}
		}

		/// <summary>
		/// Choosing a stage in the panel selects the stage's default motor and shows both rows'
		/// values in the chosen (English) units; choosing another motor then shows that motor's.
		/// </summary>
		[Theory]
		[InlineData(MovementType.Linear, "GLS-300-2", "GLM-160", "peakForceEntry", 2 * 480 / 4.448222, "stageMassEntry", 28 / 0.45359237, "GLM-40", 2 * 120 / 4.448222)]
		[InlineData(MovementType.Rotary, "GRS-150", "GRM-100", "peakTorqueEntry", 3 / 0.1129848388, "rotaryStageMassEntry", 7.5 / 0.45359237, "BM75", 6 / 0.1129848388)]
		[InlineData(MovementType.BallScrew, "GBS-200", "GRM-50", "peakTorqueEntry", 1.2 / 0.1129848388, "rotaryStageMassEntry", 6.5 / 0.45359237, "GRM-100", 3 / 0.1129848388)]
		public void MotorPanelShowsChosenStageAndMotorInChosenUnits(MovementType kind, string stage, string stageMotor, string motorEntry, double motorValue,
			string massEntry, double massValue, string otherMotor, double otherMotorValue)
		{
			Motors motors = LoadShipped();
			using (Form form = new Form())
			{
				SelectMotorControl panel = new SelectMotorControl();
				form.Controls.Add(panel);
				panel.Init(motors);
				form.Show();
				Application.DoEvents();
				SequenceData sequence = NewSequence(kind);
				panel.MotorData = sequence.MotorData;
				panel.SetUnitSystem(UnitSystem.English);

				ComboBox stageComboBox = (ComboBox)panel.Controls["stageComboBox"];
				ComboBox motorComboBox = (ComboBox)panel.Controls["motorComboBox"];
				stageComboBox.SelectedValue = stage;
				Application.DoEvents();

				Assert.Equal(stage, sequence.MotorData.StageName);
				Assert.Equal(stageMotor, sequence.MotorData.MotorName);
				Assert.Equal(stageMotor, motorComboBox.SelectedValue);
				Assert.Equal(motorValue, Shown(panel, motorEntry), motorValue * 1e-3);
				Assert.Equal(massValue, Shown(panel, massEntry), massValue * 1e-3);

				motorComboBox.SelectedValue = otherMotor;
				Application.DoEvents();

				Assert.Equal(otherMotor, sequence.MotorData.MotorName);
				Assert.Equal(otherMotorValue, Shown(panel, motorEntry), otherMotorValue * 1e-3);

				// Given no rows, the panel takes the first stage of the sequence's kind.
				panel.SetValues(null, null, kind, Cooling.NoCooling);
				Assert.Equal("(no stage)", sequence.MotorData.StageName);
			}
		}

		private static IUnitableEmptiableWithEvents Value(MotorData motor, string property)
		{
			return (IUnitableEmptiableWithEvents)motor.GetType().GetProperty(property).GetValue(motor, null);
		}

		/// <summary>
		/// A sequence checks a motor offered in place of its own against the offered motor's
		/// ratings: with its own motor's continuous rating typed down to nothing, its own motor
		/// fails and the same catalogue motor offered still passes.
		/// </summary>
		[Theory]
		[InlineData(MovementType.Linear)]
		[InlineData(MovementType.Rotary)]
		[InlineData(MovementType.BallScrew)]
		public void SequenceChecksAnOfferedMotorByItsOwnRatings(MovementType kind)
		{
			Motors motors = LoadShipped();
			SequenceData sequence = NewSequence(kind);
			sequence.AddMove(kind == MovementType.Linear ? new LinearMoveData("Move") : kind == MovementType.Rotary ? (MoveData)new RotaryMoveData("Move") : new BallScrewMoveData("Move"));
			MotorData offered = kind == MovementType.Linear ? new LinearMotorData(kind) : kind == MovementType.Rotary ? (MotorData)new RotaryMotorData(kind) : new BallScrewMotorData(kind);
			if (kind == MovementType.BallScrew)
			{
				// The screw's stage brings its motor, GRM-50.
				sequence.MotorData.Stage = motors.BallScrewStage.FindByName("GBS-200");
			}
			else
			{
				sequence.MotorData.Motor = kind == MovementType.Linear ? (DataRow)motors.Linear[0] : motors.Rotary[0];
			}
			offered.Stage = sequence.MotorData.Stage;
			offered.Motor = sequence.MotorData.Motor;
			Assert.True(sequence.ValidateMotor(offered));

			// The thermal resistance is kept as typed, so the coil stays as cool as it was.
			Value(sequence.MotorData, "ThermalResistance").UserValue = Value(sequence.MotorData, "ThermalResistance").UserValue;
			Value(sequence.MotorData, kind == MovementType.Linear ? "ContinuousForce" : "ContinuousTorque").UserValue = 1e-9;
			Assert.False(sequence.ValidateMotor(sequence.MotorData));
			Assert.True(sequence.ValidateMotor(offered));
		}

		/// <summary>
		/// Motor data for a ball screw built without its kind is linear, so it takes linear rows;
		/// it reads no values from them.
		/// </summary>
		[Fact]
		public void BallScrewMotorDataTakesNothingFromRowsOfOtherTables()
		{
			Motors motors = LoadShipped();
			BallScrewMotorData data = new BallScrewMotorData();
			((MotorData)data).Motor = motors.Linear[0];
			((MotorData)data).Stage = motors.LinearStage.FindByName("GLS-100");
			Assert.Null(data.Motor);
			Assert.Null(data.Stage);
			Assert.False(data.PeakTorque.HasValue);
		}

		[Fact]
		public void RotaryMotorDataTakesItsValuesFromStageMotorAndCooling()
		{
			Motors motors = LoadShipped();
			RotaryMotorData data = new RotaryMotorData(MovementType.Rotary);
			data.Stage = motors.RotaryStage.FindByName("GRS-150");

			// The stage brings its default motor, GRM-100.
			Assert.Same(motors.Rotary.FindByName("GRM-100"), data.Motor);
			Assert.Equal(3, data.PeakTorque.BaseValue, 9);
			Assert.Equal(1, data.ContinuousTorque.BaseValue, 9);
			Assert.Equal(0.6, data.TorqueConstant.BaseValue, 9);
			Assert.Equal(0.25, data.MotorConstant.BaseValue, 9);
			Assert.Equal(0.49, data.BackEmfConstant.BaseValue, 9);
			Assert.Equal(3.2, data.ResistanceAtMaxTemp.BaseValue, 9);
			Assert.Equal(3.2, data.CoilResistance.BaseValue, 9);
			Assert.Equal(0.00012, data.RotorInertia.BaseValue, 9);
			// Km^2 * 105 / Tc^2 = 0.0625 * 105 / 1.
			Assert.Equal(6.5625, data.ThermalResistance.BaseValue, 9);
			Assert.Equal(0.004, data.CarriageInertia.BaseValue, 9);
			Assert.Equal(7.5, data.StageMass.BaseValue, 9);

			data.Cooling = Cooling.Vacuum;
			Assert.Equal(0.7, data.ContinuousTorque.BaseValue, 9);
			Assert.Equal(0.0625 * 105 / 0.49, data.ThermalResistance.BaseValue, 6);
			// The catalogue has no figure for air cooling: zero torque, and zero rather than a
			// division by zero for the thermal resistance.
			data.Cooling = Cooling._20PSI;
			Assert.Equal(0, data.ContinuousTorque.BaseValue);
			Assert.Equal(0, data.ThermalResistance.BaseValue);
		}

		[Fact]
		public void RotaryStageWithoutMotorKeepsAGeneralMotorAndReplacesAStageOnlyOne()
		{
			Motors motors = LoadShipped();
			RotaryMotorData data = new RotaryMotorData(MovementType.Rotary);
			data.Motor = motors.Rotary.FindByName("BM75");
			data.PeakTorque.UserValue = 10;
			data.Stage = motors.RotaryStage.FindByName("GRS-300-U");

			Assert.Equal("BM75", data.MotorName);
			Assert.Equal(0.022, data.CarriageInertia.BaseValue, 9);
			Assert.Equal(21, data.StageMass.BaseValue, 9);

			// ADRS100's own motor is only for that stage; leaving it for a stage that names no
			// motor falls back to Rotary[1]. A value the user typed is never overwritten.
			data.Stage = motors.RotaryStage.FindByName("ADRS100");
			Assert.Equal("GRM-100-S", data.MotorName);
			data.Stage = motors.RotaryStage.FindByName("GRS-300-U");
			Assert.Same(motors.Rotary[1], data.Motor);
			Assert.Equal(motors.Rotary[1].ContStallTorque, data.ContinuousTorque.BaseValue, 9);
			Assert.Equal(10, data.PeakTorque.Value, 9);
		}

		[Fact]
		public void RotarySequenceResultsFollowItsMotorAndCooling()
		{
			Motors motors = LoadShipped();
			RotarySequenceData sequence = new RotarySequenceData("Rotary");
			sequence.Motor.Stage = motors.RotaryStage.FindByName("GRS-150");
			RotaryMoveData move = new RotaryMoveData("Move");
			sequence.AddMove(move);

			double rms = sequence.TotalRmsTorque.BaseValue;
			double temperature = sequence.FinalCoilTemperature.BaseValue;
			Assert.True(rms > 0);
			// Ambient 20 plus Rth * (Trms / Km)^2 of GRM-100.
			Assert.Equal(20 + 6.5625 * Math.Pow(rms / 0.25, 2), temperature, 6);
			Assert.Equal(rms / 0.6, sequence.RmsCurrent.BaseValue, 6);

			sequence.Motor.Motor = motors.Rotary.FindByName("BM75");
			double bm75Rth = 0.4 * 0.4 * 105 / (2 * 2);
			Assert.Equal(20 + bm75Rth * Math.Pow(rms / 0.4, 2), sequence.FinalCoilTemperature.BaseValue, 6);
			Assert.Equal(rms / 0.9, sequence.RmsCurrent.BaseValue, 6);

			sequence.Cooling = Cooling.Vacuum;
			double vacuumRth = 0.4 * 0.4 * 105 / (1.4 * 1.4);
			Assert.Equal(Cooling.Vacuum, sequence.Motor.Cooling);
			Assert.Equal(20 + vacuumRth * Math.Pow(rms / 0.4, 2), sequence.FinalCoilTemperature.BaseValue, 6);

			// A torque constant typed in for the motor sets the profile's peak current.
			sequence.Motor.TorqueConstant.UserValue = 1.2;
			Assert.Equal(Math.Abs(move.TotalAccelerationTorque.BaseValue) / 1.2, move.PeakCurrent.BaseValue, 6);
		}

		/// <summary>
		/// An old project names a rotary stage and motor by names that were since changed; reading
		/// it switches both to their new rows and flags the switch.
		/// </summary>
		[Fact]
		public void LoadingARotarySequenceSwitchesOldStageAndMotorNames()
		{
			Motors motors = LoadShipped();
			RotarySequenceData saved = new RotarySequenceData("Old");
			saved.Motor.Stage = motors.RotaryStage.FindByName("GRS-150");
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement("Project");
			document.AppendChild(root);
			XmlElement element = saved.ToXml(root);
			element["Stage"].SetAttribute("name", "ADRS-100");
			element["Motor"].SetAttribute("name", "BM75E");

			RotarySequenceData loaded = new RotarySequenceData();
			loaded.FromXml(element, motors);

			Assert.Same(motors.RotaryStage.FindByName("ADRS100"), loaded.Motor.Stage);
			Assert.Same(motors.Rotary.FindByName("BM75"), loaded.Motor.Motor);
			Assert.True(loaded.StageReplaced);
			Assert.Equal(SequenceData.ReplacementReason.Renamed, loaded.ReplacedStageInformation.Reason);
			Assert.True(loaded.MotorReplaced);
			Assert.Equal("BM75", loaded.ReplacedMotorInformation.ReplacementItemName);
			Assert.Equal(4.2, loaded.Motor.StageMass.BaseValue, 9);
		}

		[Fact]
		public void FindersMatchNameThenAliasThenFallBackToRowZero()
		{
			Motors motors = LoadShipped();
			SequenceData sequence = new LinearSequenceData("Finder");

			Assert.Equal("GLS-100", sequence.FindLinearStage(motors, "GLS-100").Name);
			Assert.False(sequence.StageReplaced);
			Assert.Null(sequence.ReplacedStageInformation);

			Assert.Equal("ABL1000-025", sequence.FindLinearStage(motors, "ABL10025").Name);
			Assert.True(sequence.StageReplaced);
			Assert.Equal("", sequence.ReplacedStageInformation.Message);

			// An unknown name, and an alias whose new name is not in the data, both fall back to
			// "(no stage)" and say which name was not found.
			Assert.Same(motors.LinearStage[0], sequence.FindLinearStage(motors, "GLS-999"));
			Assert.Equal("GLS-999 was not found. The selection has been changed to (no stage).", sequence.ReplacedStageInformation.Message);
			Assert.Same(motors.BallScrewStage[0], sequence.FindBallScrewStage(motors, "ABL10050"));
			Assert.Equal(SequenceData.ReplacementReason.NotFound, sequence.ReplacedStageInformation.Reason);
			Assert.Equal("ABL10050", sequence.ReplacedStageInformation.ReplacedItemName);

			Assert.Same(motors.Rotary[0], sequence.FindRotaryMotor(motors, "GRM-999"));
			Assert.True(sequence.MotorReplaced);
			Assert.Equal("GRM-999 was not found. The selection has been changed to " + motors.Rotary[0].Name + ".", sequence.ReplacedMotorInformation.Message);
			Assert.Same(motors.Linear.FindByName("GLM-80"), sequence.FindLinearMotor(motors, "GLM-80"));
			Assert.False(sequence.MotorReplaced);
		}
	}
}
