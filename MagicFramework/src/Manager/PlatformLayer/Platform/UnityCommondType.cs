namespace MagicFramework.Manager.PlatformLayer.Platform
{
    /// <summary>
    /// unity指令子类，才对于外系统
    /// </summary>
    public enum UnityCommondType
    {
        /// <summary>
        /// 开启状态
        /// </summary>
        Hte = 0,
        /// <summary>
        /// 关闭状态
        /// </summary>
        Rte = 1,
        /// <summary>
        /// 触发智能家居
        /// </summary>
        Yks = 2,
        /// <summary>
        /// 停止智能家居
        /// </summary>
        Rks = 3,
        /// <summary>
        /// 开始语音
        /// </summary>
        StartSpeed = 4,
        /// <summary>
        /// 停止语音
        /// </summary>
        EndSpeed = 5,
         /// <summary>
        /// 输出日志
        /// </summary>
        Log = 6,

         /// <summary>
         /// 天气刷新
         /// </summary>
        UpdateWeather = 7,

        /// <summary>
        /// 刷新日期
        /// </summary>
        UpdateDate = 8,

         /// <summary>
        /// 提醒确认
        /// </summary>
        RemindComfirm = 9,

        /// <summary>
        /// 魔方是否连接网络
        /// </summary>
        RublickState = 10,

        /// <summary>
        /// 是否连接wifi
        /// </summary>
        WifiState = 11,

        /// <summary>
        /// 音频输入
        /// </summary>
        VoiceInputState = 12,

        /// <summary>
        /// PM10/PM2.5/噪音
        /// </summary>
        SensorValues=13,
        /// <summary>
        /// 5.5米传感器探测距离
        /// </summary>
        SensorDistance =14,

        /// <summary>
        /// Wire code 15; it has no description here.
        /// </summary>
        SensorPm = 15,

        /// <summary>
        /// 提醒是否成功
        /// </summary>
        RemindResult=16,

        /// <summary>
        /// 普通事件提醒
        /// </summary>
        RemindStarting = 17,

        /// <summary>
        /// 重复事件提醒
        /// </summary>
        RemindDelete = 18,

        /// <summary>
        /// 命令推送成功
        /// </summary>
        Rse = 19,

        /// <summary>
        /// 刷新场景名称界面
        /// </summary>
        UpdateMainView=200,

        /// <summary>
        /// 金箍棒放缩(半智能完成1、2动作；智能完成3、4动作)
        /// </summary>
        JingGuBangZoom=201,

        /// <summary>
        /// 开始/停止 语音播放
        /// </summary>
        VoiceOutState=202,

        /// <summary>
        /// 语音播放进行中 -> 交互
        /// </summary>
        VoiceIteract = 203,

        /// <summary>
        /// 播放云视频
        /// </summary>
        PlayVideo = 204,
        /// <summary>
        /// Wire code 205; PlayVideoState holds the matching pause, play and stop values.
        /// </summary>
        PlayVideoState = 205,

        /// <summary>
        /// 打开Toast
        /// </summary>
        Toast=206,

        /// <summary>
        /// 联系人确认
        /// </summary>
        ContactComfirm = 207,

        /// <summary>
        /// 联系人结果
        /// </summary>
        ContactResult = 208,

        /// <summary>
        /// BLE蓝牙连接状态
        /// </summary>
        BleStateChange = 209,


        /// <summary>
        /// The test panel sends 2 for start, 1 for pause and 0 for stop.
        /// </summary>
        ToothBrushState = 210,

        UpdateToothBrushTime = 211,

        GetToothBrushPrize = 212,

        /// <summary>
        /// Last code in use; new codes continue from 214.
        /// </summary>
        OpenScene = 213,
    }
}
