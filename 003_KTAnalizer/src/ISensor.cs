namespace KinectInterface.Interfaces {
    /// <summary>
    /// A body source that the program loads from a plug-in.
    /// </summary>
    public interface ISensor {
        /// <summary>
        /// The oldest body not yet taken, or null when none is waiting.
        /// </summary>
        BodyVector NextBody { get; }

        void Start();

        void Stop();
    }
}
