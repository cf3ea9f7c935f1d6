/*
 * A mutable 3D float vector with the operations the normalizers use: unit-length projections onto
 * the XY, ZY and XZ planes, negation of one axis, rotations about each axis from a cosine and
 * sine, and subtraction. The operations return new values and leave the source unchanged, and
 * rotation results are rounded to 8 decimals.
 */
namespace KinectInterface {
    public struct Vector3D {
        public Vector3D(Vector3D v) {
            X = v.X;
            Y = v.Y;
            Z = v.Z;
        }

        public Vector3D(float x, float y, float z) {
            X = x;
            Y = y;
            Z = z;
        }

        public Vector3D(BodyPoint bp) {
            X = bp.Vector.X;
            Y = bp.Vector.Y;
            Z = bp.Vector.Z;
        }

        public float X {
            get;
            set;
        }

        public float Y {
            get;
            set;
        }

        public float Z {
            get;
            set;
        }

        /// <summary>
        /// Drops Z and scales X and Y to unit length; when both are under 0.00001 in magnitude the
        /// result is (0, 0, 0). For (3, 4, 7) the length is 5 and the result is (0.6, 0.8, 0).
        /// </summary>
        public Vector3D XYNormalizedProjection {
            get {
                Vector3D nv = new Vector3D(this);
                nv.Z = 0;
                if (System.Math.Abs(nv.X) < 0.00001 &&
                    System.Math.Abs(nv.Y) < 0.00001) {
                    nv.X = 0;
                    nv.Y = 0;
                }
                else {
                    float len = (float)System.Math.Sqrt(nv.X * nv.X + nv.Y * nv.Y);
                    nv.X = (float)System.Math.Round(nv.X / len, 8);
                    nv.Y = (float)System.Math.Round(nv.Y / len, 8);
                }
                return nv;
            }
        }

        /// <summary>
        /// Works like the XY projection but keeps Z and Y and drops X.
        /// </summary>
        public Vector3D ZYNormalizedProjection {
            get {
                Vector3D nv = new Vector3D(this);
                nv.X = 0;
                if (System.Math.Abs(nv.Z) < 0.00001 &&
                     System.Math.Abs(nv.Y) < 0.00001) {
                    nv.Z = 0;
                    nv.Y = 0;
                }
                else {
                    float len = (float)System.Math.Sqrt(nv.Z * nv.Z + nv.Y * nv.Y);
                    nv.Z = (float)System.Math.Round(nv.Z / len, 8);
                    nv.Y = (float)System.Math.Round(nv.Y / len, 8);
                }
                return nv;
            }
        }

        public Vector3D XZNormalizedProjection {
            get {
                Vector3D nv = new Vector3D(this);
                nv.Y = 0;
                if (System.Math.Abs(nv.X) < 0.00001 &&
                    System.Math.Abs(nv.Z) < 0.00001) {
                    nv.X = 0;
                    nv.Z = 0;
                }
                else {
                    float len = (float)System.Math.Sqrt(nv.X * nv.X + nv.Z * nv.Z);
                    nv.X = (float)System.Math.Round(nv.X / len, 8);
                    nv.Z = (float)System.Math.Round(nv.Z / len, 8);
                }
                return nv;
            }
        }

        /// <summary>
        /// Each name gives the plane kept: InvertXY negates only Z, mirroring across the XY plane.
        /// </summary>
        public Vector3D InvertXY{
            get {
                Vector3D v = new Vector3D(this);
                v.Z = -v.Z;
                return v;
            }
        }

        public Vector3D InvertZY {
            get {
                Vector3D v = new Vector3D(this);
                v.X = -v.X;
                return v;
            }
        }

        public Vector3D InvertXZ {
            get{
                Vector3D v = new Vector3D(this);
                v.Y = -v.Y;
                return v;
            }
        }

        /// <summary>
        /// CC rotations turn counter-clockwise about the axis for positive sin, seen from the
        /// axis's positive end; RotateZCC(0, 1) turns (1, 0, 0) into (0, 1, 0). With cos² + sin² =
        /// 1 the length is kept; other inputs also scale the two rotated components.
        /// </summary>
        public Vector3D RotateXCC(float cos, float sin) {            
            return new Vector3D(this.X, (float)System.Math.Round(this.Y * cos - this.Z * sin, 8), (float)System.Math.Round(this.Y * sin + this.Z * cos, 8));                      
        }

        public Vector3D RotateYCC(float cos, float sin) {
            return new Vector3D((float)System.Math.Round(this.X* cos + this.Z * sin, 8), this.Y, (float)System.Math.Round(-this.X * sin + this.Z * cos, 8));
        }

        public Vector3D RotateZCC(float cos, float sin) {
            return new Vector3D((float)System.Math.Round(this.X * cos - this.Y * sin, 8), (float)System.Math.Round(this.X * sin + this.Y * cos, 8), this.Z);
        }

        /// <summary>
        /// TC rotations are the transpose of the matching CC rotation, so RotateXTC(c, s) undoes
        /// RotateXCC(c, s) when c² + s² = 1, apart from rounding.
        /// </summary>
        public Vector3D RotateXTC(float cos, float sin) {
            return new Vector3D(this.X, (float)System.Math.Round(this.Y * cos + this.Z * sin, 8), (float)System.Math.Round(-this.Y * sin + this.Z * cos, 8));
        }

        public Vector3D RotateYTC(float cos, float sin) {
            return new Vector3D((float)System.Math.Round(this.X * cos - this.Z * sin, 8), this.Y, (float)System.Math.Round(this.X * sin + this.Z * cos, 8));
        }

        public Vector3D RotateZTC(float cos, float sin) {            
            return new Vector3D((float)System.Math.Round(this.X * cos + this.Y * sin, 8), (float)System.Math.Round(-this.X * sin + this.Y * cos, 8), this.Z);
        }

        /// <summary>
        /// Component-wise difference; MoveToZero uses it to shift bones to a new origin.
        /// </summary>
        public static Vector3D operator - (Vector3D v1, Vector3D v2) {
            return new Vector3D(v1.X - v2.X, v1.Y - v2.Y, v1.Z - v2.Z);
        }
    }
}
