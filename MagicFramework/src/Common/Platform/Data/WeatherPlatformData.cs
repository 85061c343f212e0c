/*
 * Formats one line of weather text from a WeatherData response, either for today or for the future
 * day that matches curDate.
 */
using System;

namespace MagicFramework.Common.Platform.Data
{
    /// <summary>
    /// 天气数据类
    /// </summary>
    public class WeatherPlatformData
    {
        private const string TodayWeatherTemplate = "日期：{0}{1}，地点：{2}\n天气:{3}，温度:{4}";

        private const string FutureWeatherTemplate = "日期：{0}{1}，地点：{2}\n天气:{3}，温度:{4}";

        public WeatherData weatherBean;

        /// <summary>
        /// 要显示的日期(yyyyMMdd)，为空时显示今天天气
        /// </summary>
        public string curDate;

        public int state = 0;

        /// <summary>
        /// Chooses the source by curDate. If curDate is null, empty, or equal to the first future
        /// entry's date, today's summary is used. Otherwise every future day is scanned and the
        /// last one whose date equals curDate is formatted, and no match leaves the result empty.
        /// </summary>
        public string GetWeaherStr()
        {
            var outPutStr = string.Empty;

            if (curDate != null && !curDate.Equals(string.Empty))
            {
                // Requires result.future to have at least one entry, since index 0 is read before
                // any search.
                if (!weatherBean.result.future[0].date.Equals(curDate))
                {
                    weatherBean.result.future.ForEach(w =>
                    {
                        if (w.date.Equals(curDate))
                        {
                            // Future dates must be exactly yyyyMMdd, or ParseExact throws
                            // FormatException; the parsed date is then printed again in the
                            // template's year-month-day form.
                            var parseDate = DateTime.ParseExact(w.date, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture);

                            // The city always comes from today's summary, because future entries
                            // carry none.
                            outPutStr = string.Format(FutureWeatherTemplate, parseDate.ToString("yyyy年MM月dd日"), w.week,
                                weatherBean.result.today.city, w.weather, w.temperature);
                        }
                    });
                }
                else
                {
                    var todayWeather = weatherBean.result.today;
                    outPutStr = string.Format(TodayWeatherTemplate, todayWeather.date_y, todayWeather.week,
                        todayWeather.city, todayWeather.weather, todayWeather.temperature);
                }
            }
            else
            {
                var todayWeather = weatherBean.result.today;
                outPutStr = string.Format(TodayWeatherTemplate, todayWeather.date_y, todayWeather.week,
                    todayWeather.city, todayWeather.weather, todayWeather.temperature);
            }

            return outPutStr;
        }
    }
}
