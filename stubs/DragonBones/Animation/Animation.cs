// Stands in for DragonBones.Animation.Animation of the DragonBones 2.x C# port: plays one of the
// armature's animations at a time, for real time: it advances with AdvanceTime, raises an
// "animationFrameEvent" FrameEvent when its time passes a labelled frame and completes after its
// length times its play count. No fading, layers or groups.
using System.Collections.Generic;
using DragonBones.Events;
using DragonBones.Objects;

namespace DragonBones.Animation
{
    public class Animation
    {
        private readonly Armature armature;
        private readonly ArmatureData data;
        private PlayState state;
        private bool isPlaying;

        internal Animation(Armature armature, ArmatureData data)
        {
            this.armature = armature;
            this.data = data;
        }

        /// <summary>Speed factor of the playing animation (1 = normal).</summary>
        public float TimeScale { get; set; } = 1f;

        /// <summary>True while an animation plays: started, not stopped and not complete.</summary>
        public bool IsPlaying
        {
            get { return isPlaying && !IsComplete; }
        }

        /// <summary>True once the last started animation has played all its times.</summary>
        public bool IsComplete
        {
            get { return state != null && state.complete; }
        }

        /// <summary>
        /// Starts the named animation from its first frame. playTimes: NaN takes the animation's own
        /// count, 0 loops forever, n plays n times. The other parameters are accepted and ignored.
        /// </summary>
        public void GotoAndPlay(string animationName, float fadeInTime = -1f, float duration = -1f, float playTimes = float.NaN,
            uint layer = 0, string group = null, string fadeOutMode = "sameLayerAndGroup",
            bool displayControl = true, bool pauseFadeOut = true, bool pauseFadeIn = true)
        {
            AnimationData animationData;
            if (!data.Animations.TryGetValue(animationName, out animationData))
            {
                throw new KeyNotFoundException("Armature " + data.Name + " has no animation " + animationName);
            }
            state = new PlayState(animationData, float.IsNaN(playTimes) ? animationData.PlayTimes : (int)playTimes);
            isPlaying = true;
        }

        /// <summary>Resumes the stopped animation.</summary>
        public void Play()
        {
            isPlaying = true;
        }

        /// <summary>Pauses the animation where it is.</summary>
        public void Stop()
        {
            isPlaying = false;
        }

        internal void AdvanceTime(float passedTime)
        {
            if (!isPlaying || state == null || state.complete)
            {
                return;
            }
            PlayState current = state;
            float length = current.data.Duration;
            float time = current.time + passedTime * TimeScale;
            while (time >= length)
            {
                bool lastCycle = current.playTimes > 0 && current.cycle >= current.playTimes - 1;
                current.time = length;
                if (!RaiseLabels(current, length))
                {
                    return;
                }
                if (lastCycle)
                {
                    current.complete = true;
                    return;
                }
                time -= length;
                current.cycle++;
                current.nextLabel = 0;
            }
            current.time = time;
            RaiseLabels(current, time);
        }

        // Raises the labels of the current cycle up to the given time; false when a listener has
        // started another animation or stopped this one.
        private bool RaiseLabels(PlayState current, float upTo)
        {
            AnimationData animationData = current.data;
            while (current.nextLabel < animationData.LabelTimes.Count && animationData.LabelTimes[current.nextLabel] <= upTo)
            {
                FrameEvent frameEvent = new FrameEvent(FrameEvent.ANIMATION_FRAME_EVENT);
                frameEvent.FrameLabel = animationData.Labels[current.nextLabel];
                current.nextLabel++;
                armature.DispatchEvent(frameEvent);
                if (state != current || !isPlaying)
                {
                    return false;
                }
            }
            return true;
        }

        private sealed class PlayState
        {
            internal readonly AnimationData data;
            internal readonly int playTimes;
            internal int cycle;
            internal float time;
            internal int nextLabel;
            internal bool complete;

            internal PlayState(AnimationData data, int playTimes)
            {
                this.data = data;
                this.playTimes = playTimes;
            }
        }
    }
}
