/*
 * Left-side forearm normalizer that selects BodyPart.LeftArm, unlike LeftArmNormalizer's
 * LeftArmWithSpine; everything else is inherited from ForearmNormalizer.
 */
namespace KinectInterface.Normalization
{
    /// <summary>
    /// Left forearm pose description.
    /// </summary>
    public class LeftForearmNormalizer : ForearmNormalizer
    {
        public LeftForearmNormalizer(BodyVector bones, string id) : base(bones, id) { }
        protected override BodyPart Part { get { return BodyPart.LeftArm; } }
    }
}
