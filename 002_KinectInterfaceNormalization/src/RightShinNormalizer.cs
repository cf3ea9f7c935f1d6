/*
 * Right-side shin normalizer that selects BodyPart.RightLeg, unlike RightLegNormalizer's
 * RightLegWithSpine; everything else is inherited from ShinNormalizer.
 */
namespace KinectInterface.Normalization
{
    /// <summary>
    /// Right shin pose description.
    /// </summary>
    public class RightShinNormalizer : ShinNormalizer
    {
        public RightShinNormalizer(BodyVector bones, string id) : base(bones, id) { }
        protected override BodyPart Part { get { return BodyPart.RightLeg; } }
    }
}
