/*
 * Wraps one int state and offers three readings of it: as a flag, as an interaction action and as
 * a video play state.
 */
using MagicFramework.Manager.LogicLayer.Role.Actor;


namespace MagicFramework.Common.Platform.Data
{
    public class StatePaltformData
    {
        public int state;

        public StatePaltformData() { }

        public StatePaltformData(int state)
        {
            this.state = state;
        }


        /// <summary>
        /// Any nonzero state counts as true, so both 1 and -1 return true.
        /// </summary>
        public bool GetBool()
        {
            return state != 0;
        }

        /// <summary>
        /// Each state from 0 to 5 selects one ActionDef. Every other value returns ActionDef.Max,
        /// which MagicRoleParent.VoiceIteract treats as no action.
        /// </summary>
        public ActionDef GetIteractType()
        {
            var type = ActionDef.Max;

            switch (state)
            {
                case 0:
                    type = ActionDef.JinGuZhou;
                    break;
                case 1:
                    type = ActionDef.HuoYanJingJin;
                    break;
                case 2:
                    type = ActionDef.JingDouYun;
                    break;
                case 3:
                    type = ActionDef.FanJingDou;
                    break;
                case 4:
                    type = ActionDef.ShuaJingGuBang;
                    break;
                case 5:
                    type = ActionDef.ChuiHaoMao;
                    break;
                default:
                    break;
            }

            return type;
        }

        public PlayVideoState GetPlayVideoState()
        {
            // A direct cast with no range check, so an undefined number becomes an unnamed
            // PlayVideoState value rather than an error.
            return (PlayVideoState) state;
        }
    }


}
