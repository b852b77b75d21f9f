// Stand-in for AnimationPlayer of XNA's skinning sample library, with the calls this game makes:
// it plays a span of one clip (all of it after StartClip), looping over the span, or holding
// where the span is a single point, and poses the skeleton for SkinnedEffect.
using System;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    public class AnimationPlayer
    {
        readonly SkinningData skeleton;
        readonly Matrix[] local;
        readonly Matrix[] model;
        readonly Matrix[] skin;
        TimeSpan from;
        TimeSpan to;

        public AnimationPlayer(SkinningData skeleton)
        {
            this.skeleton = skeleton;
            local = new Matrix[skeleton.Parent.Length];
            model = new Matrix[skeleton.Parent.Length];
            skin = new Matrix[skeleton.Parent.Length];
        }

        public AnimationClip CurrentClip { get; private set; }

        public TimeSpan CurrentTime { get; private set; }

        public void StartClip(AnimationClip clip)
        {
            CurrentClip = clip;
            CurrentTime = TimeSpan.Zero;
            from = TimeSpan.Zero;
            to = clip.Duration;
        }

        // From now on plays from..to; the time jumps to from unless this span is playing already.
        public void PlaySpan(TimeSpan from, TimeSpan to)
        {
            if (from != this.from || to != this.to)
            {
                CurrentTime = from;
            }
            this.from = from;
            this.to = to;
        }

        // Moves the time on by time (or to it), wraps it into the span and poses the skeleton.
        public void Update(TimeSpan time, bool relativeToCurrentTime)
        {
            TimeSpan now = relativeToCurrentTime ? CurrentTime + time : time;
            if (now > to)
            {
                long span = (to - from).Ticks;
                now = span > 0 ? from + TimeSpan.FromTicks((now - from).Ticks % span) : to;
            }
            CurrentTime = now;

            skeleton.Rest.CopyTo(local, 0);
            foreach (BoneTrack track in CurrentClip.Tracks)
            {
                local[track.Bone] = track.At(now);
            }
            for (int bone = 0; bone < local.Length; bone++)
            {
                int parent = skeleton.Parent[bone];
                model[bone] = parent < 0 ? local[bone] : local[bone] * model[parent];
                skin[bone] = skeleton.InverseBind[bone] * model[bone];
            }
        }

        // For SkinnedEffect.SetBoneTransforms.
        public Matrix[] GetSkinTransforms()
        {
            return skin;
        }
    }
}
