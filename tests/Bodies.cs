/*
 * Test fixtures build a 25-joint upright pose, wrap it as a BodyVector with Undefined hands and a
 * 512 by 424 image size, and write it as the semicolon record that both BodyVector's string
 * constructor and the Microsoft.Kinect sensor read. Tests start from Standing, replace single
 * joints, then pass the array to Vector or Record.
 */
using System;
using System.Globalization;
using System.Linq;
using KinectInterface;

namespace KinectTests
{
    /// <summary>
    /// Builds test bodies: a person standing upright two metres from the camera, arms hanging,
    /// and the ';' record of a body.
    /// </summary>
    static class Bodies
    {
        /// <summary>
        /// Accuracy defaults to 1; Record writes 1 or more as Tracked, 0 as Inferred and anything
        /// below 0 as NotTracked.
        /// </summary>
        public static BodyPoint Point(float x, float y, float z, int accuracy = 1)
        {
            return new BodyPoint(new Vector3D(x, y, z), accuracy);
        }

        public static BodyPoint[] Standing()
        {
            // Indexed by Joint value, so every one of the 25 slots must be filled before Record
            // reads it.
            var b = new BodyPoint[25];
            b[(int)Joint.Head] = Point(0, 0.6f, 2);
            b[(int)Joint.Neck] = Point(0, 0.45f, 2);
            b[(int)Joint.SpineShoulder] = Point(0, 0.4f, 2);
            b[(int)Joint.SpineMid] = Point(0, 0.1f, 2);
            b[(int)Joint.SpineBase] = Point(0, -0.2f, 2);
            // Side -1 builds the left half at negative X, and +1 mirrors it to the right, so both
            // halves share the same Y and Z.
            foreach (var side in new[] { -1f, 1f })
            {
                bool left = side < 0;
                b[(int)(left ? Joint.ShoulderLeft : Joint.ShoulderRight)] = Point(side * 0.2f, 0.35f, 2);
                b[(int)(left ? Joint.ElbowLeft : Joint.ElbowRight)] = Point(side * 0.2f, 0.05f, 2);
                b[(int)(left ? Joint.WristLeft : Joint.WristRight)] = Point(side * 0.2f, -0.2f, 2);
                b[(int)(left ? Joint.ThumbLeft : Joint.ThumbRight)] = Point(side * 0.18f, -0.25f, 2);
                b[(int)(left ? Joint.HandLeft : Joint.HandRight)] = Point(side * 0.2f, -0.27f, 2);
                b[(int)(left ? Joint.TipLeft : Joint.TipRight)] = Point(side * 0.2f, -0.32f, 2);
                b[(int)(left ? Joint.HipLeft : Joint.HipRight)] = Point(side * 0.1f, -0.25f, 2);
                b[(int)(left ? Joint.KneeLeft : Joint.KneeRight)] = Point(side * 0.1f, -0.65f, 2);
                b[(int)(left ? Joint.AnkleLeft : Joint.AnkleRight)] = Point(side * 0.1f, -1.05f, 2);
                // The feet sit 0.1 m nearer the camera than every other joint, at Z 1.9.
                b[(int)(left ? Joint.FootLeft : Joint.FootRight)] = Point(side * 0.1f, -1.1f, 1.9f);
            }
            return b;
        }

        public static BodyVector Vector(BodyPoint[] b)
        {
            // The 512 by 424 size matches the depth image that the Microsoft.Kinect sensor
            // projects into, and the timestamp is the call time.
            return new BodyVector(b, HandSt.Undefined, HandSt.Undefined, new ClippedEdges(), new System.Drawing.SizeF(512, 424), DateTime.Now);
        }

        /// <summary>
        /// Hand states and confidences, then per joint its sensor name, tracking state from the
        /// accuracy, X, Y, Z and four orientation fields.
        /// </summary>
        public static string Record(BodyPoint[] b, string hands = "Open;High;Open;High")
        {
            // Invariant culture keeps the decimal point a dot, so the record parses the same under
            // any locale.
            var ci = CultureInfo.InvariantCulture;
            return hands + string.Concat(Enumerable.Range(0, 25).Select(i =>
            {
                var j = (Joint)i;
                // TipLeft and TipRight differ from the sensor's HandTipLeft and HandTipRight, so
                // they are renamed; all other joint names match.
                string name = j == Joint.TipLeft ? "HandTipLeft" : j == Joint.TipRight ? "HandTipRight" : j.ToString();
                string state = b[i].Accuracy < 0 ? "NotTracked" : b[i].Accuracy == 0 ? "Inferred" : "Tracked";
                // Four orientation fields 0;0;0;1 follow X, Y and Z; for example, Head gives
                // ;Head;Tracked;0;0.6;2;0;0;0;1.
                return string.Format(ci, ";{0};{1};{2};{3};{4};0;0;0;1", name, state, b[i].Vector.X, b[i].Vector.Y, b[i].Vector.Z);
            }));
        }
    }
}
