/*
 * On-screen frame-rate counter. It counts frames until more than UpdateInterval seconds of real
 * time have passed, divides the count by the elapsed time, and draws the result in the top-left
 * corner.
 */
using UnityEngine;

namespace MagicFramework.Tools
{
    public class FPS : MonoBehaviour
    {
        public float UpdateInterval = 0.5f;
        private float lastInterval; // Last interval end time
        private int frames = 0; // Frames over current interval
        private float fps; // Current FPS
        private string sFps;
        private GUIStyle style = null;

        void Start()
        {
            lastInterval = Time.realtimeSinceStartup;
            frames = 0;
            style = new GUIStyle();
            style.fontSize = 50;
            style.normal.textColor = Color.white;
        }

        void Update()
        {
            ++frames;
            float timeNow = Time.realtimeSinceStartup;
            if (timeNow > lastInterval + UpdateInterval)
            {
                // Example: 30 frames over 0.5 s gives 60.0. realtimeSinceStartup is not affected
                // by Time.timeScale.
                fps = frames / (timeNow - lastInterval);
                sFps = fps.ToString("0.0");
                frames = 0;
                lastInterval = timeNow;
            }
        }

        void OnGUI()
        {
            GUI.Label(new Rect(10, 10, 200, 100), sFps, style);
        }
    }
}
