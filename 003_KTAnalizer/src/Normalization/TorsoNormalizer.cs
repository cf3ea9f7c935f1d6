/*
 * Encodes a torso as four codes, reading bones in GetBodyPart(Torso) order. With bone 5 (SpineMid)
 * as origin, bone 2 (SpineShoulder) gives two codes and is turned onto +Y. With bone 2 as origin
 * and bone 4 turned onto +X, bone 3 gives the third code. With bones 5 and then 6 as origins and
 * bone 6 turned onto -Y, bone 8 gives the fourth.
 */
namespace KinectInterface.Normalization {
    public class TorsoNormalizer : NormalizerBase {
        public TorsoNormalizer(BodyPoint[] bones, string id) : base(bones, id) { }

        public override int ZeroIndex {
            get {
                return 5;
            }
        }

        protected override Vector3D Zero {
            get {
                if (float.IsNaN(_zero.X)) {
                    _zero = new Vector3D(_bones[5]);
                }
                return _zero;
            }
        }

        protected override void Normalize() {
            base.Normalize();
            Vector3D v = _bones[2].Vector.ZYNormalizedProjection;
            NormalizedPosition = _id + NormalizedAngle(v.Y, v.Z);
            v = _bones[2].Vector.XYNormalizedProjection;
            NormalizedPosition += NormalizedAngle(v.Y, v.X);
            RotateZCC(v.Y, v.X);
            v = _bones[2].Vector.ZYNormalizedProjection;
            // Either branch ends with bone 2 on +Y, since the XY rotation above already set its X
            // to 0.
            if (v.Z < 0) {
                RotateXCC(v.Y, -v.Z);
            }
            else {
                RotateXTC(v.Y, v.Z);
            }
            // Each _zero assignment before MoveToZero replaces the cached origin with that bone's
            // current, already moved coordinates; the Zero getter fills it from bone 5 only while
            // it is NaN.
            _zero = new Vector3D(_bones[2]);
            MoveToZero();
            v = _bones[4].Vector.XZNormalizedProjection;
            if (v.Z < 0) {
                RotateYTC(v.X, -v.Z);
            }
            else {
                RotateYCC(v.X, v.Z);
            }
            v = _bones[3].Vector.XZNormalizedProjection;
            NormalizedPosition += NormalizedAngle(v.Z, v.X);
            _zero = new Vector3D(_bones[5]);
            MoveToZero();
            v = _bones[6].Vector.XYNormalizedProjection;
            if (v.X < 0) {
                RotateZCC(-v.Y, -v.X);
            }
            else {
                RotateZTC(-v.Y, v.X);
            }
            v = _bones[6].Vector.ZYNormalizedProjection;
            if (v.Z < 0) {
                RotateXTC(-v.Y, -v.Z);
            }
            else {
                RotateXCC(-v.Y, v.Z);
            }
            _zero = new Vector3D(_bones[6]);
            MoveToZero();
            v = _bones[8].Vector.XZNormalizedProjection;
            NormalizedPosition += NormalizedAngle(v.Z, v.X);
        }

        Vector3D _zero = new Vector3D() { X = float.NaN, Y = float.NaN, Z = float.NaN };
    }
}
