using System.Windows.Forms;

namespace Garvaren.MotorSizer.Sequences_Linear
{
    /// <summary>
    /// User control which displays a rotary motor object.
    /// </summary>
    public partial class DisplayControlRotaryMotor : UserControl
    {
        /// <summary>
        /// Default constructor.  
        /// </summary>
        public DisplayControlRotaryMotor()
        {
            InitializeComponent();            
        }
        /// <summary>
        /// Property for selecting the motor to display.
        /// </summary>
        public RotaryMotorData Motor
        {
            get
            {
                return motor;
            }
            set
            {
                motor = value;
                // Replacing the DataSource makes the read-only entries show this motor in place of
                // the one made by InitializeComponent.
                motorDataBindingSource.DataSource = motor;
                // Forces every bound entry to re-read its value; false keeps the existing property
                // list.
                motorDataBindingSource.ResetBindings(false);
            }
        }

    }
}
