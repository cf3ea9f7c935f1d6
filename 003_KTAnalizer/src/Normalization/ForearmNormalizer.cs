/*
 * Encodes the bend at the middle of a three-joint chain as one code. Bone 1 becomes the origin,
 * and two rotations lay bone 0 along +Z. A third rotation turns bone 2's XY projection onto +Y,
 * and NormalizedAngle reads bone 2's ZY direction.
 */
namespace KinectInterface.Normalization {
    public class ForearmNormalizer : NormalizerBase {
        public ForearmNormalizer(BodyPoint[] bones, string id) : base(bones, id) { }
        public ForearmNormalizer(BodyVector body, string id) : base(body, id) { }

        public override int ZeroIndex {
            get {
                return 1;
            }
        }

        protected override Vector3D Zero {
            get {
                if (float.IsNaN(_zero.X)) {
                    _zero = new Vector3D(_bones[1]);
                }
                return _zero;
            }
        }

        protected override void Normalize() {
            base.Normalize();
            Vector3D v1 = _bones[0].Vector.XYNormalizedProjection;
            // Passing the unit projection's (Y, X) as (cos, sin) sends that projection to (0, 1).
            // A zero projection makes both arguments 0, which sets X and Y of every bone to 0.
            RotateZCC(v1.Y, v1.X);
            v1 = _bones[0].Vector.ZYNormalizedProjection;
            RotateXCC(v1.Z, v1.Y);
            v1 = _bones[2].Vector.XYNormalizedProjection;
            RotateZCC(v1.Y, v1.X);
            v1 = _bones[2].Vector.ZYNormalizedProjection;
            NormalizedPosition = _id + NormalizedAngle(v1.Y, v1.Z);

        }

        Vector3D _zero = new Vector3D() { X = float.NaN, Y = float.NaN, Z = float.NaN };
    }
}
