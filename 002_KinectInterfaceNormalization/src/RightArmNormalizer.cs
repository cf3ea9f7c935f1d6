namespace KinectInterface.Normalization
{
    /// <summary>
    /// Right arm pose description. Contains spine.
    /// </summary>
    public class RightArmNormalizer : ArmNormalizer
    {
        public RightArmNormalizer(BodyVector bones, string id) : base(bones, id) { }
        /// <summary>
        /// Uses the WithSpine variant; the right forearm class takes plain RightArm.
        /// </summary>
        protected override BodyPart Part { get { return BodyPart.RightArmWithSpine; } }
    }
}
