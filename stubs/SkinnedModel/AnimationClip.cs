// Stand-in for AnimationClip of XNA's skinning sample library, written from this game's calls:
// a clip's length and, for each bone it moves, that bone's keys.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    public class AnimationClip
    {
        public TimeSpan Duration;
        public List<BoneTrack> Tracks = new List<BoneTrack>();
    }

    public class BoneTrack
    {
        public int Bone;
        // Times in order; the bone holds Transforms[i] (relative to its parent) from Times[i] on.
        public TimeSpan[] Times;
        public Matrix[] Transforms;

        public Matrix At(TimeSpan time)
        {
            int key = 0;
            while (key + 1 < Times.Length && Times[key + 1] <= time)
            {
                key++;
            }
            return Transforms[key];
        }
    }
}
