/*
 * Exercises the framework's managers and small scene tools inside the test process, one behaviour
 * per test. Each test gets its manager through Need, builds objects on the shared scene, and
 * advances the shared clock with EngineHost.RunFrame or RunFor before checking results. The base
 * class ensures the common managers exist and destroys any scene roots a test adds. Because the
 * clock, the scene and settings such as Application.platform are shared, tests join the Engine
 * collection and must restore anything they change.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Assets.Scripts.GameLogic.Config;
using Assets.Scripts.GameLogic.Role;
using Assets.Scripts.Test;
using Assets.Scripts.UI.Tools;
using MagicFramework.Common.Platform.Data;
using MagicFramework.Common.Scene;
using MagicFramework.Common.Table;
using MagicFramework.Common.UI.MessageBox;
using MagicFramework.Manager.PlatformLayer.Resource;
using MagicFramework.Manager.PlatformLayer.Scene;
using MagicFramework.Manager.PlatformLayer.Table;
using MagicFramework.Manager.PlatformLayer.Time;
using MagicFramework.Manager.PlatformLayer.UI;
using MagicFramework.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Joins the collection that runs one test at a time, because all tests share one scene and one
    /// clock.
    /// </summary>
    [Collection("Engine")]
    public class FrameworkTests : EngineTest
    {
        [Fact]
        public void LoadFileReadsAtOnceOrThroughWww()
        {
            var files = Need<FileLoadManager>();
            Directory.CreateDirectory(Application.streamingAssetsPath);
            File.WriteAllText(Application.streamingAssetsPath + "/a.txt", "a");
            // Without the second argument set, LoadFile reads at once. A missing file gives null
            // Data rather than throwing.
            Assert.Equal("a"u8.ToArray(), files.LoadFile("a.txt", false).Data);
            Assert.Null(files.LoadFile("b.txt", false).Data);
            var loads = Enumerable.Range(0, 403).Select(i => files.LoadFile(SystemConfig.GetStreamPath("a.txt"), true)).ToList();
            // Loads through a stream path start empty, and their data arrives only as frames run.
            Assert.All(loads, l => Assert.Null(l.Data));
            EngineHost.RunFrame();
            // After one frame, exactly 401 of the 403 loads are expected to be done. The last two
            // are expected after the second frame.
            Assert.Equal(401, loads.Count(l => l.Data != null));
            EngineHost.RunFrame();
            Assert.All(loads, l => Assert.Equal("a"u8.ToArray(), l.Data));
        }

        [Theory]
        [InlineData(RuntimePlatform.WindowsEditor, "file://")]
        [InlineData(RuntimePlatform.Android, "")]
        public void SystemConfigGivesThePaths(RuntimePlatform platform, string scheme)
        {
            Application.platform = platform;
            var path = SystemConfig.GetStreamPath("a");
            // The platform is restored before any assertion so that a failing check cannot leave
            // later tests on Android.
            Application.platform = RuntimePlatform.WindowsEditor;
            Assert.Equal(scheme + Application.streamingAssetsPath + "/a", path);
            // PersistentPath is persistentDataPath followed by "/sh/". IsPhone is expected true
            // with the platform back at WindowsEditor.
            Assert.Equal(Application.persistentDataPath + "/sh/", SystemConfig.PersistentPath);
            Assert.True(new SystemConfig().IsPhone);
        }

        [Theory]
        [InlineData(null, "083000", "2024年01月05日上午8点30分吃药")]
        [InlineData("EVERYDAY", "140000", "每天下午2点吃药")]
        [InlineData("W3", "120500", "每周3下午12点5分吃药")]
        [InlineData("M15", "000000", "每月15号上午0点吃药")]
        public void RemindTextGivesTheRepeatAndTime(string repeat, string time, string text)
        {
            var remind = new RemindStartingPaltformData("吃药", "20240105", time);
            // A null repeat uses the full date through GetRemindStr. Otherwise the repeat codes
            // EVERYDAY, W3 and M15 are formatted. Hour 14 shows as 2, while 12 and 0 stay as they
            // are, and minutes appear only when nonzero (083000 shows 30, 140000 none).
            Assert.Equal(text, repeat == null ? remind.GetRemindStr() : RemindFormatTool.GetFormatStr(repeat, "20240105", time, "吃药"));
        }

        [Fact]
        public void TimersFireRemoveInvokeAndRestart()
        {
            var timers = Need<TimeManager>();
            var fired = new List<string>();
            // Every timer uses a 0.5 s interval, and AddTimer returns the id that the remove and
            // restart calls take.
            int Add(string name, int repeat) => timers.AddTimer(0.5f, repeat, (id, arg, timer) => fired.Add(name), null);
            var ids = new[] { Add("twice", 2), Add("removed", 1), Add("invoked", 1), Add("restarted", 1) };
            // A timer removed right after it is added is never expected to fire.
            timers.RemoveTimer(Add("removed at once", 1));
            EngineHost.RunFor(0.3f);
            timers.RemoveTimer(ids[1]);
            // At 0.3 s, "removed" is cancelled, and "invoked" fires at once, ahead of any timed
            // firing.
            timers.RemoveAndInvokeTimer(ids[2]);
            timers.RestartTimer(ids[3]);
            EngineHost.RunFor(0.45f);
            // By 0.75 s only "twice" has come due, at 0.5 s. "restarted" has not fired because its
            // countdown began again at 0.3 s.
            Assert.Equal(new[] { "invoked", "twice" }, fired);
            EngineHost.RunFor(1.1f);
            // By 1.85 s, "twice" has fired a second time at 1.0 s, and "restarted" appears twice.
            Assert.Equal(new[] { "invoked", "twice", "restarted", "twice", "restarted" }, fired);
        }

        [Fact]
        public void MissingResourcesGiveNull()
        {
            var resources = Need<ResourceManager>();
            // An object pool manager is added before LoadEffect is called.
            Need<ObjectPoolManager>();
            Assert.Null(resources.LoadSceneObject("Prefab/Nothing", true, new GameObject("Parent").transform));
            Assert.Null(resources.LoadEffect("Effects/Nothing"));
            Assert.Null(JsonTool.LoadTableData("Config/Json/Nothing", typeof(Dictionary<string, WeatherTable>)));
            var tables = Need<TableManager>();
            // Loading a table from a missing path still lets GetData answer, with null.
            tables.LoadTable(new Pair<System.Type, string>(typeof(CommandTable), "Config/Table/Nothing"));
            Assert.Null(tables.GetData<CommandTable>(1));
        }

        [Fact]
        public void ScenesLoadAtOnceOrOnTheNextFrameAndAreKept()
        {
            var scenes = Need<SceneManager>();
            scenes.LoadScene(SceneType.Weather, false);
            var first = scenes.CurrentScene;
            Assert.IsType<WeatherOperate>(first);
            // With the third argument set, the load takes effect only on the next frame. After
            // that frame the earlier scene object must compare equal to null.
            scenes.LoadScene(SceneType.Weather, false, true);
            EngineHost.RunFrame();
            var second = scenes.CurrentScene;
            Assert.True(first == null && second != null);
            // Loading the same scene type with the second argument true keeps the current scene
            // object.
            scenes.LoadScene(SceneType.Weather, true);
            Assert.Same(second, scenes.CurrentScene);
            // Unloads the scene so the shared scene does not carry it into later tests.
            second.Unload();
        }

        [Fact]
        public void ConfirmBoxShowsTheConfirmButtonAlone()
        {
            var ok = false;
            Need<GuiManager>().MessageBox.Show(MessageBoxController.MessageBoxType.Comfirm, "m", () => ok = true);
            Assert.Null(GameObject.Find("CanelButton"));
            // Invoking onClick directly only runs its listeners, as the Button in UnityEngine.UI
            // shows; no pointer event is simulated.
            GameObject.Find("ConfirmButton").GetComponent<Button>().onClick.Invoke();
            Assert.True(ok);
        }

        private static GameObject Tree(params string[] children)
        {
            // The root and its children are new scene roots, so EngineTest.Dispose destroys them
            // after the test.
            var root = new GameObject("Root");
            foreach (var child in children)
            {
                new GameObject(child).transform.SetParent(root.transform);
            }
            return root;
        }

        private static T Add<T>(GameObject root, int child) where T : Component
        {
            return root.transform.GetChild(child).gameObject.AddComponent<T>();
        }

        [Fact]
        public void TextScrollMovesAndRestarts()
        {
            var root = Tree("Text");
            root.AddComponent<Mask>();
            var text = Add<Text>(root, 0);
            // Ten CJK characters at the default fontSize of 14 give a preferredWidth of 140.
            text.text = "一二三四五六七八九十";
            root.AddComponent<TextScroll>();
            // Runs 141 frames of EngineHost.FrameTime each.
            EngineHost.RunFor(141 * EngineHost.FrameTime);
            Assert.Equal(100f, text.rectTransform.anchoredPosition.x);
        }

        [Fact]
        public void FpsShowsTheFrameRate()
        {
            Tree().AddComponent<FPS>();
            EngineHost.RunFor(1.2f);
            // GuiDrawn records the GUI labels drawn, so the frame rate is read from the label
            // text.
            Assert.Contains("GUI Label \"30.0\"", EngineHost.GuiDrawn);
        }

        [Fact]
        public void UvAnimationControllerSetsTheTime()
        {
            var root = Tree("A", "B");
            Add<Renderer>(root, 0).material.shader = new Shader { name = "Custom/ScrollingUVs" };
            Add<Renderer>(root, 1);
            root.AddComponent<UvAnimationController>();
            EngineHost.RunFor(0.5f);
            // Only the renderer whose shader is Custom/ScrollingUVs gets _TimeFromUnity, set to
            // Time.time modulo 20. The other child keeps 0.
            Assert.Equal(new[] { Time.time % 20f, 0f }, root.GetComponentsInChildren<Renderer>().Select(r => r.material.GetFloat("_TimeFromUnity")));
        }

        [Fact]
        public void ParticleLoopToolRestarts()
        {
            var particles = Tree().AddComponent<ParticleSystem>();
            particles.duration = 1f;
            particles.gameObject.AddComponent<ParticleLoopTool>();
            EngineHost.RunFor(0.9f);
            // With a duration of 1 s, no restart is expected at 0.9 s and exactly one by 1.1 s.
            Assert.Equal(0, particles.Plays);
            EngineHost.RunFor(0.2f);
            Assert.Equal(1, particles.Plays);
        }

        [Fact]
        public void ShadowFollowsAndShrinks()
        {
            var root = Tree("Centre", "Shadow");
            var shadow = Add<ShadowControl>(root, 1);
            shadow.ShadowCenter = root.transform.GetChild(0);
            EngineHost.RunFrame();
            // The centre is moved after a first frame and then followed for 0.1 s.
            shadow.ShadowCenter.localPosition = new Vector3(2, 0.5f, 2);
            EngineHost.RunFor(0.1f);
            // The shadow takes the centre's x and z with y at 0. Its z scale is expected to drop
            // to 0.983 with the centre 0.5 up.
            Assert.Equal("(2.0, 0.0, 2.0)", shadow.transform.position.ToString());
            Assert.Equal(0.983f, shadow.transform.localScale.z, 0.0001f);
        }

        [Fact]
        public void LoadingRoundAndRotateToolTurn()
        {
            var round = Tree().AddComponent<LoadingRound>();
            var tool = Tree().AddComponent<RotateTool>();
            tool.Speed = 36;
            EngineHost.RunFor(2.5f);
            Assert.InRange(round.transform.localRotation.eulerAngles.z, 83f, 97f);
            // At 36 degrees per second, 2.5 s is a 90-degree turn. eulerAngles reports values from
            // 0 to 360, so a turn of 90 degrees the negative way reads as 270.
            Assert.InRange(tool.transform.localRotation.eulerAngles.z, 268f, 272f);
        }

        [Fact]
        public void QuadCurveTestPlacesTheChildren()
        {
            var root = Tree("A", "B", "C");
            root.AddComponent<QuadCurveTest>().Offset = 0;
            EngineHost.RunFrame();
            // With Offset 0, the children are expected at radius 10 at 120 and 240 degrees. For
            // example, 10·cos 120° = -5 and 10·sin 120° ≈ 8.7.
            Assert.Equal("(-5.0, 0.0, 8.7)", root.transform.GetChild(1).localPosition.ToString());
            Assert.Equal("(-5.0, 0.0, -8.7)", root.transform.GetChild(2).localPosition.ToString());
        }

        [Theory]
        [InlineData("Plane01", true)]
        [InlineData("Wall", false)]
        public void NavMeshTestSendsTheAgentToAPlane(string name, bool sent)
        {
            var root = Tree(name);
            root.AddComponent<Camera>();
            var agent = root.AddComponent<NavMeshAgent>();
            root.AddComponent<NavMeshTest>();
            EngineHost.PointerOverCollider = Add<Collider>(root, 0);
            EngineHost.PointerOverCollider.transform.position = new Vector3(5, 0, 3);
            // The mouse is held for one frame and released on the next.
            Input.MouseHeld = true;
            EngineHost.RunFrame();
            Input.MouseHeld = false;
            EngineHost.RunFrame();
            // The pointer collider is cleared so later tests do not see it.
            EngineHost.PointerOverCollider = null;
            // Only a collider named like Plane01 is expected to send the agent to that collider's
            // position. For the Wall case, Destination stays null.
            Assert.Equal(sent ? new Vector3(5, 0, 3) : null, agent.Destination);
        }

        [Fact]
        public void TestAnimatorSetsItsTrigger()
        {
            var animator = Tree().AddComponent<Animator>();
            animator.gameObject.AddComponent<TestAnimator>();
            EngineHost.RunFrame();
            // After one frame, the animator's trigger list is expected to hold a trigger with an
            // empty name.
            Assert.Contains("", animator.Triggers);
        }
    }
}
