using System;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    /// <summary>
    /// Plays a clip on the skeleton of one SkinningData and gives the matrices to draw with.
    /// It plays a span of the clip, from..to, looping over it (holding when from == to);
    /// StartClip sets the span to the whole clip.
    /// </summary>
    public class AnimationPlayer
    {
        AnimationClip currentClipValue;
        TimeSpan currentTimeValue;
        TimeSpan spanStart;
        TimeSpan spanEnd;

        Matrix[] boneTransforms;
        Matrix[] worldTransforms;
        Matrix[] skinTransforms;

        SkinningData skinningDataValue;

        public AnimationPlayer(SkinningData skinningData)
        {
            skinningDataValue = skinningData;
            boneTransforms = new Matrix[skinningData.BindPose.Count];
            worldTransforms = new Matrix[skinningData.BindPose.Count];
            skinTransforms = new Matrix[skinningData.BindPose.Count];
        }

        public void StartClip(AnimationClip clip)
        {
            currentClipValue = clip;
            currentTimeValue = TimeSpan.Zero;
            spanStart = TimeSpan.Zero;
            spanEnd = clip.Duration;
        }

        /// <summary>
        /// Plays from..to of the current clip from now on. When the current time already lies
        /// in from..to it stays; otherwise it jumps to from.
        /// </summary>
        public void PlaySpan(TimeSpan from, TimeSpan to)
        {
            spanStart = from;
            spanEnd = to;
            if (currentTimeValue < from || currentTimeValue > to)
            {
                currentTimeValue = from;
            }
        }

        /// <summary>
        /// Moves the time on (or sets it), loops it over the span and updates the matrices.
        /// </summary>
        public void Update(TimeSpan time, bool relativeToCurrentTime)
        {
            if (relativeToCurrentTime)
            {
                time += currentTimeValue;
            }
            if (time > spanEnd)
            {
                if (spanEnd > spanStart)
                {
                    time = spanStart + TimeSpan.FromTicks((time - spanStart).Ticks % (spanEnd - spanStart).Ticks);
                }
                else
                {
                    time = spanEnd;
                }
            }
            currentTimeValue = time;

            // Each bone takes the last keyframe at or before the current time, else its bind pose.
            skinningDataValue.BindPose.CopyTo(boneTransforms);
            foreach (Keyframe keyframe in currentClipValue.Keyframes)
            {
                if (keyframe.Time > currentTimeValue)
                {
                    break;
                }
                boneTransforms[keyframe.Bone] = keyframe.Transform;
            }

            worldTransforms[0] = boneTransforms[0];
            for (int bone = 1; bone < worldTransforms.Length; bone++)
            {
                int parentBone = skinningDataValue.SkeletonHierarchy[bone];
                worldTransforms[bone] = boneTransforms[bone] * worldTransforms[parentBone];
            }

            for (int bone = 0; bone < skinTransforms.Length; bone++)
            {
                skinTransforms[bone] = skinningDataValue.InverseBindPose[bone] * worldTransforms[bone];
            }
        }

        public Matrix[] GetBoneTransforms()
        {
            return boneTransforms;
        }

        public Matrix[] GetWorldTransforms()
        {
            return worldTransforms;
        }

        // For SkinnedEffect.SetBoneTransforms.
        public Matrix[] GetSkinTransforms()
        {
            return skinTransforms;
        }

        public AnimationClip CurrentClip
        {
            get { return currentClipValue; }
        }

        public TimeSpan CurrentTime
        {
            get { return currentTimeValue; }
        }
    }
}
