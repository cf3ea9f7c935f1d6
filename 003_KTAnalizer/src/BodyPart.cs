/*
 * Lists thirteen joint groupings: spine, torso, each arm alone, with hand or with spine, each leg
 * alone or with spine, and whole body.
 */
namespace KinectInterface {
    /// <summary>
    /// Joint groups that BodyVector.GetBodyPart returns.
    /// </summary>
    public enum BodyPart {
        Spine,
        Torso,
        LeftArm,
        LeftArmWithHand,
        LeftArmWithSpine,
        RightArm,
        RightArmWithHand,
        RightArmWithSpine,
        LeftLeg,
        LeftLegWithSpine,
        RightLeg,
        RightLegWithSpine,
        Body
    }
}
