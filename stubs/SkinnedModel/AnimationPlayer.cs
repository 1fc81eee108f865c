// Replacement for the skinned-model runtime that the game was built against (not served by any
// registry): plays one clip of a SkinningData and gives the bone matrices for SkinnedEffect.
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace SkinnedModel
{
    public class AnimationPlayer
    {
        private readonly SkinningData skinningData;
        private readonly Matrix[] boneTransforms;
        private readonly Matrix[] worldTransforms;
        private readonly Matrix[] skinTransforms;
        private int keyframeIndex;

        public AnimationPlayer(SkinningData skinningData)
        {
            this.skinningData = skinningData;
            int bones = skinningData.BindPose.Count;
            boneTransforms = new Matrix[bones];
            worldTransforms = new Matrix[bones];
            skinTransforms = new Matrix[bones];
            for (int i = 0; i < bones; i++)
                skinTransforms[i] = Matrix.Identity;
        }

        public AnimationClip CurrentClip { get; private set; }
        public TimeSpan CurrentTime { get; private set; }

        public void StartClip(AnimationClip clip)
        {
            CurrentClip = clip;
            CurrentTime = TimeSpan.Zero;
            keyframeIndex = 0;
            skinningData.BindPose.CopyTo(boneTransforms);
        }

        /// <summary>
        /// Moves the clip to a time (added to the current one when relativeToCurrentTime, wrapping
        /// at the clip's end), poses each bone from the keyframes up to it, and composes the pose
        /// through the skeleton with rootTransform under the root bone.
        /// </summary>
        public void Update(TimeSpan time, bool relativeToCurrentTime, Matrix rootTransform)
        {
            if (relativeToCurrentTime)
            {
                time += CurrentTime;
                while (time >= CurrentClip.Duration)
                    time -= CurrentClip.Duration;
            }
            if (time < TimeSpan.Zero || time >= CurrentClip.Duration)
                throw new ArgumentOutOfRangeException("time");

            if (time < CurrentTime)
            {
                keyframeIndex = 0;
                skinningData.BindPose.CopyTo(boneTransforms);
            }
            CurrentTime = time;

            var keyframes = CurrentClip.Keyframes;
            while (keyframeIndex < keyframes.Count && keyframes[keyframeIndex].Time <= CurrentTime)
            {
                boneTransforms[keyframes[keyframeIndex].Bone] = keyframes[keyframeIndex].Transform;
                keyframeIndex++;
            }

            for (int bone = 0; bone < worldTransforms.Length; bone++)
            {
                int parent = skinningData.SkeletonHierarchy[bone];
                worldTransforms[bone] = boneTransforms[bone] * (parent < 0 ? rootTransform : worldTransforms[parent]);
                skinTransforms[bone] = skinningData.InverseBindPose[bone] * worldTransforms[bone];
            }
        }

        public Matrix[] GetSkinTransforms()
        {
            return skinTransforms;
        }
    }

    /// <summary>
    /// Reads the SkinningData that the content processor's writer stores in a model's Tag.
    /// </summary>
    public class SkinningDataReader : ContentTypeReader<SkinningData>
    {
        protected override SkinningData Read(ContentReader input, SkinningData existingInstance)
        {
            var clips = new System.Collections.Generic.Dictionary<string, AnimationClip>();
            for (int count = input.ReadInt32(); count > 0; count--)
            {
                string name = input.ReadString();
                TimeSpan duration = TimeSpan.FromTicks(input.ReadInt64());
                var keyframes = new System.Collections.Generic.List<Keyframe>();
                for (int k = input.ReadInt32(); k > 0; k--)
                    keyframes.Add(new Keyframe(input.ReadInt32(), TimeSpan.FromTicks(input.ReadInt64()), input.ReadMatrix()));
                clips.Add(name, new AnimationClip(duration, keyframes));
            }
            int bones = input.ReadInt32();
            var bindPose = new System.Collections.Generic.List<Matrix>();
            var inverseBindPose = new System.Collections.Generic.List<Matrix>();
            var hierarchy = new System.Collections.Generic.List<int>();
            for (int i = 0; i < bones; i++)
            {
                bindPose.Add(input.ReadMatrix());
                inverseBindPose.Add(input.ReadMatrix());
                hierarchy.Add(input.ReadInt32());
            }
            return new SkinningData(clips, bindPose, inverseBindPose, hierarchy);
        }
    }
}
