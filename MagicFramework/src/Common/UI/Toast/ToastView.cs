/*
 * Shows a question-and-answer toast on a Toast event and fades it in and out by tweening the
 * colour of the Graphic components under the question and answer images. The graphics start
 * transparent once the view's resource loads. UpdateToast fades in the parts that have content,
 * and HideToastAnim fades them out after a 3 second timer or when a VoiceOutState event reports
 * state 0. isShowToast and timerId are shared by these paths, so a hide runs only once and only
 * the timer started by the latest toast can close it.
 */
using DG.Tweening;
using MagicFramework.Manager.PlatformLayer.UI;
using UnityEngine.UI;
using UnityEngine;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Farmework.Core;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Manager.PlatformLayer.Time;

namespace MagicFramework.Common.UI.Toast
{
    public class ToastView:UiView
    {
        [UiComponent("Image_Question")]
        public Image ImageQuestion;
        [UiComponent("Image_Answer")]
        public Image ImageAnswer;
        [UiComponent("Text_Question")]
        public Text TextQuestion;
        [UiComponent("Text_Answer")]
        public Text TextAnswer;
        [UiComponent("Text_AnswerSub")]
        public Text TextAnswerSub;

        /// <summary>
        /// Whether the current toast has answer text; HideToastAnim fades the answer image out only
        /// when this is true.
        /// </summary>
        public bool hasAnswer = false;
        private bool isShowToast = false;
        private int timerId = -1;//语音播放时,用于控制不自动关闭

        protected override void CallBackForResourceLoad()
        {
            base.CallBackForResourceLoad();
            // GetComponentsInChildren skips inactive children, so the active graphics are made
            // transparent and stay invisible until a toast fades its parts in.
            Graphic[] graphics = UiObject.GetComponentsInChildren<Graphic>();
            foreach (Graphic g in graphics)
            {
                g.color = Color.clear;
            }
            RegisterEvent(UnityCommondType.Toast, OnToast);
            RegisterEvent(UnityCommondType.VoiceOutState, OnOutputStateChange);
        }

        private void OnOutputStateChange(object arg)
        {
            StatePaltformData state = (StatePaltformData)arg;
            // Only state 0 closes the toast; other states leave it, and any pending timer, as they
            // are.
            if (state.state==0)
            {
                HideToastAnim();
            }
        }

        private void OnToast(object arg)
        {
            UpdateToast((ToastPlatformData)arg);
            
        }

        /// <summary>
        /// 更新Toast相关
        /// </summary>
        private void UpdateToast(ToastPlatformData data)
        {
            Show();
            TextQuestion.text = data.Question;
            TextAnswer.text = data.Answer;
            // The question fades in only on the first answer page (index below 1), so paging
            // through answers does not replay its fade.
            if (data.CurrentAnswerSubIndex < 1)
            {
                ToastAnim(ImageQuestion, true);
            }
            hasAnswer = !string.IsNullOrEmpty(data.Answer);
            if (hasAnswer)
            {
                if (data.AnswerSubLength > 1)
                {
                    TextAnswerSub.enabled = true;
                    // The index is zero-based: CurrentAnswerSubIndex 1 with AnswerSubLength 3
                    // shows 2/3.
                    TextAnswerSub.text = (data.CurrentAnswerSubIndex + 1) + "/" + data.AnswerSubLength;
                }
                else
                {
                    TextAnswerSub.enabled = false;
                }
                ToastAnim(ImageAnswer, true);
            }
            else
            {
                // With no answer, the answer image's graphics are set transparent at once, without
                // a tween.
                RecursiveSetColor(ImageAnswer, Color.white, Color.clear, false);
            }
            isShowToast = true;
            // Clearing timerId before any new timer starts makes a timer from an earlier toast
            // compare unequal in its callback, so it cannot hide this toast early; with audio
            // output no timer runs and the toast waits for the VoiceOutState event.
            timerId = -1;
            //如果没有语音播放，那么显示3s后隐藏
            if (!data.IsAudioOutput)
            {
                timerId = TimeManager.AddTimer(3f, 1, (id, o, timer) =>
                {
                    if (timerId != id) return;
                    HideToastAnim();
                }, this);
            }
        }

        /// <summary>
        /// 隐藏toast
        /// </summary>
        public void HideToastAnim()
        {
            // The guard makes repeated hides harmless, and resetting timerId turns any pending 3
            // second timer into a no-op.
            if (!isShowToast) return;
            isShowToast = false;
            timerId = -1;
            if (ImageQuestion!=null)
            {
                ToastAnim(ImageQuestion, false);
            }
            if (ImageAnswer!=null&&hasAnswer)
            {
                ToastAnim(ImageAnswer, false);
            }
        }

        /// <summary>
        /// 显示隐藏动画
        /// </summary>
        /// <param name="image"></param>
        /// <param name="enable"></param>
        public void ToastAnim(Image image,bool enable)
        {
            if (image!=null)
            {
                // Showing fades from clear to white; hiding fades from white to clear.
                Color beginColor = enable ? Color.clear : Color.white;
                Color endColor = enable ? Color.white : Color.clear;
                RecursiveSetColor(image, beginColor, endColor, true);
            }
        }

        private static void RecursiveSetColor(Image image,Color beginColor,Color endColor,bool isAnim)
        {
            // The result includes the image itself, so the image and its active child graphics get
            // the same colour.
            Graphic[] graphics = image.GetComponentsInChildren<Graphic>();
            foreach (Graphic g in graphics)
            {
                if (isAnim)
                {
                    g.color = beginColor;
                    // Killing the running tween without completing it lets a fade-in interrupt a
                    // fade-out midway and restart from beginColor over 1 second.
                    g.DOKill(false);
                    g.DOColor(endColor, 1f);
                }else
                {
                    g.color = endColor;
                }
            }
        }
    }
}
