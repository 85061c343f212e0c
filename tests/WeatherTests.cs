/*
 * Tests weather display in two ways: by feeding weather commands through PlayerRun and reading
 * WeatherPos in screen dumps, and by building WeatherPlatformData directly to check its text. The
 * async theory runs a local TCP listener as an HTTP proxy and points HttpClient.DefaultProxy at
 * it. It then calls UpdateWeather on a live WeatherOperate and pumps engine frames until a prefab
 * appears, an "Error:" line is logged, or two seconds pass. Console output and the default proxy
 * are swapped during the test and restored afterwards. The Engine collection keeps these tests
 * from running in parallel with others in that collection.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Common.Scene;
using UnityEngine;
using Xunit;

namespace Tests
{
    [Collection("Engine")]
    public class WeatherTests : EngineTest
    {
        private static string Weather(string fa)
        {
            // Only the fa field of today's weather_id is filled in; everything else in the payload
            // is left out.
            return "{\"TypeId\":7,\"Message\":{\"weatherBean\":{\"result\":{\"today\":{\"weather_id\":{\"fa\":\"" + fa + "\"}}}}}}\n";
        }

        [Fact]
        public void UpdateWeatherShowsThePrefabOfTheId()
        {
            // Splitting on the screen header leaves the text before the first dump at index 0, so
            // indices 1 to 3 are the three dumps in order.
            var screens = PlayerRun.Run(Weather("01") + "screen\nwait 0.1\nscreen\n" + Weather("07") + "wait 0.1\nscreen\n").Split("screen LandscapeLeft");
            // The first dump is taken with no wait, so WeatherPos is still expected to be empty.
            Assert.Contains("  WeatherPos\n  Video", screens[1]);
            Assert.Contains("  WeatherPos\n    Cloudy(Clone)\n  Video", screens[2]);
            // Only Rain(Clone) sits under WeatherPos here, so the second weather replaced the
            // Cloudy prefab instead of adding to it.
            Assert.Contains("  WeatherPos\n    Rain(Clone)\n  Video", screens[3]);
        }

        [Theory]
        [InlineData(null, "日期：5日，地点：京\n天气:晴，温度:")]
        [InlineData("20240105", "日期：5日，地点：京\n天气:晴，温度:")]
        [InlineData("20240106", "日期：2024年01月06日，地点：京\n天气:雨，温度:")]
        [InlineData("20240301", "")]
        public void GetWeaherStrGivesTheTextOfTheDate(string curDate, string text)
        {
            // The theory expects two cases to give today's text: a null curDate, and a date
            // matching the first future entry. A date matching the second entry gives a full date
            // line with that day's weather. A date matching no entry gives an empty string.
            var future = new List<WeatherDay> { new WeatherDay { date = "20240105", weather = "阴" }, new WeatherDay { date = "20240106", weather = "雨" } };
            var today = new WeatherToday { date_y = "5日", city = "京", weather = "晴" };
            var data = new WeatherPlatformData { curDate = curDate, weatherBean = new WeatherData { result = new WeatherResult { today = today, future = future } } };
            Assert.Equal(text, data.GetWeaherStr());
        }

        [Theory]
        [InlineData("200 OK", "{\"error_code\":0,\"result\":{\"today\":{\"weather_id\":{\"fa\":\"13\"}}}}", "Snow(Clone)", null)]
        [InlineData("200 OK", "{\"error_code\":10,\"reason\":\"城市错\"}", null, "Error: can't get weather data,reason: 城市错")]
        [InlineData("200 OK", "", null, null)]
        [InlineData("500 Internal Server Error", "{\"error_code\":0,\"result\":{\"today\":{\"weather_id\":{\"fa\":\"13\"}}}}", null,
            "Error: http get error:Response status code does not indicate success: 500 (Internal Server Error).")]
        public async Task UpdateWeatherAsksTheServiceForTheCity(string status, string answer, string shown, string error)
        {
            // Port 0 lets the system pick a free port, which is read back later from
            // LocalEndpoint.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            // Serves exactly one connection. It keeps the request line, reads header lines up to
            // the blank one, and then writes the given status and body with a matching
            // Content-Length.
            var request = Task.Run(() =>
            {
                using var client = server.AcceptTcpClient();
                var reader = new StreamReader(client.GetStream());
                var line = reader.ReadLine();
                while (reader.ReadLine() != "")
                {
                }
                client.GetStream().Write(Encoding.UTF8.GetBytes("HTTP/1.1 " + status + "\r\nContent-Length: " + Encoding.UTF8.GetByteCount(answer) + "\r\n\r\n" + answer));
                return line;
            });
            // Saves the console writer and the default proxy so both can be put back after the
            // frame loop.
            var (log, console, proxy) = (new StringWriter(), Console.Out, HttpClient.DefaultProxy);
            var weather = new GameObject("WeatherPos").AddComponent<WeatherOperate>();
            Console.SetOut(log);
            // Routing all HttpClient traffic through this proxy brings the request to the listener
            // whatever host the service uses. Its request line then carries the full URL with the
            // query.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + ((IPEndPoint)server.LocalEndpoint).Port);
            weather.UpdateWeather("北京");
            // Each pass runs one engine frame so the component's pending work can go on.
            for (var clock = Stopwatch.StartNew(); clock.ElapsedMilliseconds < 2000 && weather.WeatherObject == null && !log.ToString().Contains("Error:");)
            {
                EngineHost.RunFrame();
                Thread.Sleep(5);
            }
            // Restoring before the asserts means a failed assertion cannot leave stdout and the
            // proxy redirected for later tests.
            Console.SetOut(console);
            HttpClient.DefaultProxy = proxy;
            server.Stop();
            weather.Unload();
            // Awaiting the task yields the request line; unescaping lets the city be matched in
            // readable form.
            Assert.Contains("cityname=北京", Uri.UnescapeDataString(await request));
            Assert.Equal(shown, weather.WeatherObject?.name);
            // Only the first line that starts with "Error:" is compared, with trailing whitespace
            // trimmed. The empty-body case expects neither a prefab nor an error.
            Assert.Equal(error, log.ToString().Split('\n').FirstOrDefault(l => l.StartsWith("Error:"))?.TrimEnd());
        }
    }
}
