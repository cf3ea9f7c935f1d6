/*
 * Holds one joint: its 3D position, a 2D point, a tracking accuracy value and a packed ARGB color.
 * The constructors fill these fields or copy another point.
 */
namespace KinectInterface {
    public struct BodyPoint {
        public BodyPoint(Vector3D v, System.Drawing.PointF p, int acc) {
            Accuracy = acc;
            Vector = v;
            Point = p;
            JointColor = (int)System.Drawing.Color.Black.ToArgb();
        }


        public BodyPoint(Vector3D v, System.Drawing.PointF p, int acc, int c) {
            Accuracy = acc;
            Vector = v;
            Point = p;
            JointColor = c;
        }

        /// <summary>
        /// Without a 2D point, Point gets NaN for both coordinates and JointColor gets black's ARGB
        /// value.
        /// </summary>
        public BodyPoint(Vector3D v, int acc) {
            Accuracy = acc;
            Vector = v;
            Point = new System.Drawing.PointF(float.NaN, float.NaN);
            JointColor = (int)System.Drawing.Color.Black.ToArgb();
        }

        /// <summary>
        /// Copies field by field; every field is a value type, so the result shares no state with
        /// c.
        /// </summary>
        public BodyPoint(BodyPoint c) {
            Accuracy = c.Accuracy;
            Vector = new Vector3D(c.Vector);
            Point = new System.Drawing.PointF(c.Point.X, c.Point.Y);
            JointColor = c.JointColor;
        }

        public int Accuracy { get; set; }

        public Vector3D Vector { get; set; }

        public System.Drawing.PointF Point { get; set; }

        public int JointColor { get; set; }
    }
}
