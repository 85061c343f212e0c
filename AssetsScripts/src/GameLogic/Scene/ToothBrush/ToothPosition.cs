/*
 * Holds a tooth transform and its three brushing anchor transforms, which Create looks up by child
 * name.
 */
using MagicFramework.Tools;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Scene.ToothBrush
{
    public class ToothPosition
    {
        public Transform Tooth;
        /// <summary>
        /// Fixed order: index 0 is the Inside child, 1 is OutSide and 2 is Occlusal; Create fills
        /// all three.
        /// </summary>
        public Transform[] BrushPosition = new Transform[3];

        public static ToothPosition Create(GameObject tooth)
        {
            ToothPosition toothPosition = new ToothPosition();
            toothPosition.Tooth = tooth.transform;
            toothPosition.BrushPosition[0] = tooth.GetChildByName("Inside").transform;
            toothPosition.BrushPosition[1] = tooth.GetChildByName("OutSide").transform;
            toothPosition.BrushPosition[2] = tooth.GetChildByName("Occlusal").transform;
            return toothPosition;
        }

    }
}
