/*
 * Single-field payload holding a url string, with no behavior.
 */
namespace MagicFramework.Common.Platform.Data {
    public class PlayVideoPlatformData {

        public string url;
    }
}
