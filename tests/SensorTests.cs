/*
 * Runs CyraVo's Sensor on the Microsoft.Kinect classes, which play a recording: each test writes a
 * temporary file, points KINECT_RECORDING at it, starts the sensor and polls NextBody. Dispose
 * clears the variable and deletes the file after each test, so no recording carries over to the
 * next test. The tests check the first parsed body and the repeating last one, the availability
 * events, and that Stop closes its frame reader.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using CyraVo;
using KinectInterface;
using KinectInterface.Interfaces;
using Xunit;

namespace KinectTests
{
    /// <summary>
    /// CyraVo's Sensor on the device stand-in, which plays the file named by KINECT_RECORDING.
    /// </summary>
    public class SensorTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance for each fact, so each test gets its own empty file.
        /// </summary>
        private readonly string _recording = Path.GetTempFileName();

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("KINECT_RECORDING", null);
            File.Delete(_recording);
        }

        private void Record(params string[] lines)
        {
            File.WriteAllLines(_recording, lines);
            // The variable is read when the sensor opens, so it must be set before Start.
            Environment.SetEnvironmentVariable("KINECT_RECORDING", _recording);
        }

        /// <summary>
        /// Busy-polls NextBody until count bodies arrive or 10 seconds pass, so a stalled sensor
        /// gives a short list rather than a hung test.
        /// </summary>
        private static List<BodyVector> Take(ISensor sensor, int count)
        {
            var bodies = new List<BodyVector>();
            var clock = Stopwatch.StartNew();
            while (bodies.Count < count && clock.ElapsedMilliseconds < 10000)
            {
                var body = sensor.NextBody;
                if (body != null)
                    bodies.Add(body);
            }
            return bodies;
        }

        [Fact]
        public void StreamsRecordedBodies()
        {
            var first = Bodies.Standing();
            first[(int)Joint.WristLeft] = Bodies.Point(-0.2f, -0.2f, 2, 0);
            // X -1.9 at Z 2 projects to 256 + 365 * (-1.9) / 2 = -90.75, left of the image, which
            // sets Clip.Left.
            first[(int)Joint.TipLeft] = Bodies.Point(-1.9f, -0.32f, 2);
            // Z 0 cannot be projected, and the test expects a NaN point for this NotTracked joint
            // and no clipping from it.
            first[(int)Joint.KneeRight] = Bodies.Point(0, 0, 0, -1);
            Record(Bodies.Record(first, "Closed;High;Lasso;High"), Bodies.Record(Bodies.Standing()));
            var sensor = new Sensor();

            sensor.Start();
            // Three bodies take the first line and then the second line at least twice, because
            // playback keeps resending the last line.
            var bodies = Take(sensor, 3);
            sensor.Stop();

            Assert.Equal(3, bodies.Count);
            var body = bodies[0];
            for (int i = 0; i < 25; i++)
            {
                Assert.Equal(first[i].Vector, body[(Joint)i].Vector);
                Assert.Equal(first[i].Accuracy, body[(Joint)i].Accuracy);
            }
            Assert.Equal(HandSt.Closed, body.LeftHand);
            Assert.Equal(HandSt.Lasso, body.RightHand);
            Assert.Equal(new System.Drawing.SizeF(512, 424), body.Size);
            Assert.Equal(256, body[Joint.Head].Point.X, 3);
            // Head Y 0.6 at Z 2 maps to 212 - 365 * 0.6 / 2 = 102.5 pixels, since image Y grows
            // downward.
            Assert.Equal(212 - 365 * 0.6f / 2, body[Joint.Head].Point.Y, 3);
            Assert.True(float.IsNaN(body[Joint.KneeRight].Point.X));
            Assert.True(body.Clip.Left);
            Assert.False(body.Clip.Right || body.Clip.Top || body.Clip.Bottom);
            // The last line repeats as a person standing still.
            Assert.All(bodies.GetRange(1, 2), b => Assert.Equal(HandSt.Open, b.LeftHand));
            Assert.All(bodies.GetRange(1, 2), b => Assert.False(b.Clip.Left));

            // Drains the queued bodies; after Stop no frame may arrive during the 200 ms wait.
            while (sensor.NextBody != null) { }
            System.Threading.Thread.Sleep(200);
            Assert.Null(sensor.NextBody);
        }

        [Fact]
        public void ReportsAvailabilityOnStartAndStop()
        {
            Record(Bodies.Record(Bodies.Standing()));
            var sensor = new Sensor();
            var seen = new List<bool>();
            // The handler records each IsAvailable in event order, so the assertion checks both
            // the values and their order.
            sensor.AvailableChanged += (s, e) => seen.Add(e.IsAvailable);

            sensor.Start();
            sensor.Stop();

            Assert.Equal(new[] { true, false }, seen);
        }

        /// <summary>
        /// The device sends each frame to every reader still open on it, so a reader that Stop
        /// leaves open would get the frames of the next Play.
        /// </summary>
        [Fact]
        public void StopReleasesTheFrameReader()
        {
            Record(Bodies.Record(Bodies.Standing()));
            var sensor = new Sensor();
            sensor.Start();
            // Reads the private _bReader field by reflection to keep the reader that the first
            // Start opened.
            var reader = (Microsoft.Kinect.BodyFrameReader)typeof(Sensor).GetField("_bReader", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sensor);
            sensor.Stop();
            int frames = 0;
            // Subscribes only after Stop, so any count must come from frames of the second Start.
            reader.FrameArrived += (s, e) => frames++;

            sensor.Start();
            // At one frame every 33 ms, about six frames would reach a reader still left open.
            System.Threading.Thread.Sleep(200);
            sensor.Stop();

            Assert.Equal(0, frames);
        }
    }
}
