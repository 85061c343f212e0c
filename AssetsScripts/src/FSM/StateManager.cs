/*
 * Dispatches state changes through one table of state objects per scene type, indexed by the int
 * value of owner.SceneType. Table 0 has only Idle, and table 1 has its own Idle and ToothBrush.
 * Each state object is made once and reused, so its fields carry over between entries.
 */
using System.Collections.Generic;
using Assets.Scripts.FSM.State;
using Assets.Scripts.GameLogic.Scene.AppMain;
using MagicFramework.Tools;

namespace Assets.Scripts.FSM
{
    public class StateManager
    {
         private readonly Dictionary<AppState, IState>[] actionStateDic =
         {
             new Dictionary<AppState, IState> {{AppState.Idle, new IdleState()}},
             new Dictionary<AppState, IState> {{AppState.Idle, new ToothBrushIdleState()}, {AppState.ToothBrush, new ToothBrushState()}}
         };

        public void ChangeStatus(AppSceneBase owner, AppState newState, params object[] args)
        {
            if (owner.CurrentState == newState)
            {
                return;
            }

            if (!actionStateDic[(int) owner.SceneType].ContainsKey(newState))
            {
                LogTool.LogError("can't find state in fsm:{0}", newState.ToString());
                return;
            }

            LogTool.Log("state {" + owner.CurrentState + "} -----> state {" + newState + "}");

            // The old state's Exit runs first, then the new state's Enter and Process, all with
            // the same args. CurrentState changes only afterwards, so inside those calls it still
            // names the old state.
            actionStateDic[(int) owner.SceneType][owner.CurrentState].Exit(owner, args);
            actionStateDic[(int) owner.SceneType][newState].Enter(owner, args);
            actionStateDic[(int) owner.SceneType][newState].Process(owner, args);
            owner.CurrentState = newState;
        }
    }
}
