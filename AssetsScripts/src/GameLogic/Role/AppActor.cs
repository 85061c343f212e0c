/*
 * Actor with a shadow child and two animator controllers. Load keeps the prefab's own controller
 * as the normal one and loads the tooth-brush controller from resources. IsBrushToothController
 * swaps between the two, and both setters need Load to have run first.
 */
using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Tools;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Role
{
    public class AppActor : ActorParent 
    {
        private GameObject shadow;

        private RuntimeAnimatorController normalAnimatorController;
        private RuntimeAnimatorController toothBrushAnimatorController;

        public override void Load(string prefabName, Transform root)
        {
            base.Load(prefabName, root);
            shadow = ObjectTools.GetChildByName(UnityPrefab, "Shadow");
            // This is taken before any swap, so it holds the controller the prefab was loaded
            // with.
            normalAnimatorController = Animator.runtimeAnimatorController;
            toothBrushAnimatorController = ResourceManager.LoadObject<RuntimeAnimatorController>("Characters/Normal/ToothBrush/WuKongToothBrushAnimator",false);
        }

        public bool ShadowEnable
        {
            set { shadow.SetActive(value); }
        }

        public bool IsBrushToothController
        {
            set
            {
                Animator.runtimeAnimatorController = value ? toothBrushAnimatorController : normalAnimatorController;
            }
        }
    }
}
