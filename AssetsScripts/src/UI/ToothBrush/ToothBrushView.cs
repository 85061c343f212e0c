/*
 * Displays the toothbrush screen: a play icon whose sprite and blinking follow a state code, a
 * brushing timer measured against two minutes, and a prize panel whose sections are chosen by the
 * platform's result code. ToothBrushController calls UpdateState, UpdateToothBrushTime and
 * GetToothBrushPrize as platform events arrive. The peach images are bound once after the prefab
 * loads and reused for every prize shown.
 */
using System;
using DG.Tweening;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Tools;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.UI.ToothBrush
{
    public class ToothBrushView : UiView
    {

        [UiComponent("Button_Home")]
        public Button ButtonHome;

        [UiComponent("Button_Setting")]
        public Button ButtonSetting;

        [UiComponent("Button_Price")]
        public Button ButtonPrice;

        [UiComponent("Button_Calendar")]
        public Button ButtonCalendar;

        [UiComponent("Button_Play")]
        public Image ImagePlay;

        [UiComponent("Text_Time")]
        public Text TextTime;

        [UiComponent("Text_MaxTime")]
        public Text TextMaxTime;

        [UiComponent("Slider")]
        public Slider TimeSlider;

        [UiComponent("BleConnFailure")]
        public Transform BleConnFailure;

        [UiComponent("Prize")]
        public Transform Prize;

        [UiComponent("GetPrize")]
        public Transform GetPrize;

        [UiComponent("AlreadyGetPrize")]
        public Transform AlreadyGetPrize;

        [UiComponent("Text_BrushTime")]
        public Text TextBrushTime;

        [UiComponent("Text_MoringBrush")]
        public Text TextMoringBrush;

        [UiComponent("Text_NightBrush")]
        public Text TextNightBrush;

        [UiComponent("Text_NotGetMoringBrush")]
        public Text TextNotGetMoringBrush;

        [UiComponent("Text_NotGetNightBrush")]
        public Text TextNotGetNightBrush;

        [UiComponent("Text_PrizeCount")]
        public Text TextPrizeCount;

        [UiComponent("Button_GetPrize")]
        public Button ButtonGetPrize;

        [UiComponent("Button_Close")]
        public Button ButtonClose;

        [UiComponent("NotGetPrize")]
        public Transform NotGetPrize;

        /// <summary>
        /// Six images named Peach0 to Peach5 under GetPrize, bound after load. One image is shown
        /// per prize unit.
        /// </summary>
        public Image[] Peachs = new Image[6];

        /// <summary>
        /// Full brushing duration in seconds, used to scale the slider.
        /// </summary>
        const int maxBrushTime = 120;

        /// <summary>
        /// Indexed by the state passed to UpdateState. Indices 0 to 2 come from Bluetooth states
        /// and 3 to 5 from brush states offset by 3; indices 2 to 4 share one sprite.
        /// </summary>
        private readonly string[] bleStateIconPaths = new[]
        {
            "ToothBrush/bluetooth",
            "ToothBrush/bluetooth1",
            "ToothBrush/suspended_clk",
            "ToothBrush/suspended_clk",
            "ToothBrush/suspended_clk",
            "ToothBrush/play_clk"
        };

        protected override void CallBackForResourceLoad()
        {
            base.CallBackForResourceLoad();
            // The timer and slider start at zero and the prize panel starts hidden.
            TextTime.text = "00:00";
            TimeSlider.value = 0;

            for (int i = 0; i < Peachs.Length; i++)
            {

                Peachs[i] = ObjectTools.GetChildByName(GetPrize.gameObject, "Peach" + i).GetComponent<Image>();
            }
            Prize.gameObject.SetActive(false);
        }

        public void UpdateState(int state)
        {
            // A state of 6 or more is logged and ignored, leaving the current icon unchanged.
            if (state >= bleStateIconPaths.Length)
            {
                LogTool.LogError("input state over the lenght state:" + state);
                return;
            }
            Sprite sprite = ResourceManager.LoadSprite(bleStateIconPaths[state]);
            // If the sprite fails to load, nothing changes, including the failure marker and the
            // tween.
            if (sprite != null)
            {
                ImagePlay.sprite = sprite;

                // The connection-failure marker is shown only for state 0.
                BleConnFailure.gameObject.SetActive(state == 0);
                if (state == 1)
                {
                    // State 1 fades the icon to transparent and back, one second each way, with no
                    // end. Any earlier tween is killed first and the color reset, so fades never
                    // stack.
                    ImagePlay.DOKill(false);
                    ImagePlay.color = Color.white;
                    ImagePlay.DOFade(0, 1).SetLoops(-1, LoopType.Yoyo);
                }
                else
                {
                    // Every other state stops the blinking and restores full opacity.
                    ImagePlay.DOKill(false);
                    ImagePlay.color = Color.white;
                }
            }
        }
        public void UpdateToothBrushTime(int seconds)
        {
            // Adding the seconds to the default DateTime gives a time of day to format. For
            // example, 75 seconds shows "01:15" and sets the slider to 75/120 = 0.625; from 3600
            // seconds upward the minutes wrap, since only mm:ss is printed.
            var time = new DateTime().AddSeconds(seconds);
            TimeSlider.value = (float)seconds/maxBrushTime;
            TextTime.text = time.ToString("mm:ss");
            TextMaxTime.text = "02:00";
        }

        public void GetToothBrushPrize(ToothBrushPrizePlatformData data, bool isMorning)
        {
            Prize.gameObject.SetActive(true);
            TextBrushTime.text = isMorning ? "今天早晨" : "今天晚上";

            // Codes 200, 201 and 202 each reveal one section. Any other code opens the panel with
            // all three sections hidden.
            GetPrize.gameObject.SetActive(data.RetState == 200);
            AlreadyGetPrize.gameObject.SetActive(data.RetState == 201);
            NotGetPrize.gameObject.SetActive(data.RetState == 202);
            if (data.RetState == 200)
            {
                // If a 200 result arrives with no prize list, the method returns with the panel
                // open and the counts unchanged.
                if (data.Prizes == null)
                {
                    LogTool.LogError("toothbrush prize is null");
                    return;
                }
                // Only the first prize's number is used. With a count of 3, peaches 0 to 2 are
                // shown and 3 to 5 are hidden; any count of 6 or more shows all of them.
                var count = data.Prizes[0].prizeNumber;
                TextPrizeCount.text = "奖励" + count + "颗蟠桃";

                for (int i = 0; i < Peachs.Length; i++)
                {
                    Peachs[i].enabled = count > i;
                }
            }
            else if (data.RetState == 201)
            {
                // For 201, only the line for the current time of day is shown.
                TextMoringBrush.enabled = isMorning;
                TextNightBrush.enabled = !isMorning;
            }
            else if (data.RetState == 202)
            {
                // For 202, the same morning or evening choice picks which line is shown.
                TextNotGetMoringBrush.enabled = isMorning;
                TextNotGetNightBrush.enabled = !isMorning;

            }

        }
    }
}
