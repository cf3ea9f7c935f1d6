/*
 * Holds one body frame: joints in an array indexed by the Joint enum (25 slots when parsed from
 * text), both hand states, edge flags, a size and a timestamp. A frame comes either from ready
 * values or from a semicolon-separated text line. The text constructor reads the two hand states,
 * then walks the rest in nine-field records. For each record it maps the joint name to a Joint,
 * the tracking word to an accuracy of -1, 0 or 1, and the joint to a display color. Callers read
 * single joints through the indexer or fixed joint groups through GetBodyPart, whose order the
 * normalizers index by position.
 */
namespace KinectInterface {
    /// <summary>
    /// Four flags for the frame edges; the text constructor never sets them, so a parsed frame
    /// reports all four as false.
    /// </summary>
    public struct ClippedEdges{ 
        public ClippedEdges(bool t, bool r, bool b, bool l) {
            Top = t;
            Right = r;
            Bottom = b;
            Left = l;
        }
    
        public bool Top { get; set; }
        public bool Right { get; set; }
        public bool Bottom { get; set; }
        public bool Left { get; set; }
    }

    public class BodyVector {
        /// <summary>
        /// Keeps the given array itself rather than a copy, so later changes the caller makes to
        /// body show through the indexer and GetBodyPart.
        /// </summary>
        public BodyVector(BodyPoint[] body, HandSt lh, HandSt rh, ClippedEdges clip, System.Drawing.SizeF sz, System.DateTime tm) {
            _body = body;
            _leftHand = lh;
            _rightHand = rh;
            _clip = clip;
            _time = tm;
            _size = sz;
        }

        /// <summary>
        /// Expects ';'-separated fields: left hand state and confidence, right hand state and
        /// confidence, then one nine-field record per joint from index 4 on. Size and Clip stay at
        /// their defaults. Joints missing from the text keep a zeroed BodyPoint with Accuracy 0 and
        /// JointColor 0.
        /// </summary>
        public BodyVector(string bd, System.DateTime tm) {
            _body = new BodyPoint[25];
            _time = tm;
            string[] sdata = bd.Split(';');
            _leftHand = GetHandST(sdata[0], sdata[1]);
            _rightHand = GetHandST(sdata[2], sdata[3]);        
            // Each ProcessBodyPoint call advances i by 9, so the fields after the first four must
            // form whole records; for example 4 + 25 × 9 = 229 fields hold all 25 joints. A short
            // last record makes the field lookups run past the array and throw.
            int i = 4;
            while (i < sdata.Length) {
                ProcessBodyPoint(sdata, ref i);                
            }
        }

        /// <summary>
        /// Reading returns a new BodyPoint copied from the stored one, so changing the result never
        /// alters the frame; only ProcessBodyPoint writes through the private setter.
        /// </summary>
        public BodyPoint this[Joint index] {
            get {
                return new BodyPoint(_body[(int)index]);
            }
            private set {
                _body[(int)index] = value;
            }
        }

        public HandSt LeftHand {
            get {
                return _leftHand;
            }
        }

        public HandSt RightHand {
            get {
                return _rightHand;
            }
        }

        public System.Drawing.SizeF Size {
            get {
                return _size;
            }
        }

        public ClippedEdges Clip {
            get {
                return _clip;
            }
        }

        public System.DateTime Time {
            get {
                return _time;
            }
        }

