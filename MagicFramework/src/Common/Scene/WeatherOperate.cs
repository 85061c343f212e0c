/*
 * Weather scene that shows one weather prefab under its own GameObject. Data arrives either
 * already parsed from the platform's UpdateWeather event, or from an HTTP request by city name
 * that is parsed and checked here. Both paths end in LoadWeatherPrefab, which turns today's
 * weather_id.fa into a WeatherTable id and replaces the previous prefab with the new one. Unload
 * destroys the prefab that is still shown.
 */
using System;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Common.Table;
using MagicFramework.Farmework.Core;
using MagicFramework.Manager.PlatformLayer.Platform;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Scene;
using LitJson;
using MagicFramework.Farmework;
using UnityEngine;
using MagicFramework.Tools;
using MagicFramework.Manager.PlatformLayer.Table;

namespace MagicFramework.Common.Scene
{

    public class WeatherOperate : SceneBase
    {
        public const string WeatherGetUrl = "http://v.juhe.cn/weather/index";

        /// <summary>
        /// The city is inserted URL-encoded.
        /// </summary>
        public const string WeatherGetData = "cityname={0}&dtype=&format=&key=YOUR_WEATHER_API_KEY";

        public GameObject WeatherObject;

        public override SceneType SceneType
        {
            get { return SceneType.Weather; }
        }

        protected override void InitEventHandler()
        {
            RegisterEvent(UnityCommondType.UpdateWeather, UpdateWeather);
        }

        protected override void LoadComponent()
        {

        }

        public void UpdateWeather(object data)
        {
            // The prefab load runs three frames later through CoroutineHelper, not during event
            // dispatch. The payload must be WeatherPlatformData, or the cast throws at that later
            // point.
            CoroutineHelper.AddCallBackInFrames(() =>
            {
                LoadWeatherPrefab(((WeatherPlatformData)data).weatherBean.result.today.weather_id.fa);
            }, 3);
        }

        public void LoadWeatherPrefab(string weatherId)
        {
            var manager = AppFacade.Instance.GetManager<ResourceManager>();

            // Destroying the previous object first keeps at most one weather prefab under this
            // scene.
            if (WeatherObject != null)
            {
                manager.DestoryObject(WeatherObject);

                WeatherObject = null;
            }

            var weatherTable = AppFacade.Instance.GetManager<TableManager>()
                    .GetData<WeatherTable>(System.Int32.Parse(weatherId));

            WeatherObject = manager.LoadSceneObject(weatherTable.prefab, true, gameObject.transform);
        }

        public void UpdateWeather(string city)
        {
            // Uri.EscapeDataString percent-encodes the city, so spaces or non-ASCII names keep the
            // query string well formed.
            HttpTool.Get(WeatherGetUrl, string.Format(WeatherGetData, Uri.EscapeDataString(city)), s =>
            {
                // An empty or null response is ignored without logging, and the current prefab
                // stays.
                if (!string.IsNullOrEmpty(s))
                {
                    var weatherData = JsonMapper.ToObject<WeatherData>(s);

                    // With a nonzero error_code the result is not used: the reason is logged and
                    // the current prefab stays.
                    if (weatherData.error_code != 0)
                    {
                        LogTool.LogError("can't get weather data,reason: {0}", weatherData.reason);
                        return;
                    }
         
                    LoadWeatherPrefab(weatherData.result.today.weather_id.fa);
                }
            });
        }

        public override void Unload()
        {
            base.Unload();

            //销毁天气显示
            if (WeatherObject != null)
            {
                ResourceManager.DestoryObject(WeatherObject);
            }
        }
    }

}
