using System.Collections.Generic;
using UnityEngine;

namespace Spine {
    /// <summary>
    /// RotateTimeline
    /// </summary>
    public class RotateTimeline : CurveTimeline
    {
        protected static int LAST_FRAME_TIME = -2;
        protected static int FRAME_VALUE = 1;

        internal int boneIndex;
        /// <summary>
        /// Sets the bone index that is to be modified by this timeline.
        /// </summary>
        public int BoneIndex
        {
            get { return boneIndex; }
            set { boneIndex = value; }
        }

        internal float[] frames;
        /// <summary>
        /// Retrieves the frames for this timeline. Stored as 2 interleaved floats per frame, time followed by angle in degrees relative to the setup pose.
        /// </summary>
        public float[] Frames
        {
            get { return frames; }
            set { frames = value; }
        }

        /// <summary>
        /// Creates the specified number of rotate keyframes.
        /// </summary>
        public RotateTimeline(int frameCount)
            : base(frameCount)
        {
            // Two floats per frame, time then angle, so 3 frames give 6 floats.
            frames = new float[frameCount << 1];
        }

        /// <summary>
        /// Set the keyframe for the given key index.
        /// </summary>
        /// <param name="frameIndex">The key index.</param>
        /// <param name="time">The animation time.</param>
        /// <param name="angle">The angle in degrees relative to the animations setup mode.</param>
        public void SetFrame(int frameIndex, float time, float angle)
        {
            // Frame 2 writes slots 4 and 5.
            frameIndex <<= 1;
            frames[frameIndex] = time;
            frames[frameIndex + 1] = angle;
        }

        override public void Apply(Skeleton skeleton, float lastTime, float time, List<Spine.Event> firedEvents, float alpha)
        {
            float[] keyframes = frames;
            // Before the first keyframe the bone is left unchanged.
            if (time < keyframes[0]) return; // Time is before first frame.

            Bone bone = skeleton.bones[boneIndex];

            float amount;

            if (time >= keyframes[keyframes.Length - 2])
            { // Time is after last frame.
                // Difference from the current rotation to setup plus last angle, wrapped into
                // [-180, 180] so the bone turns the short way; alpha blends it in.
                amount = bone.data.rotation + keyframes[keyframes.Length - 1] - bone.rotation;
                while (amount > 180f)
                    amount -= 360f;
                while (amount < -180f)
                    amount += 360f;
                bone.rotation += amount * alpha;
                return;
            }

            // Interpolate between the previous frame and the current frame.
            int frame = Animation.binarySearch(keyframes, time, 2);
            float prevValue = keyframes[frame - 1];
            float frameTime = keyframes[frame];
            // Offset -2 reaches the previous frame's time. With times 1 and 2 and time 1.25,
            // percent is 1 - (-0.75 / -1) = 0.25.
            float percent = 1.0f - ((time - frameTime) / (keyframes[frame + Spine.RotateTimeline.LAST_FRAME_TIME] - frameTime));

            // Curve index of the previous keyframe, which shapes the span up to this one.
            percent = GetCurvePercent((frame >> 1) - 1, percent < 0f ? 0f : (percent > 1f ? 1f : percent));

            // Wrapped so 170 to -170 turns through 20 degrees, not -340.
            amount = keyframes[frame + Spine.RotateTimeline.FRAME_VALUE] - prevValue;
            while (amount > 180f)
                amount -= 360f;
            while (amount < -180f)
                amount += 360f;
            amount = bone.data.rotation + (prevValue + amount * percent) - bone.rotation;
            while (amount > 180f)
                amount -= 360f;
            while (amount < -180f)
                amount += 360f;
            bone.rotation += amount * alpha;
        }
    }
}
