/*
 * Encodes a six-joint leg chain as three two-digit codes with the same steps as the arm
 * normalizer. The origin goes to bone 1, the chain is mirrored when bone 2 has positive X, and
 * rotations put bone 0 on -Y and bone 2 on -X. The origin then moves to bone 2, and bones 3 and 4
 * are encoded. NormalizedBody passes SpineMid, SpineBase, hip, knee, ankle and foot; bone 5 is
 * moved but never read.
 */
namespace KinectInterface.Normalization {
    public class LegNormalizer : NormalizerBase{
        public LegNormalizer(BodyPoint[] bones, string id) : base(bones, id) { }
        public LegNormalizer(BodyVector body, string id) : base(body, id) { }
        public override int ZeroIndex {
            get {
                return 3;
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
            // After this, bone 2's X is never positive, so left and right legs share one
            // orientation.
            if (_bones[2].Vector.X > 0) {
                InvertZY();
            }
            Vector3D v = _bones[0].Vector.XYNormalizedProjection;
            if (v.X > 0) {
                RotateZTC(-v.Y, v.X);
            }
            else {
                RotateZCC(-v.Y, -v.X);
            }
            v = _bones[0].Vector.ZYNormalizedProjection;
            if (v.Z > 0) {
                RotateXCC(-v.Y, v.Z);
            }
            else {
                RotateXTC(-v.Y, -v.Z);
            }
            v = _bones[2].Vector.XZNormalizedProjection;
            if (v.Z > 0) {
                RotateYTC(-v.X, v.Z);
            }
            else {
                RotateYCC(-v.X, -v.Z);
            }
            v = _bones[2].Vector.XYNormalizedProjection;
            if (v.Y > 0) {
                RotateZCC(-v.X, v.Y);
            }
            else {
                RotateZTC(-v.X, -v.Y);
            }
            // The origin moves to bone 2, so the codes below describe bones 3 and 4 relative to
            // it.
            _zero = new Vector3D(_bones[2]);
            MoveToZero();
            Vector3D v1 = _bones[3].Vector.XYNormalizedProjection;
            NormalizedPosition = _id +NormalizedAngle(v1.Y, v1.X);
            v = _bones[3].Vector.XZNormalizedProjection;            
            NormalizedPosition += NormalizedAngle(v.Z, v.X);
            if (v1.Y > 0) {
                RotateZCC(-v1.X, v1.Y);
            }
            else {
                RotateZTC(-v1.X, -v1.Y);
            }
            v = _bones[3].Vector.XZNormalizedProjection;
            if (v.Z > 0) {
                RotateYTC(-v.X, v.Z);
            }
            else {
                RotateYCC(-v.X, -v.Z);
            }
            // Bone 3 now lies on the -X axis, so bone 4's ZY projection is that of the bone from 3
            // to 4. The three-field zero test reduces to Y and Z, because this projection always
            // has X = 0.
            v = _bones[4].Vector.ZYNormalizedProjection;
            if (v.Z == 0 && v.Y == 0 && v.X == 0) {
                NormalizedPosition += "00";
            }
            else {
                NormalizedPosition += NormalizedAngle(v.Y, v.Z);
            }
        }

        Vector3D _zero = new Vector3D() { X = float.NaN, Y = float.NaN, Z = float.NaN };
    }
}
