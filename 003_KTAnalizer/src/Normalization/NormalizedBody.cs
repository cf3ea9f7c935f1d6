/*
 * Runs the forearm, arm, shin, leg and torso normalizers on one frame, left before right. It keeps
 * each part's code string and joins them in that order into CompleteBody.
 */
namespace KinectInterface.Normalization {
    public class NormalizedBody {
        public NormalizedBody(BodyVector bv) {
            // Every normalizer gets an empty id, so each string holds codes only: 2 characters per
            // forearm or shin, 6 per arm or leg and 8 for the torso, 40 in all.
            ForearmNormalizer fn = new ForearmNormalizer(bv.GetBodyPart(BodyPart.LeftArm), "");
            string body = fn.NormalizedPosition;
            LeftForearm = body;         
            fn = new ForearmNormalizer(bv.GetBodyPart(BodyPart.RightArm), "");
            // body gathers the codes in the order the properties are listed, and that order fixes
            // each value's position in CompleteBodyData.
            body += fn.NormalizedPosition;
            RightForearm = fn.NormalizedPosition;
            ArmNormalizer an = new ArmNormalizer(bv.GetBodyPart(BodyPart.LeftArmWithSpine), "");
            body += an.NormalizedPosition;
            LeftArm = an.NormalizedPosition;          
            an = new ArmNormalizer(bv.GetBodyPart(BodyPart.RightArmWithSpine), "");
            body += an.NormalizedPosition;
            RightArm = an.NormalizedPosition;           
            var sn = new ShinNormalizer(bv.GetBodyPart(BodyPart.LeftLeg), "");
            body += sn.NormalizedPosition;
            LeftShin = sn.NormalizedPosition;        
            sn = new ShinNormalizer(bv.GetBodyPart(BodyPart.RightLeg), "");
            body += sn.NormalizedPosition;
            RightShin = sn.NormalizedPosition;         
            LegNormalizer ln = new LegNormalizer(bv.GetBodyPart(BodyPart.LeftLegWithSpine), "");
            body += ln.NormalizedPosition;
            LeftLeg = ln.NormalizedPosition;            
            ln = new LegNormalizer(bv.GetBodyPart(BodyPart.RightLegWithSpine), "");
            body += ln.NormalizedPosition;
            RightLeg = ln.NormalizedPosition;          
            TorsoNormalizer tn = new TorsoNormalizer(bv.GetBodyPart(BodyPart.Torso), "");
            body += tn.NormalizedPosition;
            Torso = tn.NormalizedPosition;            
            CompleteBody = body;
        }

        public string LeftForearm { get; private set; }

        public string RightForearm { get; private set; }

        public string LeftArm { get; private set; }

        public string RightArm { get; private set; }

        public string LeftLeg { get; private set; }

        public string RightLeg { get; private set; }

        public string LeftShin { get; private set; }

        public string RightShin { get; private set; }

        public string Torso { get; private set; }

        public string CompleteBody { get; private set; }

        /// <summary>
        /// Splits CompleteBody into two-digit numbers in order, so the 40-character string gives 20
        /// values; "1325" would give 13 and 25.
        /// </summary>
        public double[] CompleteBodyData {
            get {
                string s = CompleteBody;
                var d = new double[s.Length / 2];
                int i = 0;
                for (int j = 0; j < s.Length; j += 2) {
                    d[i++] = double.Parse(s.Substring(j, 2));
                }
                return d;
            }
        }     
    }
}
