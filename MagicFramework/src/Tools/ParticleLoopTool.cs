/*
 * Restarts a particle effect whenever its duration has elapsed, by switching the GameObject off
 * and on.
 */
using System;
using UnityEngine;

namespace MagicFramework.Tools
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleLoopTool : MonoBehaviour
    {
        private float duration;
        private float pastTime;

        public void Start()
        {
            duration = GetComponent<ParticleSystem>().duration;
        }

        public void Update()
        {
            // A near-zero duration turns off later updates, though the rest of this frame's check
            // still runs.
            if (Math.Abs(duration) < 0.001)
            {
                enabled = false;
            }

            pastTime += Time.deltaTime;
            // Example: a duration of 2 restarts the effect about every 2 seconds of scaled time.
            if (pastTime > duration)
            {
                gameObject.SetActive(false);
                gameObject.SetActive(true);
                pastTime = 0;
            }
        }
    }
}
