/*
 * Shared base for app scenes: it owns one AppRole, built from the prefab path in PrefabName under
 * a child named RolePos, and keeps the role's Enable flag in step with the scene's Show and Hide.
 * State changes go through a StateManager, which receives this scene as their owner.
 */
using Assets.Scripts.FSM;
using Assets.Scripts.GameLogic.Role;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Tools;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Scene.AppMain
{
    public abstract class AppSceneBase : SceneBase
    {
        public readonly AppRole Role = new AppRole();


        protected StateManager StateManager = new StateManager();


        public AppState CurrentState;

        protected const string PrefabName = "Prefab/Characters/NewWukong";

        public Transform RolePos;
        /// <summary>
        /// When there is no RolePos child, the role is never loaded and RolePos stays null.
        /// </summary>
        protected override void LoadComponent()
        {
            base.LoadComponent();
            var rolePosObject = gameObject.GetChildByName("RolePos");
            if (rolePosObject != null)
            {
                Role.Load(PrefabName, rolePosObject.transform);
                Role.Enable = true;
                RolePos = rolePosObject.transform;
            }
        }

        public void ChangeState(AppState state, params object[] args)
        {
            StateManager.ChangeStatus(this, state, args);
        }

        public override void Unload()
        {
            base.Unload();
            Role.Unload();
        }

        public override void Hide()
        {
            base.Hide();
            Role.Enable = false;
        }

        public override void Show()
        {
            base.Show();
            Role.Enable = true;
        }
    }
}
