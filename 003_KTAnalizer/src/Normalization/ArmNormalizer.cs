/*
 * Turns a five-joint arm chain into three two-digit codes. Bone 1 becomes the origin, and the
 * chain is mirrored and rotated so that bones 0 and 2 lie on fixed axes. Bone 2 then becomes the
 * origin, and NormalizeAngle encodes the directions of bones 3 and 4. NormalizedBody passes
 * SpineMid, SpineShoulder, shoulder, elbow and wrist in that order.
 */
namespace KinectInterface.Normalization {
    public class ArmNormalizer : NormalizerBase{
        public ArmNormalizer(BodyPoint[] bones, string id) : base(bones, id) {}
        public ArmNormalizer(BodyVector body, string id) : base(body, id) { }
        public override int ZeroIndex {
            get {
                return 3;
            }
        }

        protected override Vector3D Zero {
            get {
                if (float.IsNaN(_zero.X)){
                    _zero = new Vector3D(_bones[1]);
                }
                return _zero;
            }
        }

        protected override void Normalize() {           
            base.Normalize();
            // Negating X when bone 2 has X > 0 leaves bone 2 with X ≤ 0, so left and right arms
            // end up in one orientation.
            if (_bones[2].Vector.X > 0) {
                InvertZY();
            }
            // In each if/else pair below, both branches give the same rotation: bone 0 ends on the
            // -Y axis, then bone 2 on the -X axis.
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
                RotateXTC(-v.Y,-v.Z);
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
            _zero = new Vector3D(_bones[2]);
            MoveToZero();
            // Two codes come from bone 3's XY and XZ directions, then two rotations put bone 3 on
            // the -X axis.
            Vector3D v1 = _bones[3].Vector.XYNormalizedProjection;
            NormalizedPosition = _id + NormalizedAngle(v1.Y, v1.X);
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
            // With bone 3 on the X axis, bone 4's ZY projection equals that of the bone from 3 to
            // 4; a zero projection gives "00".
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
