/*
 * Left-side shin normalizer that selects BodyPart.LeftLeg, unlike LeftLegNormalizer's
 * LeftLegWithSpine; everything else is inherited from ShinNormalizer.
 */
namespace KinectInterface.Normalization
{
    /// <summary>
    /// Left shin pose description.
    /// </summary>
    public class LeftShinNormalizer : ShinNormalizer
    {
        public LeftShinNormalizer(BodyVector bones, string id) : base(bones, id) { }
        protected override BodyPart Part { get { return BodyPart.LeftLeg; } }
    }
}
