namespace MagicFramework.Common.Platform.Data
{
    /// <summary>
    /// 显示提问以及答案的数据
    /// </summary>
    public class ToastPlatformData
    {
        /// <summary>
        /// 问题
        /// </summary>
        public string Question;

        /// <summary>
        /// 答案
        /// </summary>
        public string Answer;

        /// <summary>
        /// 答案需要分几次截取
        /// </summary>
        public int AnswerSubLength;

        /// <summary>
        /// 答案截取分段的index
        /// </summary>
        public int CurrentAnswerSubIndex;

        /// <summary>
        /// 是否发出音频
        /// </summary>
        public bool IsAudioOutput = true;

        public ToastPlatformData() { }

        public ToastPlatformData(string question, string answer)
        {
            Question = question;
            Answer = answer;

        }



    }
}
