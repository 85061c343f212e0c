/*
 * Field-only classes matching the weather JSON that WeatherOperate reads with LitJson. WeatherData
 * wraps an error code, a reason and a result code around a WeatherResult, which holds the future
 * days, current conditions and today's summary. LitJson maps JSON keys onto members by name, so a
 * renamed field is silently left unfilled.
 */
using System.Collections.Generic;

namespace MagicFramework.Common.Platform.Data
{
    public class WeatherData
    {
        /// <summary>
        /// Nonzero means the request failed; WeatherOperate then logs reason and stops.
        /// </summary>
        public int error_code;

        public string reason;

        public WeatherResult result;

        public string resultcode;
    }

    public class WeatherResult
    {
        public List<WeatherDay> future;

        public WeatherSk sk;

        public WeatherToday today;
    }

    public class WeatherDay
    {
        public string date;

        public string temperature;

        public string weather;

        public WeatherId weather_id;

        public string week;

        public string wind;
    }

    public class WeatherId
    {
        public string fa;

        public string fb;
    }

    public class WeatherSk
    {
        public string humidity;

        public string temp;

        public string time;

        public string wind_direction;

        public string wind_strength;
    }

    public class WeatherToday
    {
        public string city;

        public string comfort_index;

        public string date_y;

        public string dressing_advice;

        public string dressing_index;

        public string drying_index;

        public string exercise_index;

        public string temperature;

        public string travel_index;

        public string uv_index;

        public string wash_index;

        public string weather;

        /// <summary>
        /// fa on today's weather_id is parsed as an int to pick a WeatherTable row.
        /// </summary>
        public WeatherId weather_id;

        public string week;

        public string wind;
    }
}
