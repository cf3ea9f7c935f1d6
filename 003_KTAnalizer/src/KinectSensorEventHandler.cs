/*
 * Signature for handlers receiving a sender and its KinectSensorEventArgs availability flag.
 */
namespace KinectInterface.Interfaces {
    public delegate void KinectSensorEventHandler(object sender, KinectSensorEventArgs e);
}
