using System;

namespace Garvaren.MotorSizer
{
	/// <summary>
	/// Central abstract class for Move Data.  It exists to provide base-level
	/// functions for Move Data without worrying about the type of data
	/// (emperical move or torque move profile, etc).
	/// </summary>
	public abstract class MoveData : MotorSizerTreeNode
	{
		#region Enums

		#endregion Enums

		#region Delegates
		/// <summary>
		/// Delegate for the MotorValidChanged event.
		/// </summary>
		public System.Windows.Forms.MethodInvoker MotorValidChanged;

		#endregion Delegates

		#region Constants

		#endregion Constants

		#region Protected Members

		/// <summary>
		/// Whether the motor is valid for running the move.
		/// </summary>
		protected bool motorValid;

		/// <summary>
		/// The reason the motor is invalid.
		/// </summary>
		protected string motorErrors;

		#endregion Protected Members

		#region Constructors

		/// <summary>
		/// Default constructor.  Sets up the graphic for the node.
		/// </summary>
		/// <param name="name">the name of the node.</param>
		public MoveData( string name ) : base( name )
		{
			// Every move node shows the same move icon, whatever the subclass.
			this.Override.NodeAppearance.Image = Garvaren.MotorSizer.Properties.Resources.Move16x16;
		}

		#endregion Constructors

		#region Destructor

		#endregion Destructor

		#region Interface

		#region Properties

		/// <summary>
		/// Whether the motor is valid for running the move, calculated in ValidateMotor
		/// </summary>
		public bool MotorValid
		{
			// Holds the result of the last ValidateMotor call and is not recalculated when read.
			get{ return this.motorValid; }
		}
		
		/// <summary>
		/// The reason the motor is invalid, calculated in ValidateMotor.  If the motor is valid,
		/// this error will be an empty string.
		/// </summary>
		public string MotorErrors
		{
			get{ return this.motorErrors; }
		}

        /// <summary>
        /// The time unit of the move.
        /// </summary>
        public virtual TimeUnit TimeUnit
        {
            // Moves use seconds unless a subclass overrides this.
            get { return TimeUnit.Seconds; }
        }

        /// <summary>
        /// Scale factor to convert between linear bus and phase bus voltage.
        /// </summary>
        public static readonly double BusVoltageScaleFactor = 1 / 0.866;

		#endregion Properties

		#region Public Members

		/// <summary>
		/// Abstract function, to be implemented by any class that inherits from MoveData.
		/// Generates the plot points for the move.
		/// </summary>
		/// <param name="points">The number of points to generate.</param>
		/// <returns>The plot data for the move.</returns>
		public abstract MotorSizerPlotData GeneratePlot( int points );

		/// <summary>
		/// Abstract function, similar to GeneratePlot.  The units are for the axis of the plot.
		/// </summary>
		/// <param name="points">The number of points to generate.</param>
		/// <param name="distanceUnit">What to divide the positions by.</param>
		/// <param name="speedUnit">What to divide the speeds by.</param>
		/// <param name="accelerationUnit">What to divide the accelerations by.</param>
		/// <param name="timeUnit">What to divide the times by.</param>
		/// <returns>The plot data for the move.</returns>
		public abstract MotorSizerPlotData GeneratePlot( int points, object distanceUnit, object speedUnit, object accelerationUnit, object timeUnit );

		/// <summary>
		/// Checks a motor against the move data to see if it's capable of doing the move.
		/// </summary>
		/// <param name="motor">The motor to validate.</param>
		/// <returns>True if the motor is valid, false if not.  Sets the motor errors and motor valid fields.</returns>
		public abstract bool ValidateMotor( MotorData motor );

		/// <summary>
		/// Abstract function to make a clone of the data.
		/// </summary>
		/// <returns>Returns the cloned object.</returns>
		public abstract MoveData Clone();

		#endregion Public Members

		#endregion Interface
	}
}
