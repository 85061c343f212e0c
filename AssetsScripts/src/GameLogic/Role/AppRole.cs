/*
 * Role that uses AppActor and resets itself when the SWITCH_NATIVE event fires. OnClickRole turns
 * a touched body-part name into an action, plays it and asks the platform for that action's
 * interaction voice. SetLookAt turns the prefab, and the setters pass through to AppActor.
 */
using Assets.Scripts.GameLogic.Config;
using Assets.Scripts.UI.App;
using MagicFramework.Common.Role;
using MagicFramework.Common.Table;
using MagicFramework.Farmework.Core;
using MagicFramework.Manager.LogicLayer.Role;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using UnityEngine;

namespace Assets.Scripts.GameLogic.Role
{
    public class AppRole : MagicRoleParent
    {
        public AppRole()
        {
            // Setting the actor here keeps the casts to AppActor in the setters below valid.
            Actor = new AppActor();
        }
        
        protected override void InitEventHanlder()
        {
            base.InitEventHanlder();
            RegisterEvent(EventDef.SWITCH_NATIVE, ResetAnim);
        }
        
        private void ResetAnim(object arg)
        {
            Reset();
        }

        public void OnClickRole(string name)
        {
            // Max means no match, so any name outside the switch does nothing. Mouth maps to
            // Standup.
            ActionDef argAction = ActionDef.Max;
            switch (name)
            {
                case "Eye":
                    argAction = ActionDef.Eye;
                    break;
                case "Ear":
                    argAction = ActionDef.Ear;
                    break;
                case "Cap":
                    argAction = ActionDef.Cap;
                    break;
                case "Mouth":
                    argAction = ActionDef.Standup;
                    break;
                case "LowerBody":
                    argAction = ActionDef.Bottom;
                    break;
                case "Body":
                    argAction = ActionDef.Body;
                    break;
            }
            if (argAction != ActionDef.Max)
            {
                ActionTable table = ActionTable.GetActionTable(argAction);
                // An action is skipped when the animator has no state with the enum's name; for
                // example, Ear checks for a state called Ear. The toast is hidden only once the
                // action will play.
                if (!Actor.HasAnimState(argAction.ToString()))
                {
                    return;
                }
                GuiManager.GetUiController<AppController>().HideToastAnim();
                SetAction(argAction, true);
                if (table != null)
                {
                    PaltformManager.PlatformInterface.PlayIteractVoice(table.InteractId);
                }
            }
        }

        public void SetLookAt(Transform direction,float offset,float duration = 0)
        {
            // Sets the world rotation at once to offset degrees around Y, with X and Z at zero;
            // for example, 90 turns the role sideways.
            Actor.UnityPrefab.transform.rotation = Quaternion.Euler(new Vector3(0, offset, 0));
        }

        public bool ShadowEnable
        {
            set
            {                
                ((AppActor) Actor).ShadowEnable = value;
            }
        }

        public bool IsBrushToothController
        {
            set
            {
                ((AppActor) Actor).IsBrushToothController = value;
            }
        }
    }
}
