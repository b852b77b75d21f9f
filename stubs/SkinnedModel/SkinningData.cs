// Stand-in for SkinningData of XNA's skinning sample library (no registry serves it), written
// from this game's calls: what SkinnedModelProcessor puts into Model.Tag and the
// ContentManager reads back field by field.
using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace SkinnedModel
{
    public class SkinningData
    {
        // The clips by name, such as "Take 001".
        public Dictionary<string, AnimationClip> AnimationClips;

        // A row a bone, parents before their children: the parent's row (-1 for the root), the
        // rest pose relative to the parent, and the inverse of the rest pose in model space.
        public int[] Parent;
        public Matrix[] Rest;
        public Matrix[] InverseBind;
    }
}
