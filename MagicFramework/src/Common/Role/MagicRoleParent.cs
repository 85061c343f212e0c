/*
 * Role that turns platform events into character animations. InitEventHanlder subscribes to four
 * UnityCommondType events. Each handler casts its payload, picks an ActionDef from the state value
 * and calls SetAction, which looks up the ActionTable row and starts the animation with that row's
 * effects.
 */
using LitJson;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.LogicLayer.Role;
using MagicFramework.Manager.LogicLayer.Role.Actor;
using MagicFramework.Manager.PlatformLayer.Audio;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Common.Table;
using UnityEngine;

namespace MagicFramework.Common.Role
{
    public class MagicRoleParent: RoleParent
    {
        public MagicRoleParent()
        {
        }

        protected override void InitEventHanlder() {
            // The base registrations run first, so the events the base class handles stay
            // registered alongside these.
            base.InitEventHanlder();

            RegisterEvent(UnityCommondType.JingGuBangZoom, JingGuBangZoom);

            RegisterEvent(UnityCommondType.VoiceOutState, VoiceOutput);

            RegisterEvent(UnityCommondType.VoiceInputState, VoiceInputState);

            RegisterEvent(UnityCommondType.VoiceIteract, VoiceIteract);
        }

        private void VoiceIteract(object arg) {
            // Each handler assumes the payload type its event sends; any other type throws
            // InvalidCastException.
            var data = (StatePaltformData) arg;

            var actiopnType = data.GetIteractType();

            // Max marks a state outside 0 to 5, and that leaves the current action unchanged.
            if (actiopnType != ActionDef.Max) SetAction(actiopnType);
        }

        private void VoiceInputState(object arg) {
            var data = (VoiceStateData) arg;

            //动画模式
            if (data.animation == 0) {
                // Runs only when animation is 0; then state 0 returns to Idle and any other state
                // plays Listen. A nonzero animation makes the event have no effect here.
                SetAction(data.state == 0 ? ActionDef.Idle : ActionDef.Listen);
            }
        }

        private void VoiceOutput(object arg) {
            var data = (VoiceStateData) arg;

            //动画模式
            if (data.animation == 0) {
                SetAction(data.state == 0 ? ActionDef.Idle : ActionDef.JingDouYun);
            }
        }

        private void JingGuBangZoom(object arg) {
            var data = (StatePaltformData) arg;

            SetAction(data.state == 0 ? ActionDef.StickSmall : ActionDef.StickBig);
        }
        
        public float SetAction(ActionDef action, bool forcePlay = false) {
            // Requires a loaded row for the action: GetActionTable returns null otherwise, and
            // reading Effects then throws.
            var actionTable = ActionTable.GetActionTable(action);

            if (forcePlay) {
                Actor.ForcePlay(action.ToString(), actionTable.Effects);
            }
            else {
                // Priority 1 plays once; every other priority loops, so a priority of 0 or 2 keeps
                // repeating.
                var isLoop = actionTable.Priority != 1;
            
                Actor.SetAction((int) action, isLoop, actionTable.Effects);
            }
            
            // Returns the length of the clip named after the row's ActionType, which equals action
            // because rows are keyed by that type.
            return Actor.GetAnimtionLength(actionTable.ActionType.ToString());
        }
    }
}
