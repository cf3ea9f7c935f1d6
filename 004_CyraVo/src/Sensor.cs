/*
 * Wraps the default Kinect sensor as a two-stage producer/consumer pipeline. Frame events push the
 * first tracked body of each frame, with a timestamp, into an input queue. A background task
 * started by Start drains that queue, maps 25 joints into camera and depth coordinates, and pushes
 * BodyVector results into an output queue that callers poll through NextBody. Enqueues and
 * dequeues on each queue happen under that queue's own lock object. Stop unhooks the reader,
 * closes the sensor, then cancels and waits for the task; sensor availability changes are
 * re-raised as AvailableChanged.
 */
using KinectInterface;
using KinectInterface.Interfaces;
using Microsoft.Kinect;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace CyraVo
{
    public class Sensor : ISensor
    {
        /// <summary>
        /// Obtained once in the constructor; its IsOpen state decides whether Start and Stop do
        /// anything.
        /// </summary>
        private KinectSensor _kSensor = null;
        /// <summary>
        /// Exists only between Start and Stop, and is null otherwise.
        /// </summary>
        private BodyFrameReader _bReader = null;
        /// <summary>
        /// Output queue: filled by ConvertBodies and drained by NextBody under _vLock.
        /// </summary>
        private Queue<BodyVector> _bodiesV = new Queue<BodyVector>();
        /// <summary>
        /// Input queue: filled by Body_FrameArrived and drained by ConvertBodies under _bLock.
        /// </summary>
        private Queue<BodyTM> _bodies = new Queue<BodyTM>();
        /// <summary>
        /// Used only as the monitor for _bodies, while _vLock serves _bodiesV.
        /// </summary>
        private string _bLock = "";
        private string _vLock = "";
        /// <summary>
        /// Created together with _cancel in Start, and disposed and nulled together with it in
        /// Stop.
        /// </summary>
        private Task _convertTask = null;
        private System.Threading.CancellationTokenSource _cancel = null;

        public event KinectSensorEventHandler AvailableChanged = null;

        public Sensor()
        {
            _kSensor = KinectSensor.GetDefault();
            _kSensor.IsAvailableChanged += Sensor_IsAvailableChanged;
        }

        public bool IsOpen
        {
            get { return _kSensor.IsOpen; }
        }

        /// <summary>
        /// Gives null when no converted body is waiting, so callers poll instead of blocking; each
        /// call removes the oldest item.
        /// </summary>
        public BodyVector NextBody
        {
            get
            {
                BodyVector b = null;
                if (_bodiesV.Count > 0)
                {
                    lock (_vLock)
                    {
                        b = _bodiesV.Dequeue();
                    }
                }
                return b;
            }
        }

        public void Start()
        {
            // A second Start on an open sensor does nothing, so no second frame handler or
            // conversion task is added.
            if (!_kSensor.IsOpen)
            {
                // Emptied so bodies left from an earlier session are not returned.
                _bodies.Clear();
                _bodiesV.Clear();
                _kSensor.Open();
                _bReader = _kSensor.BodyFrameSource.OpenReader();
                _bReader.FrameArrived += Body_FrameArrived;
                _cancel = new System.Threading.CancellationTokenSource();
                // ConvertBodies reads _cancel for its loop condition, so the token source is
                // created before the task.
                _convertTask = Task.Run(() => { ConvertBodies(); }, _cancel.Token);
            }
        }

        public void Stop()
        {
            // Stop on a closed sensor does nothing.
            if (_kSensor.IsOpen)
            {
                _bReader.FrameArrived -= Body_FrameArrived;
                _bReader.Dispose();
                _bReader = null;
                // The frame handler is unhooked and the reader released before the sensor closes,
                // so no new bodies are queued while the conversion task winds down.
                _kSensor.Close();
                try
                {
                    // Cancel makes the loop condition in ConvertBodies fail, and WaitAll blocks
                    // until the loop exits; any exception from the wait is dropped by the empty
                    // catch.
                    _cancel.Cancel();
                    Task.WaitAll(_convertTask);
                }
                catch { }
                finally
                {
                    // Done in finally so the task and token source are released even when the wait
                    // throws.
                    _convertTask.Dispose();
                    _cancel.Dispose();
                    _convertTask = null;
                    _cancel = null;
                }
            }
        }

        /// <summary>
        /// Maps tracking state onto the score stored in BodyPoint: -1 for not tracked, 0 for
        /// inferred, and 1 for tracked or any other value.
        /// </summary>
        private int TrackingAccuracy(TrackingState st)
        {
            switch (st)
            {
                case TrackingState.NotTracked : return -1;
                case TrackingState.Inferred : return 0;
                default : return 1;
            }
        }

        private void Sensor_IsAvailableChanged(object sender, IsAvailableChangedEventArgs e)
        {
            // The sender is this wrapper, not the SDK sensor, and nothing happens when no handler
            // is attached.
            AvailableChanged?.Invoke(this, new KinectSensorEventArgs(e.IsAvailable));
        }

        private void Body_FrameArrived(object sender, BodyFrameArrivedEventArgs e)
        {
            try
            {
                // AcquireFrame can return null when the frame is no longer available, and that
                // frame is skipped; the using block releases the frame after reading.
                using (BodyFrame frame = e.FrameReference.AcquireFrame())
                {
                    if (frame != null)
                    {
                        // Sized to the source's body count so GetAndRefreshBodyData can fill every
                        // slot.
                        Body[] bodies = new Body[_kSensor.BodyFrameSource.BodyCount];
                        frame.GetAndRefreshBodyData(bodies);
                        foreach (var body in bodies)
                        {
                            // Only the first tracked body in slot order is queued per frame,
                            // because the break ends the scan; with two people tracked, the second
                            // is never used.
                            if (body.IsTracked)
                            {
                                lock (_bLock)
                                {
                                    // The time is taken when the frame is handled, not from the
                                    // frame itself.
                                    _bodies.Enqueue(new BodyTM(body, DateTime.Now));
                                }
                                break;
                            }
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Builds one BodyPoint from a joint's camera-space position, adding a depth-image point
        /// only when the mapping gives finite coordinates.
        /// </summary>
        private BodyPoint TranslateBodyJoint(JointType bj, Body b)
        {
            BodyPoint bp;
            CameraSpacePoint csp = b.Joints[bj].Position;
            // A negative depth is clamped before mapping, so Z = -0.3 becomes 0.1, and that
            // clamped value is also stored in the Vector3D.
            if (csp.Z < 0)
                csp.Z = 0.1f;
            DepthSpacePoint dsp = _kSensor.CoordinateMapper.MapCameraPointToDepthSpace(csp);
            // The mapper can return infinite coordinates for points it cannot project; such joints
            // use the constructor without a 2D point.
            if (!Single.IsInfinity(dsp.X) && !Single.IsInfinity(dsp.Y))
                bp = new BodyPoint(new Vector3D(csp.X, csp.Y, csp.Z), new PointF(dsp.X, dsp.Y), TrackingAccuracy(b.Joints[bj].TrackingState));
            else
                bp = new BodyPoint(new Vector3D(csp.X, csp.Y, csp.Z), TrackingAccuracy(b.Joints[bj].TrackingState));
            return bp;
        }

        /// <summary>
        /// Hand states are reported only when the SDK is highly confident, and every other case
        /// becomes Undefined.
        /// </summary>
        private HandSt HState(HandState hs, TrackingConfidence tc)
        {
            if (tc == TrackingConfidence.High)
            {
                switch (hs)
                {
                    case HandState.Closed : return HandSt.Closed;
                    case HandState.Lasso : return HandSt.Lasso;
                    case HandState.Open : return HandSt.Open;
                    default : return HandSt.Undefined;
                }                
            }
            return HandSt.Undefined;
        }

        private void ConvertBodies()
        {
            // Runs until Stop cancels, converting at most one queued body on each pass.
            while (!_cancel.Token.IsCancellationRequested)
            {
                if (_bodies.Count > 0)
                {
                    BodyTM btm;
                    lock (_bLock)
                    {
                        btm = _bodies.Dequeue();
                    }
                    // The slot of each joint is fixed by these assignments, for example bp[0] the
                    // head and bp[24] the right foot, so reordering them changes what each index
                    // means in the BodyVector.
                    BodyPoint[] bp = new BodyPoint[25];
                    bp[0] = TranslateBodyJoint(JointType.Head, btm.Body);
                    bp[1] = TranslateBodyJoint(JointType.Neck, btm.Body);
                    bp[2] = TranslateBodyJoint(JointType.SpineShoulder, btm.Body);
                    bp[3] = TranslateBodyJoint(JointType.SpineMid, btm.Body);
                    bp[4] = TranslateBodyJoint(JointType.SpineBase, btm.Body);
                    bp[5] = TranslateBodyJoint(JointType.ShoulderLeft, btm.Body);
                    bp[6] = TranslateBodyJoint(JointType.ElbowLeft, btm.Body);
                    bp[7] = TranslateBodyJoint(JointType.WristLeft, btm.Body);
                    bp[8] = TranslateBodyJoint(JointType.ThumbLeft, btm.Body);
                    bp[9] = TranslateBodyJoint(JointType.HandLeft, btm.Body);
                    bp[10] = TranslateBodyJoint(JointType.HandTipLeft, btm.Body);
                    bp[11] = TranslateBodyJoint(JointType.ShoulderRight, btm.Body);
                    bp[12] = TranslateBodyJoint(JointType.ElbowRight, btm.Body);
                    bp[13] = TranslateBodyJoint(JointType.WristRight, btm.Body);
                    bp[14] = TranslateBodyJoint(JointType.ThumbRight, btm.Body);
                    bp[15] = TranslateBodyJoint(JointType.HandRight, btm.Body);
                    bp[16] = TranslateBodyJoint(JointType.HandTipRight, btm.Body);
                    bp[17] = TranslateBodyJoint(JointType.HipLeft, btm.Body);
                    bp[18] = TranslateBodyJoint(JointType.KneeLeft, btm.Body);
                    bp[19] = TranslateBodyJoint(JointType.AnkleLeft, btm.Body);
                    bp[20] = TranslateBodyJoint(JointType.FootLeft, btm.Body);
                    bp[21] = TranslateBodyJoint(JointType.HipRight, btm.Body);
                    bp[22] = TranslateBodyJoint(JointType.KneeRight, btm.Body);
                    bp[23] = TranslateBodyJoint(JointType.AnkleRight, btm.Body);
                    bp[24] = TranslateBodyJoint(JointType.FootRight, btm.Body);
                    // Combines the joints, both hand states filtered by confidence, the four
                    // clipped-edge flags in top, right, bottom, left order, the depth frame size
                    // the 2D points were mapped into, and the original timestamp.
                    BodyVector bv = new BodyVector(bp, HState(btm.Body.HandLeftState, btm.Body.HandLeftConfidence), 
                        HState(btm.Body.HandRightState, btm.Body.HandRightConfidence), 
                        new ClippedEdges(btm.Body.ClippedEdges.HasFlag(FrameEdges.Top), 
                        btm.Body.ClippedEdges.HasFlag(FrameEdges.Right), 
                        btm.Body.ClippedEdges.HasFlag(FrameEdges.Bottom), 
                        btm.Body.ClippedEdges.HasFlag(FrameEdges.Left)),
                        new SizeF(_kSensor.DepthFrameSource.FrameDescription.Width, _kSensor.DepthFrameSource.FrameDescription.Height), btm.Time);
                    // Appended under _vLock so NextBody can take it.
                    lock (_vLock)
                    {
                        _bodiesV.Enqueue(bv);
                    }
                }
            }
        }
    }
}