        /// <summary>
        /// Each case lists joints in a fixed order that callers index by position, so reordering a
        /// case changes which joint a normalizer uses as its origin or reference.
        /// </summary>
        public BodyPoint[] GetBodyPart(BodyPart part) {
            switch(part) {
                case (BodyPart.Spine):
                    return new BodyPoint[5] { this[Joint.Head], this[Joint.Neck],this[Joint.SpineShoulder], this[Joint.SpineMid], this[Joint.SpineBase] };               
                case (BodyPart.Torso):
                    return new BodyPoint[9] { this[Joint.Head], this[Joint.Neck], this[Joint.SpineShoulder], 
                        this[Joint.ShoulderLeft],this[Joint.ShoulderRight],this[Joint.SpineMid],
                        this[Joint.SpineBase], this[Joint.HipLeft],this[Joint.HipRight]};                                    
                case (BodyPart.LeftArm):
                    return new BodyPoint[3] { this[Joint.ShoulderLeft], this[Joint.ElbowLeft], this[Joint.WristLeft]};               
                case (BodyPart.LeftArmWithHand):
                    return new BodyPoint[6] { this[Joint.ShoulderLeft], this[Joint.ElbowLeft], this[Joint.WristLeft],
                        this[Joint.ThumbLeft], this[Joint.HandLeft], this[Joint.TipLeft] };                
                case (BodyPart.LeftArmWithSpine):
                    return new BodyPoint[5] { this[Joint.SpineMid], this[Joint.SpineShoulder], this[Joint.ShoulderLeft], this[Joint.ElbowLeft], this[Joint.WristLeft] };
                case (BodyPart.RightArm):
                    return new BodyPoint[3] { this[Joint.ShoulderRight], this[Joint.ElbowRight], this[Joint.WristRight]};                
                case (BodyPart.RightArmWithHand):
                    return new BodyPoint[6] { this[Joint.ShoulderRight], this[Joint.ElbowRight], this[Joint.WristRight],
                        this[Joint.ThumbRight], this[Joint.HandRight], this[Joint.TipRight] };
                case (BodyPart.RightArmWithSpine):
                    return new BodyPoint[5] { this[Joint.SpineMid], this[Joint.SpineShoulder], this[Joint.ShoulderRight], this[Joint.ElbowRight], this[Joint.WristRight] };
                case (BodyPart.LeftLeg):
                    return new BodyPoint[4] { this[Joint.HipLeft], this[Joint.KneeLeft], this[Joint.AnkleLeft], this[Joint.FootLeft]};                
                case (BodyPart.LeftLegWithSpine):
                    return new BodyPoint[6] {this[Joint.SpineMid], this[Joint.SpineBase], 
                        this[Joint.HipLeft], this[Joint.KneeLeft], this[Joint.AnkleLeft], this[Joint.FootLeft]};
                case (BodyPart.RightLeg):
                    return new BodyPoint[4] { this[Joint.HipRight], this[Joint.KneeRight], this[Joint.AnkleRight], this[Joint.FootRight]};                
                case (BodyPart.RightLegWithSpine):
                    return new BodyPoint[6] { this[Joint.SpineMid], this[Joint.SpineBase],
                        this[Joint.HipRight], this[Joint.KneeRight], this[Joint.AnkleRight], this[Joint.FootRight] };
                // Body returns a copy of the whole array in storage order; because BodyPoint is a
                // struct, editing the copy leaves the frame unchanged.
                case (BodyPart.Body):
                    BodyPoint[] b = new BodyPoint[_body.Length];
                    _body.CopyTo(b,0);
                    return b;
                // A BodyPart value without a case yields null rather than an empty array.
                default:
                    return null;
            }
        }

        /// <summary>
        /// The state word counts only when the confidence is exactly "High". Any other confidence,
        /// or a state other than Open, Closed or Lasso, gives Undefined.
        /// </summary>
        private HandSt GetHandST(string st, string conf) {
            if (conf == "High") {
                switch (st) {
                    case "Open":
                        return HandSt.Open;
                    case "Closed":
                        return HandSt.Closed;
                    case "Lasso":
                        return HandSt.Lasso;
                }
            }
            return HandSt.Undefined;
        }

        /// <summary>
        /// The text names HandTipLeft and HandTipRight become TipLeft and TipRight. An unknown name
        /// throws System.Exception carrying the name, which aborts the whole text constructor.
        /// </summary>
        private Joint JointFromString(string name) {
            switch (name) {
                case "Head":
                    return Joint.Head;
                case "Neck":
                    return Joint.Neck;
                case "SpineShoulder":
                    return Joint.SpineShoulder;
                case "SpineMid":
                    return Joint.SpineMid;
                case "SpineBase":
                    return Joint.SpineBase;
                case "ShoulderLeft":
                    return Joint.ShoulderLeft;
                case "ElbowLeft":
                    return Joint.ElbowLeft;
                case "WristLeft":
                    return Joint.WristLeft;
                case "ThumbLeft":
                    return Joint.ThumbLeft;
                case "HandLeft":
                    return Joint.HandLeft;
                case "HandTipLeft":
                    return Joint.TipLeft;
                case "ShoulderRight":
                    return Joint.ShoulderRight;
                case "ElbowRight":
                    return Joint.ElbowRight;
                case "WristRight":
                    return Joint.WristRight;
                case "ThumbRight":
                    return Joint.ThumbRight;
                case "HandRight":
                    return Joint.HandRight;
                case "HandTipRight":
                    return Joint.TipRight;
                case "HipLeft":
                    return Joint.HipLeft;
                case "KneeLeft":
                    return Joint.KneeLeft;
                case "AnkleLeft":
                    return Joint.AnkleLeft;
                case "FootLeft":
                    return Joint.FootLeft;
                case "HipRight":
                    return Joint.HipRight;
                case "KneeRight":
                    return Joint.KneeRight;
                case "AnkleRight":
                    return Joint.AnkleRight;
                case "FootRight":
                    return Joint.FootRight;
                default:
                    throw new System.Exception("Undefined body joint " + name);
            }
        }

