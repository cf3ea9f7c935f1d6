/*
 * Hand states of a body; BodyVectorTests expect Undefined for low-confidence or unknown hands.
 */
namespace KinectInterface {
    public enum HandSt {
        Undefined,
        Open,
        Closed,
        Lasso
    }
}
