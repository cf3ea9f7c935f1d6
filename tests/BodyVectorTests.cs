/*
 * Parses records from Bodies.Record into BodyVector and checks that joint positions, accuracies
 * and hand states come back unchanged, that a hand state needs High confidence and a known name,
 * and that an unknown joint name throws with that name in its message.
 */
using System;
using KinectInterface;
using Xunit;

namespace KinectTests
{
    public class BodyVectorTests
    {
        [Fact]
        public void RecordGivesJointsAccuraciesAndHands()
        {
            var b = Bodies.Standing();
            // Accuracy 0 and -1 exercise the Inferred and NotTracked branches of the record.
            b[(int)Joint.WristLeft] = Bodies.Point(-0.2f, -0.2f, 2, 0);
            b[(int)Joint.KneeRight] = Bodies.Point(0, 0, 0, -1);

            var body = new BodyVector(Bodies.Record(b, "Closed;High;Lasso;High"), DateTime.Now);

            for (int i = 0; i < 25; i++)
            {
                Assert.Equal(b[i].Vector, body[(Joint)i].Vector);
                Assert.Equal(b[i].Accuracy, body[(Joint)i].Accuracy);
            }
            Assert.Equal(HandSt.Closed, body.LeftHand);
            Assert.Equal(HandSt.Lasso, body.RightHand);
        }

        [Fact]
        public void HandStateNeedsHighConfidenceAndAKnownName()
        {
            // A Closed left hand with Low confidence and an Unknown right hand must both give
            // Undefined.
            var body = new BodyVector(Bodies.Record(Bodies.Standing(), "Closed;Low;Unknown;High"), DateTime.Now);

            Assert.Equal(HandSt.Undefined, body.LeftHand);
            Assert.Equal(HandSt.Undefined, body.RightHand);
        }

        [Fact]
        public void UnknownJointNameThrows()
        {
            // ElbowLeft occurs once in the record, so only that joint's name is broken.
            string record = Bodies.Record(Bodies.Standing()).Replace("ElbowLeft", "Elbow");

            var e = Assert.Throws<Exception>(() => new BodyVector(record, DateTime.Now));
            Assert.Contains("Elbow", e.Message);
        }
    }
}
