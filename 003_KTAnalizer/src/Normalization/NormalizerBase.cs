/*
 * Base for the part normalizers. A constructor copies the joints, then calls Normalize, which
 * moves and rotates the copy and writes NormalizedPosition as a string of two-digit codes.
 * Subclasses pick the origin through Zero, use the shared rotate, mirror and MoveToZero helpers
 * that apply one Vector3D operation to every bone, and turn unit projections into codes with
 * NormalizedAngle.
 */
namespace KinectInterface.Normalization {
    public  abstract class NormalizerBase {
        /// <summary>
        /// Copying keeps the caller's array untouched. Normalize runs before the subclass
        /// constructor body, but subclass field initializers such as _zero have already run, so
        /// _zero is NaN at that point.
        /// </summary>
        public NormalizerBase(BodyPoint[] bones, string id) {
            _bones = new BodyPoint[bones.Length];
            _id = id;
            bones.CopyTo(_bones,0);
            Normalize();
        }

        /// <summary>
        /// Normalizes the joints of Part taken from the whole body; GetBodyPart already returns a
        /// new array.
        /// </summary>
        public NormalizerBase(BodyVector body, string id) {
            // Part is virtual and is read inside the base constructor, so an override must not
            // depend on subclass constructor code.
            _bones = body.GetBodyPart(Part);
            _id = id;
            Normalize();
        }

        /// <summary>
        /// The body part that the BodyVector constructor takes.
        /// </summary>
        protected virtual BodyPart Part {
            get {
                return BodyPart.Body;
            }
        }

        /// <summary>
        /// Координаты костей после нормализации
        /// </summary>
        public BodyPoint[] NormalizedBones {
            // Returns the internal array, not a copy, so writes by the caller change these bones.
            get{
                return _bones;
            }
        }

        /// <summary>
        /// Номализованный угол костей в закодирован виде
        /// </summary>
        public string NormalizedPosition {
            get;
            protected set;
        }

        /// <summary>
        /// Данные для НС
        /// </summary>
        public double[] NormalizedPositionData {
            // Each code is two digits, so "1325" yields {13, 25}, and the array length is half the
            // string length.
            get {
                string s = NormalizedPosition;
                var d = new double[s.Length / 2];
                int i = 0;
                for(int j = 0; j < s.Length; j += 2) {
                    d[i++] = double.Parse(s.Substring(j, 2));
                }
                return d;
            }
        }

        public abstract int ZeroIndex {
            get;
        }

        protected abstract Vector3D Zero {
            get;
        }

        /// <summary>
        /// Shifts every bone by Zero; subclasses call this first and then rotate.
        /// </summary>
        protected virtual void Normalize() {
            MoveToZero();
        }

        /// <summary>
        /// Picks a quadrant from the signs of sin and cos, then one of six bands by |cos| against
        /// five thresholds, inclusive at each bound. For sin 0.6 and cos 0.8, the cosine is above
        /// 0.7071 and at most 0.891, giving "13"; the other sign pairs give "23", "32" and "43".
        /// Bands next to the axes share codes: "16" or "35" for small |cos|, and "11" and "25" for
        /// the largest and most negative cos, whatever the sign of sin. Inputs (0, 0) give "16".
        /// </summary>
        protected string NormalizedAngle(float sin, float cos) {
            if (sin >= 0) {
                if (cos >= 0) {
                    if (cos <= 0.15643446f) {
                        return "16";
                    }
                    else if (cos <= 0.4539900f) {
                        return "15";
                    }
                    else if (cos <= 0.70710000f) {
                        return "14";
                    }
                    else if (cos <= 0.89100000f) {
                        return "13";
                    }
                    else if (cos <= 0.98768836f) {
                        return "12";
                    }
                    else {
                        return "11";
                    }
                }
                else {
                    if (-cos <= 0.15643446f) {
                        return "16";
                    }
                    else if (-cos <= 0.4539900f) {
                        return "21";
                    }
                    else if (-cos <= 0.70710000f) {
                        return "22";
                    }
                    else if (-cos <= 0.89100000f) {
                        return "23";
                    }
                    else if (-cos <= 0.98768836f) {
                        return "24";
                    }
                    else {
                        return "25";
                    }
                }
            }
            else {
                if (cos >= 0) {
                    if (cos <= 0.15643446f) {
                        return "35";
                    }
                    else if (cos <= 0.4539900f) {
                        return "41";
                    }
                    else if (cos <= 0.70710000f) {
                        return "42";
                    }
                    else if (cos <= 0.89100000f) {
                        return "43";
                    }
                    else if (cos <= 0.98768836f) {
                        return "44";
                    }
                    else {
                        return "11";
                    }
                }
                else {
                    if (-cos <= 0.15643446f) {
                        return "35";
                    }
                    else if (-cos <= 0.4539900f) {
                        return "34";
                    }
                    else if (-cos <= 0.70710000f) {
                        return "33";
                    }
                    else if (-cos <= 0.89100000f) {
                        return "32";
                    }
                    else if (-cos <= 0.98768836f) {
                        return "31";
                    }
                    else {
                        return "25";
                    }
                }
            }
        }

        /// <summary>
        /// Each helper writes back through _bones[i].Vector. Because BodyPoint is a struct, this
        /// updates the stored element, which a foreach variable or a local copy would not.
        /// </summary>
        protected void RotateXCC(float cos, float sin) {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.RotateXCC(cos, sin);
            }
        }

        protected void RotateYCC(float cos, float sin) {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.RotateYCC(cos, sin);
            }
        }

        protected void RotateZCC(float cos, float sin) {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.RotateZCC(cos, sin);
            }
        }

        protected void RotateXTC(float cos, float sin) {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.RotateXTC(cos, sin);
            }
        }

        protected void RotateYTC(float cos, float sin) {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.RotateYTC(cos, sin);
            }
        }

        protected void RotateZTC(float cos, float sin) {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.RotateZTC(cos, sin);
            }
        }

        /// <summary>
        /// The mirror helpers negate one axis of every bone; each name lists the two axes left
        /// unchanged, so InvertZY negates X.
        /// </summary>
        protected void InvertXY() {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.InvertXY;
            }
        }

        protected void InvertZY() {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.InvertZY;
            }
        }

        protected void InvertXZ() {
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector.InvertXZ;
            }
        }

        /// <summary>
        /// Zero is read once per bone, so it must return one value throughout; the subclasses cache
        /// it in _zero on first read, before any bone moves. If it were recomputed from a bone in
        /// the array, bones after that one would be shifted by a different amount.
        /// </summary>
        protected void MoveToZero(){
            for (int i = 0; i < _bones.Length; i++) {
                _bones[i].Vector = _bones[i].Vector - Zero;
            }
        }

        protected BodyPoint[] _bones = null;
        protected string _id = "";
    }
}
