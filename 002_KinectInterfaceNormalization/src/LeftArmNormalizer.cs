namespace KinectInterface.Normalization
{
    /// <summary>
    /// Left arm pose description. Contains spine.
    /// </summary>
    public class LeftArmNormalizer : ArmNormalizer
    {
        public LeftArmNormalizer(BodyVector bones, string id) : base(bones, id) { }
        /// <summary>
        /// Uses the WithSpine variant; the left forearm class takes plain LeftArm.
        /// </summary>
        protected override BodyPart Part { get { return BodyPart.LeftArmWithSpine; } }
    }
}
