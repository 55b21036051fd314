// Stand-in for the Kinect sensor and its SDK (Microsoft.Kinect): the sensor is a device that can't
// be had here. It holds only the members that Game1 calls. Start() reads the player's pose, until
// Stop(), from standard input, one line a frame, e.g. "Head=0,0.5,2 HandLeft=-0.3,0.8,2
// HandRight=0.3,-0.2,2 HipCenter=0,0,2" (skeleton space: metres, Y up); a blank line means that
// nobody is tracked.
namespace Microsoft.Kinect
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Threading;

    public enum ColorImageFormat { RgbResolution640x480Fps30 }
    public enum DepthImageFormat { Resolution640x480Fps30 }
    /// <summary>
    /// Only four joints here, while the SDK's JointType names twenty, so any other joint name in an
    /// input line makes Enum.Parse throw.
    /// </summary>
    public enum JointType { HipCenter, Head, HandLeft, HandRight }
    public enum SkeletonTrackingState { NotTracked, Tracked }

    public class KinectSensor
    {
        public static KinectSensor[] KinectSensors { get; } = new[] { new KinectSensor() };

        public ColorImageStream ColorStream { get; } = new ColorImageStream();
        public DepthImageStream DepthStream { get; } = new DepthImageStream();
        public SkeletonStream SkeletonStream { get; } = new SkeletonStream();
        /// <summary>
        /// A plain stored value in this stub; on the real sensor, setting it tilts the motor.
        /// </summary>
        public int ElevationAngle { get; set; }
        public event EventHandler<AllFramesReadyEventArgs> AllFramesReady;

        volatile bool running;

        public void Start()
        {
            running = true;
            var reader = new Thread(ReadPoses) { IsBackground = true };
            reader.Start();
        }

        /// <summary>No frame is raised after Stop.</summary>
        public void Stop()
        {
            running = false;
        }

        void ReadPoses()
        {
            string line;
            while (running && (line = Console.In.ReadLine()) != null)
            {
                var joints = new Joint[Enum.GetValues(typeof(JointType)).Length];
                string[] parts = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string part in parts)
                {
                    string[] nameAndValues = part.Split('=');
                    string[] xyz = nameAndValues[1].Split(',');
                    var type = (JointType)Enum.Parse(typeof(JointType), nameAndValues[0]);
                    joints[(int)type].Position = new SkeletonPoint
                    {
                        X = float.Parse(xyz[0], CultureInfo.InvariantCulture),
                        Y = float.Parse(xyz[1], CultureInfo.InvariantCulture),
                        Z = float.Parse(xyz[2], CultureInfo.InvariantCulture)
                    };
                }
                var handler = AllFramesReady;
                if (running && handler != null)
                {
                    handler(this, new AllFramesReadyEventArgs(parts.Length > 0 ? joints : null));
                }
                Thread.Sleep(33);
            }
        }
    }

    public class ColorImageStream
    {
        public void Enable(ColorImageFormat format) { }
    }

    public class DepthImageStream
    {
        public int FrameWidth { get { return 640; } }
        public int FrameHeight { get { return 480; } }
        public void Enable(DepthImageFormat format) { }
    }

    public class SkeletonStream
    {
        public void Enable() { }
    }

    public class AllFramesReadyEventArgs : EventArgs
    {
        readonly Joint[] trackedJoints;

        public AllFramesReadyEventArgs(Joint[] trackedJoints)
        {
            this.trackedJoints = trackedJoints;
        }

        /// <summary>
        /// Never null here, unlike the SDK, which returns null when the frame is no longer
        /// available.
        /// </summary>
        public DepthImageFrame OpenDepthImageFrame() { return new DepthImageFrame(); }
        public SkeletonFrame OpenSkeletonFrame() { return new SkeletonFrame(trackedJoints); }
    }

    public class DepthImageFrame : IDisposable
    {
        public const int PlayerIndexBitmask = 7;
        public const int PlayerIndexBitmaskWidth = 3;
        const short DepthMillimetres = 2000;

        public int Width { get { return 640; } }
        public int Height { get { return 480; } }
        public int PixelDataLength { get { return Width * Height; } }

        public void CopyPixelDataTo(short[] pixelData)
        {
            for (int p = 0; p < PixelDataLength; p++)
            {
                // Every pixel gets 2000 mm with player index 0, a flat scene, where a real frame
                // carries measured depths and player bits.
                pixelData[p] = DepthMillimetres << PlayerIndexBitmaskWidth;
            }
        }

        public void Dispose() { }
    }

    public class SkeletonFrame : IDisposable
    {
        readonly Joint[] trackedJoints;

        public SkeletonFrame(Joint[] trackedJoints)
        {
            this.trackedJoints = trackedJoints;
        }

        public int SkeletonArrayLength { get { return 6; } }

        /// <summary>The first skeleton carries the tracked joints, if any; the others are not tracked.</summary>
        public void CopySkeletonDataTo(Skeleton[] skeletonData)
        {
            for (int s = 0; s < skeletonData.Length; s++)
            {
                if (skeletonData[s] == null)
                {
                    skeletonData[s] = new Skeleton();
                }
                bool tracked = s == 0 && trackedJoints != null;
                skeletonData[s].TrackingState = tracked ? SkeletonTrackingState.Tracked : SkeletonTrackingState.NotTracked;
                skeletonData[s].Joints.CopyFrom(tracked ? trackedJoints : null);
            }
        }

        public void Dispose() { }
    }

    public class Skeleton
    {
        public JointCollection Joints { get; } = new JointCollection();
        public SkeletonTrackingState TrackingState { get; set; }
    }

    public class JointCollection : IEnumerable<Joint>
    {
        readonly Joint[] joints = new Joint[Enum.GetValues(typeof(JointType)).Length];

        public Joint this[JointType type] { get { return joints[(int)type]; } }

        internal void CopyFrom(Joint[] source)
        {
            for (int j = 0; j < joints.Length; j++)
            {
                joints[j] = source == null ? new Joint() : source[j];
            }
        }

        public IEnumerator<Joint> GetEnumerator() { return ((IEnumerable<Joint>)joints).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public struct Joint
    {
        public SkeletonPoint Position { get; set; }
    }

    public struct SkeletonPoint
    {
        public float X { get; set; }
        public float Y { get; set; }
        public float Z { get; set; }
    }
}
