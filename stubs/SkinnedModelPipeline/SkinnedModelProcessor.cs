// Stand-in for the content processor of XNA's skinning sample library, written from what this
// game loads: a model built like ModelProcessor's, drawn with SkinnedEffect, with its skeleton
// and clips (SkinningData) in Model.Tag.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using SkinnedModel;

namespace SkinnedModelPipeline
{
    [ContentProcessor(DisplayName = "Skinned Model")]
    public class SkinnedModelProcessor : ModelProcessor
    {
        public override MaterialProcessorDefaultEffect DefaultEffect
        {
            get { return MaterialProcessorDefaultEffect.SkinnedEffect; }
            set { }
        }

        public override ModelContent Process(NodeContent input, ContentProcessorContext context)
        {
            // No check for a missing skeleton or for more bones than SkinnedEffect.MaxBones here,
            // unlike the skinning sample's processor, which throws InvalidContentException for
            // both.
            BoneContent root = MeshHelper.FindSkeleton(input);
            IList<BoneContent> bones = MeshHelper.FlattenSkeleton(root);
            SkinningData skeleton = new SkinningData
            {
                AnimationClips = new Dictionary<string, AnimationClip>(),
                Parent = bones.Select(bone => bones.IndexOf(bone.Parent as BoneContent)).ToArray(),
                Rest = bones.Select(bone => bone.Transform).ToArray(),
                InverseBind = bones.Select(bone => Matrix.Invert(bone.AbsoluteTransform)).ToArray(),
            };
            foreach (KeyValuePair<string, AnimationContent> animation in root.Animations)
            {
                AnimationClip clip = new AnimationClip { Duration = animation.Value.Duration };
                foreach (KeyValuePair<string, AnimationChannel> channel in animation.Value.Channels)
                {
                    clip.Tracks.Add(new BoneTrack
                    {
                        Bone = bones.IndexOf(bones.First(bone => bone.Name == channel.Key)),
                        Times = channel.Value.Select(key => key.Time).ToArray(),
                        Transforms = channel.Value.Select(key => key.Transform).ToArray(),
                    });
                }
                skeleton.AnimationClips.Add(animation.Key, clip);
            }

            ModelContent built = base.Process(input, context);
            built.Tag = skeleton;
            return built;
        }
    }
}
