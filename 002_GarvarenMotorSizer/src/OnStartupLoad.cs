namespace Garvaren.MotorSizer {
    /// <summary>
    /// What do do onloading 
    /// </summary>
    public enum OnStartupLoad {
        /// <summary>
        /// Create a new file using the user defaults
        /// </summary>
        New,
        /// <summary>
        /// Load the previous file
        /// </summary>
        Previous,
        /// <summary>
        /// Clear everything
        /// </summary>
        Blank
    }
}
