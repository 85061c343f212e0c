/*
 * Returns the role to normal after brushing. Enter reads args[0]: the value 1 also needs a
 * ToothBrushAnimData in args[1] and starts a timed coroutine on the owner. That coroutine turns
 * the role sideways, walks it back to the origin, plays the end action and only then restores the
 * normal animator controller. Any other value restores that controller at once. ToothBrushState
 * requests this state with 1 and its last tooth's data, and Exit stops the coroutine if it is
 * still running.
 */
using System.Collections;
using Assets.Scripts.GameLogic.Scene.AppMain;
using Assets.Scripts.Table;
using DG.Tweening;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using UnityEngine;

namespace Assets.Scripts.FSM.State
{
    public class ToothBrushIdleState : IState
    {
        private IEnumerator resetProcess;
        public void Enter(AppSceneBase owner, params object[] args)
        {
            int switchType = (int)args[0]; 
            if (switchType == 1)
            {
                ToothBrushAnimData animData = (ToothBrushAnimData) args[1];
                resetProcess = ResetRolePos(owner, animData);
                owner.StartCoroutine(resetProcess);
            }
            else
            {
                owner.Role.IsBrushToothController = false;
            }
        }

        public void Exit(AppSceneBase owner, params object[] args)
        {
             if (resetProcess != null)
            {
                owner.StopCoroutine(resetProcess);
                resetProcess = null;
            }
        }

        public void Process(AppSceneBase owner, params object[] args)
        {
        }

        private IEnumerator ResetRolePos(AppSceneBase owner, ToothBrushAnimData animData)
        {
            owner.Role.SetAction(ActionDef.BrushWait, false);
            // IsLeft above zero faces the role to 90 degrees on Y, otherwise to 270.
            owner.Role.SetLookAt(owner.RolePos, animData.IsLeft > 0 ? 90 : 270, 0.5f);
            yield return new WaitForSeconds(0.5f);
            Debug.Log(owner.Role.LocalRotation.eulerAngles);
            owner.Role.MoveToPosition(Vector3.zero, false, 1f, null);
            yield return new WaitForSeconds(1f);
            owner.Role.LocalRotation = Quaternion.identity;
            owner.Role.SetAction(ActionDef.BrushEnd, false);
            yield return new WaitForSeconds(3);
           owner.Role.IsBrushToothController = false;
        }
    }
}
