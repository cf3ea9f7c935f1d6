/*
 * Pairs a tracked Kinect body with the local time its frame was handled, so the timestamp stays
 * with the body while it waits in the conversion queue.
 */
using KinectInterface.Interfaces;
using Microsoft.Kinect;
using System;
using KinectInterface;


namespace CyraVo
{
    public struct BodyTM
    {
        public BodyTM(Body b, DateTime tm)
        {
            Body = b;
            Time = tm;
        }

        public Body Body
        {
            get;
            set;
        }

        public DateTime Time
        {
            get;
            set;
        }
    }
}
