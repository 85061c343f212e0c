using Assets.Scripts.GameLogic.Scene.AppMain;
using MagicFramework.Manager.LogicLayer.Role.Actor;

namespace Assets.Scripts.FSM.State
{
    /// <summary>
    /// Entering idle only switches the role to the Idle action; Exit and Process have nothing to
    /// undo or run.
    /// </summary>
    public class IdleState : IState
    {
        public void Enter(AppSceneBase owner, params object[] args)
        {
            owner.Role.SetAction(ActionDef.Idle, false);
        }

        public void Exit(AppSceneBase owner, params object[] args)
        {
        }

        public void Process(AppSceneBase owner, params object[] args)
        {
        }
    }
}
