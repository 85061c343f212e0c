/*
 * Actor action identifiers: the first twenty-five take implicit values 0 through 24, from Idle to
 * BrushWait, while ForceIdle and Max stand apart at 999 and 1000.
 */
namespace MagicFramework.Manager.LogicLayer.Role.Actor
{
    public enum ActionDef
    {
        Idle,
        Talk,
        StickSmall,
        StickBig,
        Listen,
        JinGuZhou,
        HuoYanJingJin,
        JingDouYun,
        FanJingDou,
        ShuaJingGuBang,
        ChuiHaoMao,
        StartUp,
        OutsideBrush,
        InsideBrush,
        OcclusalBrush,
        Fly,
        BrushEnd,
        BrushStart,
        Eye,
        Ear,
        Cap,
        Standup,
        Bottom,
        Body,
        BrushWait,
        ForceIdle = 999,
        Max = 1000
    }
}
