/*
 * Loop is 0 and Once is 1; a new mode also means raising AudioTypeCount.
 */
namespace MagicFramework.Manager.PlatformLayer.Audio
{
    public enum AudioType:int{
        Loop=0,
        Once=1,

        //该枚举值代表的是音频类型个数，也是最大类型值+1，方便遍历数组，最好放在枚举的最后位置
        AudioTypeCount = 2,
    }
}
