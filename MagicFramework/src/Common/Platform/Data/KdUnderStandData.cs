/*
 * Plain field-only containers: KdUnderStandData holds an int rc, several strings and a nested
 * KdAnswerData, which itself holds six strings; neither class has behavior.
 */
namespace MagicFramework.Common.Platform.Data
{
    public class KdAnswerData
    {
        public string type;

        public string text;

        public string imgUrl;

        public string imgDesc;

        public string url;

        public string urlDesc;
    }

    public class KdUnderStandData
    {
        public int rc;

        public string text;

        public string history;

        public string service;

        public string device;

        public string operation;

        public KdAnswerData answer;
    }
}
