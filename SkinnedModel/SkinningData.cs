using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace SkinnedModel
{
    /// <summary>
    /// What a skinned model needs to be animated: the clips and the skeleton. The content
    /// processor stores it in Model.Tag; the ContentManager reads it back reflectively.
    /// </summary>
    public class SkinningData
    {
        public SkinningData(Dictionary<string, AnimationClip> animationClips, List<Matrix> bindPose,
                            List<Matrix> inverseBindPose, List<int> skeletonHierarchy)
        {
            AnimationClips = animationClips;
            BindPose = bindPose;
            InverseBindPose = inverseBindPose;
            SkeletonHierarchy = skeletonHierarchy;
        }

        private SkinningData()
        {
        }

        // Clips by name, e.g. "Take 001".
        [ContentSerializer]
        public Dictionary<string, AnimationClip> AnimationClips { get; private set; }

        // Each bone's transform relative to its parent, in the bind pose.
        [ContentSerializer]
        public List<Matrix> BindPose { get; private set; }

        // Model space to each bone's space, in the bind pose.
        [ContentSerializer]
        public List<Matrix> InverseBindPose { get; private set; }

        // The parent index of each bone (-1 for the root; parents come before children).
        [ContentSerializer]
        public List<int> SkeletonHierarchy { get; private set; }
    }
}
