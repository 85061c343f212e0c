/*
 * Entering this state plays the role's Standup action, passing false as the second argument as
 * IdleState does. Exit and Process are empty, so nothing is undone when another state takes over.
 */
using Assets.Scripts.GameLogic.Scene.AppMain;
using Assets.Scripts.GameLogic.Scene.ToothBrush;
using Assets.Scripts.Table;
using MagicFramework.Manager.LogicLayer.Role;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Manager.PlatformLayer.Base;
using UnityEngine;

namespace Assets.Scripts.FSM.State
{
    public class TalkState : IState
    {   
        public void Enter(AppSceneBase owner, params object[] args)
        {
            owner.Role.SetAction(ActionDef.Standup, false);
        }

        public void Exit(AppSceneBase owner, params object[] args)
        {
        }

        public void Process(AppSceneBase owner, params object[] args)
        {
        }
    }
}
