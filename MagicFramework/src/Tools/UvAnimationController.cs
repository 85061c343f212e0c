/*
 * Drives scrolling-UV shaders on this object and its children: Start collects, once, the materials
 * that use Custom/ScrollingUVs, and Update feeds each one a wrapped time value every frame.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MagicFramework.Tools
{
    public class UvAnimationController : MonoBehaviour
    {
        private Material[] meterials;

        void Start()
        {
            Renderer[] renderers = transform.GetComponentsInChildren<Renderer>();
            List<Material> meterialList = new List<Material>();
            for (int i = 0; i < renderers.Length; i++)
            {
                if (renderers[i].material.shader.name == "Custom/ScrollingUVs")
                {
                    meterialList.Add(renderers[i].material);
                }
            }
            meterials = meterialList.ToArray();

        }

        void Update()
        {
            for (int i = 0; i < meterials.Length; i++)
            {
                // Time wraps every 20 s: a Time.time of 45.5 sends 5.5, and at 20, 40 and so on
                // the value drops back to 0.
                meterials[i].SetFloat("_TimeFromUnity", Time.time % 20f);
            }
        }
    }
}
