using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Garvaren.Common.Plotting;
using Garvaren.MotorSizer;
using Xunit;

namespace Garvaren.Tests
{
	/// <summary>
	/// Tests of the plotting library's jobs for the program: plots added to a PlotArea with their
	/// bounds and scaling, the drawing of each ConditionalPlotAction, and zooming with the mouse;
	/// and the plots of a ball-screw profile and sequence.
	/// </summary>
	public class PlottingTests
	{
		/// <summary>
		/// Builds one line of X/Y data the way PlotForm does.
		/// </summary>
		private static PlotData Data(double[] x, double[] y)
		{
			return new PlotData(x, y, "Time", "Accel.", "", "", new Unit("s", 1), new Unit("m/s", 1), Color.Navy, true, false, null, false, null, null);
		}

		/// <summary>
		/// Shows the plots on the form in a PlotArea with zoom mode on.
		/// </summary>
		private static PlotArea ZoomingPlotArea(Form form, params PlotData[] plotDatas)
		{
			PlotArea plotArea = new PlotArea();
			plotArea.Dock = DockStyle.Fill;
			form.ClientSize = new Size(600, 500);
			form.Controls.Add(plotArea);
			plotArea.AddRange(plotDatas);
			plotArea.ZoomMode = true;
			form.Show();
			return plotArea;
		}

		/// <summary>
		/// Drags with the left button across the plot from X from to X to, with one move, as a
		/// plot passes the mouse on to its PlotArea.
		/// </summary>
		private static void Drag(Plot plot, double from, double to)
		{
			Point press = plot.PlotPointToPoint(new PlotPoint(0, from, 0, null)) + new Size(plot.Location);
			Point release = plot.PlotPointToPoint(new PlotPoint(0, to, 0, null)) + new Size(plot.Location);
			plot.Parent.callMouseDown(new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
			plot.Parent.callMouseMove(new MouseEventArgs(MouseButtons.Left, 0, release.X, release.Y, 0));
			plot.Parent.callMouseUp(new MouseEventArgs(MouseButtons.Left, 1, release.X, release.Y, 0));
		}

		/// <summary>
		/// Runs the action on a thread of its own, so a loop that never ends fails the test
		/// instead of holding up the run.
		/// </summary>
		internal static void FinishesInTime(ThreadStart action)
		{
			Exception failure = null;
			Thread thread = new Thread(delegate()
			{
				try
				{
					action();
				}
				catch (Exception e)
				{
					failure = e;
				}
			});
			thread.IsBackground = true;
			thread.Start();
			Assert.True(thread.Join(30000), "still running after 30 s");
			if (failure != null)
			{
				throw new Exception("The action failed", failure);
			}
		}

		[Fact]
		public void PlotAreaBoundsCoverDataAndScalerMapsPoints()
		{
			using (PlotArea plotArea = new PlotArea())
			{
				PlotData first = Data(new double[] { 0, 1, 2 }, new double[] { 5, 20, 10 });
				PlotData second = Data(new double[] { 0, 2, 4 }, new double[] { -3, 6, 1 });
				plotArea.Add(first);
				plotArea.Add(second);

				Assert.Equal(2, plotArea.Count);
				Assert.Same(second, plotArea[plotArea.Count - 1].PlotData);
				// Both plots share the combined X range; each keeps its own Y range, widened to
				// show the zero line.
				PlotBounds view = plotArea[0].DefaultViewBounds;
				Assert.Equal(new PlotBounds(0, 2, 0, 4, 0, 20), view);
				Assert.Equal(new PlotBounds(0, 2, 0, 4, -3, 6), plotArea[1].DefaultViewBounds);

				// X 1 of 0..4 is a quarter across 100 pixels; Y 10 of 0..20 is half way up from
				// the bottom edge at 70.
				PointScaler scaler = new PointScaler(new Rectangle(10, 20, 100, 50), view, false);
				PointF pixel = scaler.PlotPointToPointF(new PlotPoint(1, 1, 10, null));
				Assert.Equal(new PointF(35, 45), pixel);
				PlotPoint back = scaler.PointFToPlotPoint(pixel);
				Assert.Equal(1, back.X, 6);
				Assert.Equal(10, back.Y, 6);
			}
		}

		[Fact]
		public void LogarithmicAxisTakesDataWithoutPositiveXAndRangesWithoutWidth()
		{
			FinishesInTime(delegate()
			{
				// No X above 0: every sample is dropped, and the empty plot still draws.
				using (PlotArea plotArea = new PlotArea())
				using (Bitmap bitmap = new Bitmap(600, 400))
				using (Graphics g = Graphics.FromImage(bitmap))
				{
					plotArea.Logarithmic = true;
					plotArea.Add(Data(new double[] { -2, -1, 0 }, new double[] { 1, 2, 3 }));
					Assert.Equal(0, plotArea[0].DefaultViewBounds.XMin);
					plotArea.Draw(g, new Rectangle(0, 0, 600, 400));
				}
				// A single X value has no width; its ticks run over the unit it is widened by.
				List<double> ticks = PointScaler.AxisVals(new PlotBounds(0, 0, 5, 5, 0, 1), true);
				Assert.Equal(new double[] { 5, 6 }, new[] { ticks.First(), ticks.Last() });
			});
			// A range from 0 starts a decade below its width: of 0..100, 10 is at the left edge
			// and 100 at the right.
			PointScaler scaler = new PointScaler(new Rectangle(0, 0, 100, 50), new PlotBounds(0, 1, 0, 100, 0, 1), true);
			Assert.Equal(0, scaler.PlotPointToPointF(new PlotPoint(0, 10, 0, null)).X, 3);
			Assert.Equal(100, scaler.PlotPointToPointF(new PlotPoint(0, 100, 0, null)).X, 3);
			Assert.Equal(Math.Pow(10, 1.5), scaler.PointFToPlotPoint(new PointF(50, 0)).X, 6);
		}

		[Fact]
		public void SamplesAreFoundByXAndOwnXDataTakesNewUnits()
		{
			PlotData data = Data(new double[] { 0, 10, 20, 30 }, new double[] { 1, 2, 3, 4 });
			// Between two samples the lower one is found, below the range the first.
			Assert.Equal(1, data[0][14.0].T);
			Assert.Equal(0, data[0][-5.0].T);
			// A line with its own X data is rescaled when the plot's X units change.
			data.XUnits = new Unit("ms", 1000);
			Assert.Equal(20000, data[0][2].X, 9);
			// A unit converted from a null name still serves as a key.
			Unit unnamed = (string)null;
			Assert.Contains(unnamed, new HashSet<Unit> { unnamed });
		}

		[Fact]
		public void YValueLinesAreDrawnWithoutXValueLines()
		{
			using (PlotArea plotArea = new PlotArea())
			using (Bitmap bitmap = new Bitmap(300, 200))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				plotArea.Add(new PlotData(new double[] { 0, 1, 2 }, new double[] { 0, 10, 20 }, "Time", "Speed", "", "", new Unit("s", 1), new Unit("m/s", 1), Color.Navy, true, false, null, false, null, new List<double> { 10 }));
				plotArea.AxisValLineColor = Color.Red;
				g.Clear(Color.White);
				Rectangle rect = new Rectangle(50, 0, 200, 200);
				plotArea[0].Draw(g, rect, rect);
				// Y 10 of 0..20 is half way down, and the dashes start at the left edge.
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(52, 100).ToArgb());
			}
		}

