namespace KinectInterface {
    /// <summary>
    /// Skeleton joints in the order of BodyVector's joint array: the value is the index.
    /// </summary>
    public enum Joint {
        Head,
        Neck,
        SpineShoulder,
        SpineMid,
        SpineBase,
        ShoulderLeft,
        ElbowLeft,
        WristLeft,
        ThumbLeft,
        HandLeft,
        TipLeft,
        ShoulderRight,
        ElbowRight,
        WristRight,
        ThumbRight,
        HandRight,
        TipRight,
        HipLeft,
        KneeLeft,
        AnkleLeft,
        FootLeft,
        HipRight,
        KneeRight,
        AnkleRight,
        FootRight
    }
}
