// STAND-IN for the Kinect SDK 2.0 (Microsoft.Kinect) and the Kinect v2 device, which no registry
// serves and which needs the camera. It holds only the members that CyraVo calls and, instead of a
// camera, plays a recording: the text file named by the environment variable KINECT_RECORDING,
// one body a line, in the ';' record that KinectInterface.BodyVector(string, DateTime) reads
// (hand states and confidences, then per joint its JointType name, TrackingState name, X, Y, Z in
// metres and four orientation fields). Without the variable or the file the sensor opens with no
// frames, as an unplugged one does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Microsoft.Kinect
{
    /// <summary>
    /// In the order that CyraVo's Sensor reads them.
    /// </summary>
    public enum JointType
    {
        Head, Neck, SpineShoulder, SpineMid, SpineBase,
        ShoulderLeft, ElbowLeft, WristLeft, ThumbLeft, HandLeft, HandTipLeft,
        ShoulderRight, ElbowRight, WristRight, ThumbRight, HandRight, HandTipRight,
        HipLeft, KneeLeft, AnkleLeft, FootLeft,
        HipRight, KneeRight, AnkleRight, FootRight
    }

    public enum TrackingState { NotTracked, Inferred, Tracked }

    public enum HandState { Unknown, NotTracked, Open, Closed, Lasso }

    public enum TrackingConfidence { Low, High }

    [Flags]
    public enum FrameEdges { None = 0, Top = 1, Right = 2, Bottom = 4, Left = 8 }

    public struct CameraSpacePoint
    {
        public float X;
        public float Y;
        public float Z;
    }

    public struct DepthSpacePoint
    {
        public float X;
        public float Y;
    }

    public struct Joint
    {
        public CameraSpacePoint Position;
        public TrackingState TrackingState;
    }

    /// <summary>
    /// One body of a frame. A new one is untracked, with every joint NotTracked at (0, 0, 0).
    /// </summary>
    public sealed class Body
    {
        private readonly Dictionary<JointType, Joint> _joints =
            Enum.GetValues(typeof(JointType)).Cast<JointType>().ToDictionary(j => j, j => new Joint());

        public bool IsTracked { get; private set; }
        public IReadOnlyDictionary<JointType, Joint> Joints { get { return _joints; } }
        public HandState HandLeftState { get; private set; }
        public TrackingConfidence HandLeftConfidence { get; private set; }
        public HandState HandRightState { get; private set; }
        public TrackingConfidence HandRightConfidence { get; private set; }
        public FrameEdges ClippedEdges { get; private set; }

        /// <summary>
        /// Reads one recorded line. Each tracked joint whose projection falls outside the depth
        /// image sets that edge in ClippedEdges.
        /// </summary>
        internal static Body FromRecord(string line, CoordinateMapper mapper, FrameDescription image)
        {
            string[] f = line.Split(';');
            var body = new Body
            {
                IsTracked = true,
                HandLeftState = Parse<HandState>(f[0]),
                HandLeftConfidence = Parse<TrackingConfidence>(f[1]),
                HandRightState = Parse<HandState>(f[2]),
                HandRightConfidence = Parse<TrackingConfidence>(f[3])
            };
            for (int i = 4; i < f.Length; i += 9)
            {
                var joint = new Joint
                {
                    TrackingState = Parse<TrackingState>(f[i + 1]),
                    Position = new CameraSpacePoint
                    {
                        X = float.Parse(f[i + 2], CultureInfo.InvariantCulture),
                        Y = float.Parse(f[i + 3], CultureInfo.InvariantCulture),
                        Z = float.Parse(f[i + 4], CultureInfo.InvariantCulture)
                    }
                };
                body._joints[Parse<JointType>(f[i])] = joint;
                DepthSpacePoint p = mapper.MapCameraPointToDepthSpace(joint.Position);
                if (joint.TrackingState != TrackingState.Tracked || float.IsInfinity(p.X))
                    continue;
                if (p.X < 0) body.ClippedEdges |= FrameEdges.Left;
                if (p.X >= image.Width) body.ClippedEdges |= FrameEdges.Right;
                if (p.Y < 0) body.ClippedEdges |= FrameEdges.Top;
                if (p.Y >= image.Height) body.ClippedEdges |= FrameEdges.Bottom;
            }
            return body;
        }

        private static T Parse<T>(string name)
        {
            return (T)Enum.Parse(typeof(T), name);
        }
    }

    public sealed class FrameDescription
    {
        internal FrameDescription(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }
        public int Height { get; private set; }
    }

    public sealed class DepthFrameSource
    {
        private readonly FrameDescription _description = new FrameDescription(512, 424);

        public FrameDescription FrameDescription { get { return _description; } }
    }

    /// <summary>
    /// A pinhole projection into the depth image: centre (256, 212), focal length 365 pixels,
    /// camera Y up and image Y down.
    /// </summary>
    public sealed class CoordinateMapper
    {
        private const float Focal = 365f;

        public DepthSpacePoint MapCameraPointToDepthSpace(CameraSpacePoint p)
        {
            if (p.Z <= 0)
                return new DepthSpacePoint { X = float.NegativeInfinity, Y = float.NegativeInfinity };
            return new DepthSpacePoint { X = 256 + Focal * p.X / p.Z, Y = 212 - Focal * p.Y / p.Z };
        }
    }

    public sealed class BodyFrame : IDisposable
    {
        private readonly Body _body;

        internal BodyFrame(Body body)
        {
            _body = body;
        }

        /// <summary>
        /// The recorded body goes in the first slot, untracked bodies in the others.
        /// </summary>
        public void GetAndRefreshBodyData(IList<Body> bodies)
        {
            for (int i = 0; i < bodies.Count; i++)
                bodies[i] = i == 0 ? _body : new Body();
        }

        public void Dispose() { }
    }

    public sealed class BodyFrameReference
    {
        private readonly BodyFrame _frame;

        internal BodyFrameReference(BodyFrame frame)
        {
            _frame = frame;
        }

        public BodyFrame AcquireFrame()
        {
            return _frame;
        }
    }

    public sealed class BodyFrameArrivedEventArgs : EventArgs
    {
        internal BodyFrameArrivedEventArgs(BodyFrameReference frameReference)
        {
            FrameReference = frameReference;
        }

        public BodyFrameReference FrameReference { get; private set; }
    }

    public sealed class BodyFrameReader : IDisposable
    {
        private readonly BodyFrameSource _source;

        internal BodyFrameReader(BodyFrameSource source)
        {
            _source = source;
        }

        public event EventHandler<BodyFrameArrivedEventArgs> FrameArrived;

        internal void Send(Body body)
        {
            FrameArrived?.Invoke(this, new BodyFrameArrivedEventArgs(new BodyFrameReference(new BodyFrame(body))));
        }

        /// <summary>
        /// Closes the reader: its source sends it no more frames.
        /// </summary>
        public void Dispose()
        {
            _source.Close(this);
        }
    }

    public sealed class BodyFrameSource
    {
        private readonly List<BodyFrameReader> _readers = new List<BodyFrameReader>();

        public int BodyCount { get { return 6; } }

        public BodyFrameReader OpenReader()
        {
            var reader = new BodyFrameReader(this);
            lock (_readers)
                _readers.Add(reader);
            return reader;
        }

        internal void Close(BodyFrameReader reader)
        {
            lock (_readers)
                _readers.Remove(reader);
        }

        internal void Send(Body body)
        {
            BodyFrameReader[] readers;
            lock (_readers)
                readers = _readers.ToArray();
            foreach (var reader in readers)
                reader.Send(body);
        }
    }

    public sealed class IsAvailableChangedEventArgs : EventArgs
    {
        internal IsAvailableChangedEventArgs(bool isAvailable)
        {
            IsAvailable = isAvailable;
        }

        public bool IsAvailable { get; private set; }
    }

    /// <summary>
    /// The one sensor. Open plays the recording from its first line, one frame every 33 ms on a
    /// background thread, and then keeps sending the last body; Close stops the frames.
    /// </summary>
    public sealed class KinectSensor
    {
        private static readonly KinectSensor _default = new KinectSensor();
        private readonly object _lock = new object();
        private readonly BodyFrameSource _bodyFrameSource = new BodyFrameSource();
        private readonly DepthFrameSource _depthFrameSource = new DepthFrameSource();
        private readonly CoordinateMapper _coordinateMapper = new CoordinateMapper();
        private Thread _frames;

        private KinectSensor() { }

        public static KinectSensor GetDefault()
        {
            return _default;
        }

        public event EventHandler<IsAvailableChangedEventArgs> IsAvailableChanged;

        public bool IsOpen { get; private set; }
        public BodyFrameSource BodyFrameSource { get { return _bodyFrameSource; } }
        public DepthFrameSource DepthFrameSource { get { return _depthFrameSource; } }
        public CoordinateMapper CoordinateMapper { get { return _coordinateMapper; } }

        public void Open()
        {
            string path = Environment.GetEnvironmentVariable("KINECT_RECORDING");
            lock (_lock)
            {
                IsOpen = true;
                if (string.IsNullOrEmpty(path) || !File.Exists(path))
                    return;
                var recording = File.ReadAllLines(path).Where(l => l.Trim().Length > 0)
                    .Select(l => Body.FromRecord(l, _coordinateMapper, _depthFrameSource.FrameDescription)).ToList();
                _frames = new Thread(() => SendFrames(recording)) { IsBackground = true };
                _frames.Start();
            }
            IsAvailableChanged?.Invoke(this, new IsAvailableChangedEventArgs(true));
        }

        public void Close()
        {
            bool wasAvailable;
            lock (_lock)
            {
                IsOpen = false;
                wasAvailable = _frames != null;
                _frames = null;
            }
            if (wasAvailable)
                IsAvailableChanged?.Invoke(this, new IsAvailableChangedEventArgs(false));
        }

        /// <summary>
        /// Runs on its own thread, as the device's frames do, and ends once Close or a new Open
        /// has replaced it.
        /// </summary>
        private void SendFrames(List<Body> recording)
        {
            for (int next = 0; ; next = Math.Min(next + 1, recording.Count - 1))
            {
                Thread.Sleep(33);
                lock (_lock)
                {
                    if (_frames != Thread.CurrentThread)
                        return;
                    if (recording.Count > 0)
                        _bodyFrameSource.Send(recording[next]);
                }
            }
        }
    }
}
