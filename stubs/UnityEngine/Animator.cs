// Stand-in for Unity's Animator and animator controllers: states with a clip length each, the first one the looping
// default, entered through the "Action" integer or a cross-fade, and left back to the default when their clip has played;
// deactivated, an Animator goes back to the default state with its parameters cleared.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// A state's clip: its name is the state's name, its length the clip's seconds.
    /// </summary>
    public class AnimationClip : Object
    {
        internal AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; private set; }
    }

    /// <summary>
    /// The clip playing on a layer.
    /// </summary>
    public struct AnimatorClipInfo
    {
        internal AnimatorClipInfo(AnimationClip clip)
        {
            this.clip = clip;
        }

        public AnimationClip clip { get; private set; }
    }

    /// <summary>
    /// The state playing on a layer.
    /// </summary>
    public struct AnimatorStateInfo
    {
        internal AnimatorStateInfo(float length)
        {
            this.length = length;
        }

        public float length { get; private set; }
    }

    /// <summary>
    /// A controller read from a `.controller` file: one state a line, `State clipSeconds [Action=N]`; `#` lines and
    /// blank lines are skipped. The first state is the default.
    /// </summary>
    public class RuntimeAnimatorController : Object
    {
        private readonly List<int?> actions = new List<int?>();

        private RuntimeAnimatorController(string name)
        {
            this.name = name;
        }

        /// <summary>
        /// One clip a state, in the file's order (index 0 is the default state).
        /// </summary>
        public AnimationClip[] animationClips { get; private set; } = new AnimationClip[0];

        internal static RuntimeAnimatorController Parse(string name, string text)
        {
            RuntimeAnimatorController controller = new RuntimeAnimatorController(name);
            List<AnimationClip> clips = new List<AnimationClip>();
            string[] lines = text.Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                string[] parts = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                float seconds;
                int action = 0;
                bool hasAction = parts.Length == 3 && parts[2].StartsWith("Action=")
                    && int.TryParse(parts[2].Substring("Action=".Length), NumberStyles.Integer, CultureInfo.InvariantCulture, out action);
                if (parts.Length < 2 || parts.Length > 3 || (parts.Length == 3 && !hasAction)
                    || !float.TryParse(parts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds) || seconds < 0f)
                {
                    throw new FormatException("Controller " + name + " line " + (i + 1) + ": expected 'State clipSeconds [Action=N]', got '" + line + "'");
                }
                clips.Add(new AnimationClip(parts[0], seconds));
                controller.actions.Add(hasAction ? action : (int?)null);
            }
            controller.animationClips = clips.ToArray();
            return controller;
        }

        internal int IndexOfState(string stateName)
        {
            return Array.FindIndex(animationClips, clip => clip.name == stateName);
        }

        internal int IndexOfAction(int action)
        {
            return actions.IndexOf(action);
        }
    }

    /// <summary>
    /// Plays a RuntimeAnimatorController on layer 0 (other layer numbers read layer 0): the default state loops; another
    /// state goes back to it in 0.25 s when its clip has played. Advanced by the engine once a frame.
    /// </summary>
    public class Animator : Behaviour
    {
        private const float ActionTransitionSeconds = 0.25f;

        private RuntimeAnimatorController controller;
        private int current = -1;
        private float currentTime;
        private int target = -1;
        private float transitionSeconds;
        private float transitionTime;

        private readonly Dictionary<string, int> integers = new Dictionary<string, int>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        internal readonly HashSet<string> Triggers = new HashSet<string>();

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return controller; }
            set
            {
                controller = value;
                current = controller != null && controller.animationClips.Length > 0 ? 0 : -1;
                currentTime = 0f;
                target = -1;
            }
        }

        /// <summary>
        /// Deactivation: back to the default state with the parameters at their defaults.
        /// </summary>
        internal void ClearState()
        {
            runtimeAnimatorController = controller;
            integers.Clear();
            floats.Clear();
            Triggers.Clear();
        }

        /// <summary>
        /// A stable hash of the name (FNV-1a over its characters), the same in every run.
        /// </summary>
        public static int StringToHash(string name)
        {
            uint hash = 2166136261;
            foreach (char c in name ?? "")
            {
                hash = (hash ^ c) * 16777619;
            }
            return unchecked((int)hash);
        }

        public bool HasState(int layerIndex, int stateID)
        {
            return controller != null && Array.Exists(controller.animationClips, clip => StringToHash(clip.name) == stateID);
        }

        /// <summary>
        /// Only an active and enabled Animator plays: an inactive one, as in Unity, drops what it is sent and shows no
        /// state.
        /// </summary>
        private bool Playing
        {
            get { return current >= 0 && isActiveAndEnabled; }
        }

        public bool IsInTransition(int layerIndex)
        {
            return Playing && target >= 0;
        }

        public void SetInteger(string name, int value)
        {
            if (!Playing)
            {
                return;
            }
            integers[name] = value;
            if (name == "Action")
            {
                int state = controller.IndexOfAction(value);
                if (state >= 0)
                {
                    StartTransition(state, ActionTransitionSeconds);
                }
            }
        }

        public void SetFloat(string name, float value)
        {
            floats[name] = value;
        }

        public void SetTrigger(string name)
        {
            Triggers.Add(name);
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration)
        {
            if (!Playing)
            {
                return;
            }
            int state = controller.IndexOfState(stateName);
            if (state < 0)
            {
                Debug.LogWarning("Animator.CrossFadeInFixedTime: no state '" + stateName + "' in " + name);
                return;
            }
            StartTransition(state, fixedTransitionDuration);
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
        {
            return Playing ? new[] { new AnimatorClipInfo(controller.animationClips[current]) } : new AnimatorClipInfo[0];
        }

        public AnimatorClipInfo[] GetNextAnimatorClipInfo(int layerIndex)
        {
            return IsInTransition(layerIndex) ? new[] { new AnimatorClipInfo(controller.animationClips[target]) } : new AnimatorClipInfo[0];
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo(Playing ? controller.animationClips[current].length : 0f);
        }

        /// <summary>
        /// Starts a transition from the current state to the given one (a zero duration switches at once).
        /// </summary>
        private void StartTransition(int state, float seconds)
        {
            if (seconds <= 0f)
            {
                EnterState(state);
                return;
            }
            target = state;
            transitionSeconds = seconds;
            transitionTime = 0f;
        }

        private void EnterState(int state)
        {
            current = state;
            currentTime = 0f;
            target = -1;
        }

        internal override void EngineAnimate(float deltaTime)
        {
            if (current < 0)
            {
                return;
            }
            if (target >= 0)
            {
                transitionTime += deltaTime;
                if (transitionTime >= transitionSeconds)
                {
                    EnterState(target);
                }
                else
                {
                    currentTime += deltaTime;
                }
                return;
            }
            currentTime += deltaTime;
            float length = controller.animationClips[current].length;
            if (current != 0 && currentTime >= length)
            {
                StartTransition(0, ActionTransitionSeconds);
            }
            else if (current == 0 && length > 0f)
            {
                currentTime %= length;
            }
        }

        internal override string Describe()
        {
            if (current < 0)
            {
                return "Animator none";
            }
            string shown = "Animator " + controller.animationClips[current].name;
            if (target >= 0 && target != current)
            {
                shown += "->" + controller.animationClips[target].name;
            }
            return shown;
        }
    }
}
