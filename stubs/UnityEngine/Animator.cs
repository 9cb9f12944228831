// Stands in for the Unity engine: an animator with named states and their state machine behaviours.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, StateMachineBehaviour[]> states = new Dictionary<string, StateMachineBehaviour[]>();
        private string current;

        private StateMachineBehaviour[] Current => current == null ? new StateMachineBehaviour[0] : states[current];

        public void AddState(string stateName, params StateMachineBehaviour[] behaviours)
        {
            states[stateName] = behaviours;
        }

        /// <summary>
        /// Here the exit and enter callbacks run at once inside Play; Unity runs them during the
        /// animator's following update.
        /// </summary>
        public void Play(string stateName)
        {
            foreach (StateMachineBehaviour behaviour in Current)
            {
                behaviour.OnStateExit(this, new AnimatorStateInfo(), 0);
            }

            current = stateName;
            foreach (StateMachineBehaviour behaviour in Current)
            {
                behaviour.OnStateEnter(this, new AnimatorStateInfo(), 0);
            }
        }

        internal void UpdateState()
        {
            foreach (StateMachineBehaviour behaviour in Current)
            {
                behaviour.OnStateUpdate(this, new AnimatorStateInfo(), 0);
            }
        }
    }

    public struct AnimatorStateInfo
    {
    }

    public class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }
}
