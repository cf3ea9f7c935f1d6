namespace KinectInterface.Normalization
{
    /// <summary>
    /// Right leg pose description. Contains spine.
    /// </summary>
    public class RightLegNormalizer : LegNormalizer
    {
        public RightLegNormalizer(BodyVector bones, string id) : base(bones, id) { }
        /// <summary>
        /// Uses the WithSpine variant; the right shin class takes plain RightLeg.
        /// </summary>
        protected override BodyPart Part { get { return BodyPart.RightLegWithSpine; } }
    }
}
