/*
 * Carries one availability flag, set only by the constructor and read-only to other code.
 */
namespace KinectInterface.Interfaces {
    public class KinectSensorEventArgs : System.EventArgs {
        public KinectSensorEventArgs(bool isAvailable) {
            IsAvailable = isAvailable;
        }

        public bool IsAvailable { get; private set; }
    }
}
