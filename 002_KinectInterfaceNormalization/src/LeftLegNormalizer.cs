namespace KinectInterface.Normalization
{
    /// <summary>
    /// Left leg pose description. Contains spine.
    /// </summary>
    public class LeftLegNormalizer : LegNormalizer
    {
        public LeftLegNormalizer(BodyVector bones, string id) : base(bones, id) { }
        /// <summary>
        /// Uses the WithSpine variant; the left shin class takes plain LeftLeg.
        /// </summary>
        protected override BodyPart Part { get { return BodyPart.LeftLegWithSpine; } }
    }
}
