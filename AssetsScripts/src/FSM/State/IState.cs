/*
 * Declares the entry, exit and per-step hooks a state implements, each given the owning scene and
 * optional arguments.
 */
using Assets.Scripts.GameLogic.Scene.AppMain;

namespace Assets.Scripts.FSM.State
{
    public interface IState
    {
        void Enter(AppSceneBase owner, params object[] args);

        void Exit(AppSceneBase owner, params object[] args);

        void Process(AppSceneBase owner, params object[] args);
    }
}
