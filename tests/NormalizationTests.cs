/*
 * Checks NormalizedBody's two-digit limb codes on a standing pose, a forearm bent at a right angle
 * and a mirrored pose, and that NormalizedBody agrees with the separate per-limb normalizer
 * classes. CompleteBody must be the nine part codes joined in a fixed order, and CompleteBodyData
 * must be that same string read back two digits at a time as numbers.
 */
using System.Linq;
using KinectInterface;
using KinectInterface.Normalization;
using Xunit;

namespace KinectTests
{
    public class NormalizationTests
    {
        [Fact]
        public void StandingBodyCodesAllPartsInOrder()
        {
            // Both arms hang straight in Standing, and the test expects code 25 for each such
            // forearm.
            var n = new NormalizedBody(Bodies.Vector(Bodies.Standing()));

            Assert.Equal("25", n.LeftForearm);
            Assert.Equal("25", n.RightForearm);
            // The fixed order is forearms, arms, shins, legs and then torso, with left always
            // before right.
            Assert.Equal(n.LeftForearm + n.RightForearm + n.LeftArm + n.RightArm + n.LeftShin + n.RightShin
                + n.LeftLeg + n.RightLeg + n.Torso, n.CompleteBody);
            // Each pair of characters becomes one number; for example, a CompleteBody starting
            // 2525 gives data starting 25, 25.
            Assert.Equal(Enumerable.Range(0, n.CompleteBody.Length / 2).Select(i => double.Parse(n.CompleteBody.Substring(2 * i, 2))),
                n.CompleteBodyData);
        }

        [Fact]
        public void ForearmBentAtRightAngleCodes16()
        {
            var b = Bodies.Standing();
            // The wrist moves to the elbow's height and 0.25 m toward the camera, so the forearm
            // (0, 0, -0.25) meets the upper arm (0, -0.3, 0) at a right angle.
            b[(int)Joint.WristLeft] = Bodies.Point(-0.2f, 0.05f, 1.75f);

            var n = new NormalizedBody(Bodies.Vector(b));

            Assert.Equal("16", n.LeftForearm);
            Assert.Equal("25", n.RightForearm);
            // Only the left wrist moved, yet the test expects the right arm code to end in 00 and
            // to differ from the left arm code.
            Assert.EndsWith("00", n.RightArm);
            Assert.NotEqual(n.RightArm, n.LeftArm);
        }

        [Fact]
        public void MirrorPoseGivesEqualSides()
        {
            var b = Bodies.Standing();
            foreach (var side in new[] { -1f, 1f })
            {
                bool left = side < 0;
                // Each side gets the same joints with X negated, so left and right codes must
                // match even though every limb has left its hanging position.
                b[(int)(left ? Joint.ElbowLeft : Joint.ElbowRight)] = Bodies.Point(side * 0.45f, 0.2f, 1.9f);
                b[(int)(left ? Joint.WristLeft : Joint.WristRight)] = Bodies.Point(side * 0.5f, 0.45f, 1.8f);
                b[(int)(left ? Joint.KneeLeft : Joint.KneeRight)] = Bodies.Point(side * 0.15f, -0.3f, 1.6f);
                b[(int)(left ? Joint.AnkleLeft : Joint.AnkleRight)] = Bodies.Point(side * 0.15f, -0.7f, 1.65f);
            }

            var n = new NormalizedBody(Bodies.Vector(b));

            // Ensures the forearms really bent, so equal sides are not just two copies of the
            // hanging code.
            Assert.NotEqual("25", n.LeftForearm);
            Assert.Equal(n.LeftForearm, n.RightForearm);
            Assert.Equal(n.LeftArm, n.RightArm);
            Assert.Equal(n.LeftShin, n.RightShin);
            Assert.Equal(n.LeftLeg, n.RightLeg);
        }

        [Fact]
        public void PerLimbClassesMatchNormalizedBody()
        {
            var b = Bodies.Standing();
            b[(int)Joint.WristLeft] = Bodies.Point(-0.2f, 0.05f, 1.75f);
            // Moves joints on both arms and the left leg so that the sides differ and each
            // per-limb comparison below checks a distinct pose.
            b[(int)Joint.ElbowRight] = Bodies.Point(0.45f, 0.3f, 2);
            b[(int)Joint.WristRight] = Bodies.Point(0.6f, 0.5f, 2);
            b[(int)Joint.KneeLeft] = Bodies.Point(-0.1f, -0.3f, 1.6f);
            b[(int)Joint.AnkleLeft] = Bodies.Point(-0.1f, -0.7f, 1.6f);
            var body = Bodies.Vector(b);

            var n = new NormalizedBody(body);

            Assert.Equal(n.LeftForearm, new LeftForearmNormalizer(body, "").NormalizedPosition);
            Assert.Equal(n.RightForearm, new RightForearmNormalizer(body, "").NormalizedPosition);
            Assert.Equal(n.LeftArm, new LeftArmNormalizer(body, "").NormalizedPosition);
            Assert.Equal(n.RightArm, new RightArmNormalizer(body, "").NormalizedPosition);
            Assert.Equal(n.LeftShin, new LeftShinNormalizer(body, "").NormalizedPosition);
            Assert.Equal(n.RightShin, new RightShinNormalizer(body, "").NormalizedPosition);
            Assert.Equal(n.LeftLeg, new LeftLegNormalizer(body, "").NormalizedPosition);
            Assert.Equal(n.RightLeg, new RightLegNormalizer(body, "").NormalizedPosition);
            // Confirms the sides really differ, so the equalities above are not satisfied by one
            // shared code.
            Assert.NotEqual(n.LeftLeg, n.RightLeg);
            Assert.NotEqual(n.LeftArm, n.RightArm);
        }
    }
}
