// Replacement for the skinned-model content processor that the game was built against (not served
// by any registry): builds a model with SkinnedEffect and stores its skeleton and animations as
// SkinningData in Model.Tag.
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;
using Microsoft.Xna.Framework.Content.Pipeline.Graphics;
using Microsoft.Xna.Framework.Content.Pipeline.Processors;
using Microsoft.Xna.Framework.Content.Pipeline.Serialization.Compiler;

namespace SkinnedModel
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
            BoneContent skeleton = MeshHelper.FindSkeleton(input);
            if (skeleton == null)
                throw new InvalidContentException("Input skeleton not found.");

            // Unlike the XNA Skinned Model sample's processor, this stub neither checks the bone
            // count against SkinnedEffect.MaxBones nor validates and flattens the meshes first.
            IList<BoneContent> bones = MeshHelper.FlattenSkeleton(skeleton);
            var bindPose = new List<Matrix>();
            var inverseBindPose = new List<Matrix>();
            var hierarchy = new List<int>();
            var boneIndices = new Dictionary<string, int>();
            foreach (BoneContent bone in bones)
            {
                boneIndices[bone.Name] = bindPose.Count;
                bindPose.Add(bone.Transform);
                inverseBindPose.Add(Matrix.Invert(bone.AbsoluteTransform));
                hierarchy.Add(bones.IndexOf(bone.Parent as BoneContent));
            }

            var clips = new Dictionary<string, AnimationClip>();
            foreach (KeyValuePair<string, AnimationContent> animation in skeleton.Animations)
            {
                var keyframes = new List<Keyframe>();
                foreach (KeyValuePair<string, AnimationChannel> channel in animation.Value.Channels)
                {
                    int boneIndex;
                    // Here a channel for a bone outside the skeleton is skipped, while the
                    // sample's processor throws InvalidContentException for it.
                    if (!boneIndices.TryGetValue(channel.Key, out boneIndex))
                        continue;
                    foreach (AnimationKeyframe keyframe in channel.Value)
                        keyframes.Add(new Keyframe(boneIndex, keyframe.Time, keyframe.Transform));
                }
                keyframes.Sort((a, b) => a.Time.CompareTo(b.Time));
                clips.Add(animation.Key, new AnimationClip(animation.Value.Duration, keyframes));
            }

            ModelContent model = base.Process(input, context);
            model.Tag = new SkinningData(clips, bindPose, inverseBindPose, hierarchy);
            return model;
        }
    }

    [ContentTypeWriter]
    public class SkinningDataWriter : ContentTypeWriter<SkinningData>
    {
        protected override void Write(ContentWriter output, SkinningData value)
        {
            output.Write(value.AnimationClips.Count);
            foreach (KeyValuePair<string, AnimationClip> clip in value.AnimationClips)
            {
                output.Write(clip.Key);
                output.Write(clip.Value.Duration.Ticks);
                output.Write(clip.Value.Keyframes.Count);
                foreach (Keyframe keyframe in clip.Value.Keyframes)
                {
                    output.Write(keyframe.Bone);
                    output.Write(keyframe.Time.Ticks);
                    output.Write(keyframe.Transform);
                }
            }
            output.Write(value.BindPose.Count);
            for (int i = 0; i < value.BindPose.Count; i++)
            {
                output.Write(value.BindPose[i]);
                output.Write(value.InverseBindPose[i]);
                output.Write(value.SkeletonHierarchy[i]);
            }
        }

        public override string GetRuntimeType(TargetPlatform targetPlatform)
        {
            return "SkinnedModel.SkinningData, GunSlinger";
        }

        public override string GetRuntimeReader(TargetPlatform targetPlatform)
        {
            return "SkinnedModel.SkinningDataReader, GunSlinger";
        }
    }
}
