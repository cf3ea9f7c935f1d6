/*
 * Right-side forearm normalizer that selects BodyPart.RightArm, unlike RightArmNormalizer's
 * RightArmWithSpine; everything else is inherited from ForearmNormalizer.
 */
namespace KinectInterface.Normalization
{
    /// <summary>
    /// Right forearm pose description.
    /// </summary>
    public class RightForearmNormalizer : ForearmNormalizer
    {
        public RightForearmNormalizer(BodyVector bones, string id) : base(bones, id) { }
        protected override BodyPart Part { get { return BodyPart.RightArm; } }
    }
}
