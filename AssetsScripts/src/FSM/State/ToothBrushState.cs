/*
 * Drives one brushing session from a ToothBrushAnimTable row. Enter resets the tooth index and
 * loads the row whose id is args[0]. Process needs that row, casts the owner to ToothBrushScene
 * and starts the outer coroutine on it. The state manager calls Process right after Enter. The
 * outer coroutine plays the intro, runs one inner coroutine per AnimDatas entry in order, and then
 * requests Idle with 1 and the last entry. Exit stops both coroutines through the scene stored in
 * Process.
 */
using System.Collections;
using Assets.Scripts.GameLogic.Scene.AppMain;
using Assets.Scripts.GameLogic.Scene.ToothBrush;
using Assets.Scripts.Table;
using MagicFramework.Manager.LogicLayer.Role;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Manager.PlatformLayer.Base;
using UnityEngine;

namespace Assets.Scripts.FSM.State
{
    public class ToothBrushState : Base, IState
    {
        private ToothBrushAnimTable toothBrushTable;
        private ToothBrushScene scene;
        private IEnumerator toothBrushAninProcess;
        private IEnumerator toothAnimProcess;

        private int currentToothIndex;

        public void Enter(AppSceneBase owner, params object[] args)
        {
            currentToothIndex = 0;
            toothBrushTable = TableManager.GetData<ToothBrushAnimTable>((int) args[0]);
        }

        public void Exit(AppSceneBase owner, params object[] args)
        {
            if (toothBrushAninProcess != null)
            {
                scene.StopCoroutine(toothBrushAninProcess);
                toothBrushAninProcess = null;
            }
            // The current tooth's coroutine runs on its own, so it is stopped too.
            if (toothAnimProcess != null)
            {
                scene.StopCoroutine(toothAnimProcess);
                toothAnimProcess = null;
            }
        }

        public void Process(AppSceneBase owner, params object[] args)
        {
            if (toothBrushTable == null)
            {
                return;
            }

            scene = (ToothBrushScene) owner;
            scene.MakeAllToothCry();
            toothBrushAninProcess = ToothBrushAnim();
            scene.StartCoroutine(toothBrushAninProcess);
        }


        private IEnumerator ToothBrushAnim()
        {
            scene.Role.IsBrushToothController = true;
            yield return null;
            scene.Role.SetAction(ActionDef.BrushStart, true);
            scene.Role.SetAnimatorFloat("LeftRightBlend", toothBrushTable.AnimDatas[currentToothIndex].IsLeft);
            yield return new WaitForSeconds(2.5f);
            scene.Role.SetAction(ActionDef.BrushWait, false);
            // currentToothIndex is post-incremented as each entry starts, so a tooth cut short by
            // a pause is not repeated. After the loop it equals Count, so Count - 1 below picks
            // the last entry.
            while (currentToothIndex < toothBrushTable.AnimDatas.Count)
            {
                while (scene.IsPause)
                {
                    yield return null;
                }

                toothAnimProcess = ToothBrushAnimProcess(toothBrushTable.AnimDatas[currentToothIndex++]);
                yield return scene.StartCoroutine(toothAnimProcess);
            }

            // This is cleared before the state change, so an Exit run during that change does not
            // stop the coroutine that issues it.
            toothBrushAninProcess = null;
            scene.ChangeState(AppState.Idle, 1, toothBrushTable.AnimDatas[currentToothIndex - 1]);
        }

        private IEnumerator ToothBrushAnimProcess(ToothBrushAnimData data)
        {
            scene.MoveTargetTooth(data);
            yield return new WaitForSeconds(1f);
            if (!scene.IsPause)
            {
                scene.PlayToothBrushAnim(data);
            }

            float time = 0;
            // Counts frame time until BrushTime seconds pass; for example, BrushTime 3 ends after
            // about 3 s of frames. A pause ends this wait early, and the outer loop then holds
            // until the pause lifts.
            while (time < data.BrushTime && !scene.IsPause)
            {
                time += Time.deltaTime;
                yield return null;
            }
        }
    }
}
