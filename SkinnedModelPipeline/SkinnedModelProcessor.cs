using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Graphics;
using SkinnedModel;

namespace SkinnedModelPipeline
{
    /// <summary>
    /// Builds a model like ModelProcessor, drawn with SkinnedEffect, and puts its SkinningData
    /// (bind pose, inverse bind pose, skeleton hierarchy, clips by name) into Model.Tag.
    /// </summary>
    [ContentProcessor(DisplayName = "Skinned Model - SkinnedModel")]
    public class SkinnedModelProcessor : ModelProcessor
    {
        public override ModelContent Process(NodeContent input, ContentProcessorContext context)
        {
            ValidateMesh(input, context, null);

            BoneContent skeleton = MeshHelper.FindSkeleton(input);
            if (skeleton == null)
            {
                throw new InvalidContentException("Input skeleton not found.");
            }

            // The skinned vertices are drawn in model space: bake the other nodes' transforms.
            FlattenTransforms(input, skeleton);

            IList<BoneContent> bones = MeshHelper.FlattenSkeleton(skeleton);
            if (bones.Count > SkinnedEffect.MaxBones)
            {
                throw new InvalidContentException(string.Format(
                    "Skeleton has {0} bones, but the maximum supported is {1}.", bones.Count, SkinnedEffect.MaxBones));
            }

            List<Matrix> bindPose = new List<Matrix>();
            List<Matrix> inverseBindPose = new List<Matrix>();
            List<int> skeletonHierarchy = new List<int>();
            Dictionary<string, int> boneMap = new Dictionary<string, int>();
            foreach (BoneContent bone in bones)
            {
                bindPose.Add(bone.Transform);
                inverseBindPose.Add(Matrix.Invert(bone.AbsoluteTransform));
                skeletonHierarchy.Add(bones.IndexOf(bone.Parent as BoneContent));
                boneMap.Add(bone.Name, boneMap.Count);
            }

            Dictionary<string, AnimationClip> animationClips = new Dictionary<string, AnimationClip>();
            foreach (KeyValuePair<string, AnimationContent> animation in skeleton.Animations)
            {
                animationClips.Add(animation.Key, ProcessAnimation(animation.Value, boneMap));
            }

            ModelContent model = base.Process(input, context);
            model.Tag = new SkinningData(animationClips, bindPose, inverseBindPose, skeletonHierarchy);
            return model;
        }

        static AnimationClip ProcessAnimation(AnimationContent animation, Dictionary<string, int> boneMap)
        {
            List<Keyframe> keyframes = new List<Keyframe>();
            foreach (KeyValuePair<string, AnimationChannel> channel in animation.Channels)
            {
                int boneIndex;
                if (!boneMap.TryGetValue(channel.Key, out boneIndex))
                {
                    throw new InvalidContentException(string.Format(
                        "Found animation for bone '{0}', which is not part of the skeleton.", channel.Key));
                }
                foreach (AnimationKeyframe keyframe in channel.Value)
                {
                    keyframes.Add(new Keyframe(boneIndex, keyframe.Time, keyframe.Transform));
                }
            }
            keyframes.Sort((a, b) => a.Time.CompareTo(b.Time));

            if (keyframes.Count == 0)
            {
                throw new InvalidContentException("Animation has no keyframes.");
            }
            if (animation.Duration <= System.TimeSpan.Zero)
            {
                throw new InvalidContentException("Animation has a zero duration.");
            }
            return new AnimationClip(animation.Duration, keyframes);
        }

        // A mesh without vertex weights cannot be skinned: it is dropped with a warning.
        static void ValidateMesh(NodeContent node, ContentProcessorContext context, string parentBoneName)
        {
            MeshContent mesh = node as MeshContent;
            if (mesh != null)
            {
                if (parentBoneName != null)
                {
                    context.Logger.Log(LogLevel.Warning, string.Format(
                        "Mesh {0} is a child of bone {1}; its bone transform is not applied.", mesh.Name, parentBoneName));
                }
                if (!MeshHasSkinning(mesh))
                {
                    context.Logger.Log(LogLevel.Warning, string.Format(
                        "Mesh {0} has no skinning information, so it has been deleted.", mesh.Name));
                    mesh.Parent.Children.Remove(mesh);
                    return;
                }
            }
            else if (node is BoneContent)
            {
                parentBoneName = node.Name;
            }

            foreach (NodeContent child in new List<NodeContent>(node.Children))
            {
                ValidateMesh(child, context, parentBoneName);
            }
        }

        static bool MeshHasSkinning(MeshContent mesh)
        {
            foreach (GeometryContent geometry in mesh.Geometry)
            {
                if (!geometry.Vertices.Channels.Contains(VertexChannelNames.Weights()))
                {
                    return false;
                }
            }
            return true;
        }

        static void FlattenTransforms(NodeContent node, BoneContent skeleton)
        {
            foreach (NodeContent child in node.Children)
            {
                if (child == skeleton)
                {
                    continue;
                }
                MeshHelper.TransformScene(child, child.Transform);
                child.Transform = Matrix.Identity;
                FlattenTransforms(child, skeleton);
            }
        }

        [DefaultValue(MaterialProcessorDefaultEffect.SkinnedEffect)]
        public override MaterialProcessorDefaultEffect DefaultEffect
        {
            get { return MaterialProcessorDefaultEffect.SkinnedEffect; }
            set { }
        }
    }
}