        /// <summary>
        /// Left and right joints of each pair get the same color. Hip, knee, ankle and foot repeat
        /// the colors of shoulder, elbow, wrist and thumb, and a joint without a case falls back to
        /// the same components as SpineMid.
        /// </summary>
        private int GetJointColor(Joint j) {
            switch (j) {
                case Joint.Head:
                    return (int)System.Drawing.Color.FromArgb(0xFF, 0, 0).ToArgb();
                case Joint.Neck:
                    return (int)System.Drawing.Color.FromArgb(0, 0xFF, 0).ToArgb();
                case Joint.SpineShoulder:
                    return (int)System.Drawing.Color.FromArgb(0, 0, 0xFF).ToArgb();
                case Joint.SpineMid:
                    return (int)System.Drawing.Color.FromArgb(0, 0, 0).ToArgb();
                case Joint.SpineBase:
                    return (int)System.Drawing.Color.FromArgb(0xFF, 0, 0xFF).ToArgb();
                case Joint.ShoulderLeft:
                case Joint.ShoulderRight:
                    return (int)System.Drawing.Color.FromArgb(0xFF, 0, 0).ToArgb();
                case Joint.ElbowLeft:
                case Joint.ElbowRight:
                    return (int)System.Drawing.Color.FromArgb(0, 0xFF, 0).ToArgb();
                case Joint.WristLeft:
                case Joint.WristRight:
                    return (int)System.Drawing.Color.FromArgb(0, 0, 0xFF).ToArgb();
                case Joint.ThumbLeft:
                case Joint.ThumbRight:
                    return (int)System.Drawing.Color.FromArgb(0xFF, 0, 0xFF).ToArgb();
                case Joint.HandLeft:
                case Joint.HandRight:
                    return (int)System.Drawing.Color.FromArgb(0, 0xFF, 0xFF).ToArgb();
                case Joint.TipLeft:
                case Joint.TipRight:
                    return (int)System.Drawing.Color.FromArgb(0x80, 0x80, 0x80).ToArgb();
                case Joint.HipLeft:
                case Joint.HipRight:
                    return (int)System.Drawing.Color.FromArgb(0xFF, 0, 0).ToArgb();
                case Joint.KneeLeft:
                case Joint.KneeRight:
                    return (int)System.Drawing.Color.FromArgb(0, 0xFF, 0).ToArgb();
                case Joint.AnkleLeft:
                case Joint.AnkleRight:
                    return (int)System.Drawing.Color.FromArgb(0, 0, 0xFF).ToArgb();
                case Joint.FootLeft:
                case Joint.FootRight:
                    return (int)System.Drawing.Color.FromArgb(0xFF, 0, 0xFF).ToArgb();
                default:
                    return (int)System.Drawing.Color.FromArgb(0, 0, 0).ToArgb();
            }
        }

        /// <summary>
        /// Reads one record starting at ix: the joint name at ix, the tracking word at ix+1, and X,
        /// Y and Z at ix+2 to ix+4; the last four fields of the record are skipped.
        /// </summary>
        private void ProcessBodyPoint(string[] sdata, ref int ix) {
            int acc = 0;
            // A tracking word other than the three listed leaves acc at 0, the same as Inferred.
            switch (sdata[ix + 1]) {
                case "NotTracked":
                    acc = -1;
                    break;
                case "Inferred":
                    acc = 0;
                    break;
                case "Tracked":
                    acc = 1;
                    break;
            }
            // The "en" culture makes '.' the decimal separator whatever the machine's culture is,
            // so "0.25" reads as 0.25 everywhere.
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.GetCultureInfo("en");
            // Point is set to (0, 0) here rather than NaN, and a joint named twice keeps only its
            // last record.
            this[JointFromString(sdata[ix])] = new BodyPoint(new Vector3D(float.Parse(sdata[ix + 2], ci),
                float.Parse(sdata[ix + 3], ci), float.Parse(sdata[ix + 4], ci)),
                new System.Drawing.PointF(0, 0), acc,GetJointColor(JointFromString(sdata[ix])));
            ix += 9;
        }

        private ClippedEdges _clip;
        private System.DateTime _time;
        private System.Drawing.SizeF _size;

        private BodyPoint[] _body = null;
        private HandSt _leftHand = HandSt.Undefined;
        private HandSt _rightHand = HandSt.Undefined;
    }
}