		[Fact]
		public void SharedAxisStaysSingleWhenAxesToggleOrItsPlotIsRemoved()
		{
			using (Form form = new Form())
			{
				double[] time = { 0, 1, 2 };
				PlotData first = Data(time, new double[] { 0, 1, 0 });
				PlotArea plotArea = ZoomingPlotArea(form, first, Data(time, new double[] { 1, 2, 1 }), Data(time, new double[] { 2, 3, 2 }));
				plotArea.AxisPerPlot = true;
				Assert.Equal(3, plotArea.Controls.OfType<PlotAxis>().Count());
				plotArea.AxisPerPlot = false;
				Assert.Single(plotArea.Controls.OfType<PlotAxis>());
				// The plot that held the shared axis hands it on.
				plotArea.Remove(first);
				Assert.Same(((Plot1D)plotArea[0]).Axis, plotArea.Controls.OfType<PlotAxis>().Single());
			}
		}

		/// <summary>
		/// A selection line that moves or goes is repainted where it was drawn: the horizontal line
		/// of a dragged 2D selection, and a shared line down to the lowest 1D plot when zoom mode
		/// switches on.
		/// </summary>
		[Fact]
		public void SelectionLinesAreRepaintedWhereTheyWere()
		{
			using (Form form = new Form())
			{
				double[] time = { 0, 1, 2, 3, 4 };
				PlotData circle = new PlotData(new double[] { 1, 0, -1, 0, 1 }, new double[] { 0, 1, 0, -1, 0 }, "X", "Y", "", "", new Unit("m", 1), new Unit("m", 1), Color.Green, true, false, null, true, null, null);
				PlotArea plotArea = ZoomingPlotArea(form, Data(time, new double[] { 0, 2, 4, 2, 0 }), Data(time, new double[] { 0, 1, 4, 7, 8 }), circle);
				plotArea.ZoomMode = false;
				List<Rectangle> repainted = new List<Rectangle>();
				plotArea.Invalidated += (sender, e) => repainted.Add(e.InvalidRect);

				Plot plot2D = plotArea[circle];
				// A wider top padding sets the plot rectangle lower in its plot.
				plot2D.Padding = new Padding(2, 12, 5, 2);
				Point press = plot2D.PlotPointToPoint(new PlotPoint(0, 1, 0, null)) + new Size(plot2D.Location);
				Point release = plot2D.PlotPointToPoint(new PlotPoint(0, 0, 1, null)) + new Size(plot2D.Location);
				plotArea.callMouseDown(new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
				Point line = plotArea.LeftSelected.Point + new Size(plot2D.Location);
				repainted.Clear();
				plotArea.callMouseMove(new MouseEventArgs(MouseButtons.Left, 0, release.X, release.Y, 0));
				plotArea.callMouseUp(new MouseEventArgs(MouseButtons.Left, 1, release.X, release.Y, 0));
				// Away from both vertical lines and the new horizontal one.
				int x = plot2D.PlotPointToPoint(new PlotPoint(0, -0.5, 0, null)).X + plot2D.Left;
				Assert.Contains(repainted, r => r.Contains(x, line.Y));

				Plot lowest1D = plotArea[1];
				press = lowest1D.PlotPointToPoint(new PlotPoint(0, 2, 0, null)) + new Size(lowest1D.Location);
				plotArea.callMouseDown(new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
				plotArea.callMouseUp(new MouseEventArgs(MouseButtons.Left, 1, press.X, press.Y, 0));
				line = plotArea.LeftSelected.Point + new Size(lowest1D.Location);
				repainted.Clear();
				plotArea.ZoomMode = true;
				Assert.Contains(repainted, r => r.Contains(line.X, lowest1D.Top + lowest1D.RectPlot.Bottom - 2));
			}
		}

		[Theory]
		[InlineData(ConditionalPlotAction.DontDraw, KnownColor.White, KnownColor.White)]
		[InlineData(ConditionalPlotAction.DifferentColor, KnownColor.Red, KnownColor.White)]
		[InlineData(ConditionalPlotAction.MarkInvalid, KnownColor.Blue, KnownColor.Red)]
		public void ConditionalSegmentIsDrawnAsItsActionSays(ConditionalPlotAction action, KnownColor segment, KnownColor endMark)
		{
			using (Bitmap bitmap = new Bitmap(60, 20))
			using (Graphics g = Graphics.FromImage(bitmap))
			{
				g.Clear(Color.White);
				g.SmoothingMode = SmoothingMode.None;
				Line line = new Line(Color.Blue);
				line.ConditionalPlot = new DataConditionalPlotInfo(new double[] { 1 }, 0, double.NegativeInfinity, action, Color.Red);
				line.Points.Add(new PointF(10, 10));
				line.Points.Add(new PointF(50, 10));
				line.Draw(g, true, false);

				Assert.Equal(Color.FromKnownColor(segment).ToArgb(), bitmap.GetPixel(30, 10).ToArgb());
				// An invalid point is marked with an X of radius 3; the start point is shared with
				// the preceding segment and is never marked.
				Assert.Equal(Color.FromKnownColor(endMark).ToArgb(), bitmap.GetPixel(47, 7).ToArgb());
				Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(7, 7).ToArgb());
			}
		}

		/// <summary>
		/// A ball-screw sequence on stage GBS-200, whose screw turns 200 times a metre.
		/// </summary>
		private static BallScrewSequenceData BallScrewSequence(params BallScrewMoveData[] moves)
		{
			BallScrewSequenceData sequence = new BallScrewSequenceData("Z axis");
			sequence.Motor.Stage = ProjectFileTests.LoadMotors().BallScrewStage.FindByName("GBS-200");
			foreach (BallScrewMoveData move in moves)
			{
				sequence.AddMove(move);
			}
			return sequence;
		}

		[Fact]
		public void BallScrewProfilePlotsTheScrewAsItsPageGivesIt()
		{
			BallScrewMoveData move = new BallScrewMoveData("Lift 1");
			BallScrewSequence(move);
			move.MaximumRotarySpeed.Unit = AngularSpeedUnit.RPMs;

			// As the plot window asks for it: in the profile's own units.
			MotorSizerPlotData plot = move.GeneratePlot(101);
			Assert.Equal(AngularSpeedUnit.RPMs, plot.SpeedUnit);
			Assert.Equal(move.MaximumRotarySpeed.Value, plot.SpeedData.Max(), 9);
			Assert.Equal(move.PeakOverallAcceleration.Unit, plot.AccelerationUnit);
			Assert.Equal(move.PeakAcceleration.Value, plot.AccelerationData.Max(), 9);
			// The default travel of 100 mm is 2π · 200 · 0.1 rad, 20 turns of 360°.
			Assert.Equal(AngleUnit.Degrees, plot.DistanceUnit);
			Assert.Equal(20 * 360, plot.DistanceData.Last(), 6);
		}

		[Fact]
		public void BallScrewSequencePlotJoinsItsProfiles()
		{
			BallScrewMoveData second = new BallScrewMoveData("Lift 2");
			BallScrewSequenceData sequence = BallScrewSequence(new BallScrewMoveData("Lift 1"), second);
			second.AccelerationProfile = AccelerationProfile.Sinusoidal;
			second.TravelLength.UserValue = 50;

			MotorSizerPlotData plot = sequence.GeneratePlot(101, TimeUnit.Seconds);
			Assert.Equal(202, plot.TimeData.Length);
			// The second profile starts where the first ends, 2.5 s and 20 turns on, and adds its
			// own 10 turns.
			Assert.Equal(new[] { 2.5, 2.5, 5 }, new[] { plot.TimeData[100], plot.TimeData[101], plot.TimeData[201] });
			Assert.Equal(7200, plot.DistanceData[101], 6);
			Assert.Equal(10800, plot.DistanceData[201], 6);
			Assert.Equal(second.MaximumRotarySpeed.Value, plot.SpeedData.Skip(101).Max(), 9);
		}

		[Fact]
		public void ZoomDragZoomsFromThePressedToTheReleasedX()
		{
			using (Form form = new Form())
			{
				PlotArea plotArea = ZoomingPlotArea(form, Data(new double[] { 0, 1, 2, 3, 4 }, new double[] { 5, 20, 10, 15, 0 }));
				Drag(plotArea[0], 1, 3);

				// Zoom mode takes X at the pixel, which is within 0.005 of X here.
				Assert.Equal(1, plotArea[0].ViewBounds.XMin, 2);
				Assert.Equal(3, plotArea[0].ViewBounds.XMax, 2);
			}
		}

		[Fact]
		public void ZoomDragWithTheFirstPlotHiddenMovesTheSharedAxis()
		{
			using (Form form = new Form())
			{
				double[] time = { 0, 1, 2, 3, 4 };
				PlotArea plotArea = ZoomingPlotArea(form, Data(time, new double[] { 0, 2, 4, 2, 0 }),
					Data(time, new double[] { 0, 1, 4, 7, 8 }), Data(time, new double[] { 2, 2, 0, -2, -2 }));
				// The shared axis belongs to the first 1D plot.
				plotArea[0].Visible = false;
				Drag(plotArea[1], 1, 3);

				PlotBounds axisBounds = ((Plot1D)plotArea[0]).Axis.ViewBounds;
				Assert.Equal(plotArea[1].ViewBounds.XMin, axisBounds.XMin);
				Assert.Equal(plotArea[1].ViewBounds.XMax, axisBounds.XMax);
				Assert.Equal(1, axisBounds.XMin, 2);
			}
		}

		[Fact]
		public void ZoomOutShowsAgainThePlotsTheZoomHid()
		{
			using (Form form = new Form())
			{
				PlotData circle = new PlotData(new double[] { 1, 0, -1, 0 }, new double[] { 0, 1, 0, -1 }, "X", "Y", "", "", new Unit("m", 1), new Unit("m", 1), Color.Green, true, false, null, true, null, null);
				PlotData hiddenByCaller = new PlotData(new double[] { 2, 0, -2 }, new double[] { 0, 2, 0 }, "X", "Y", "", "", new Unit("m", 1), new Unit("m", 1), Color.Red, true, false, null, true, null, null);
				PlotArea plotArea = ZoomingPlotArea(form, Data(new double[] { 0, 1, 2, 3, 4 }, new double[] { 5, 20, 10, 15, 0 }), circle, hiddenByCaller);
				plotArea[hiddenByCaller].Visible = false;
				// A zoom on the 1D plot hides the 2D plots.
				Drag(plotArea[0], 1, 3);
				Assert.False(plotArea[circle].Visible);

				plotArea.ZoomOut();
				Assert.True(plotArea[circle].Visible);
				Assert.False(plotArea[hiddenByCaller].Visible);
			}
		}
	}
}
