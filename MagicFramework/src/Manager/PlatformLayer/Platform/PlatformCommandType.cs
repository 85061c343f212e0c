/*
 * Platform command codes with explicit values 100 through 113; because each value is written out,
 * reordering or inserting members leaves every existing code unchanged.
 */
namespace MagicFramework.Manager.PlatformLayer.Platform
{
    public enum PlatformCommandType
    {
        ShowLogin = 100,

        ShowSmartHomeControlView=101,

        ShowHelpView=102,

        ShowScanQrCodeView=103,

        ShowGenerateQrCodeView = 104,

        StartVoiceInput = 105,

        RemoveSmartHome=106,

        PlayIteractVoice = 107,

        Contact = 108,

        RadarScan = 109,

        QuitSmartHomeControl=110,

        OpenPlatformView=111,

        GetToothBrushPrize = 112,

        ScanToothBrushDevice = 113,
    }
}
