/*
 * Builds the example scene on a reset engine, reading settings from a temporary JSON file through
 * Program.BuildScene, and then checks GameRoot and the UI hierarchy after simulated frames. Tests
 * reuse the Scene helper to start over. They read and write static state such as
 * GameRoot.instance, EngineHost and Screen, so the assembly attribute turns off parallel test
 * execution.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public class SceneTests
    {
        /// <summary>The example's first scene on a fresh engine, with these settings.</summary>
        internal static GameRoot Scene(string settings)
        {
            // The reset comes first so that objects left by an earlier test are not part of the
            // new scene.
            EngineHost.Reset();
            string file = Path.GetTempFileName();
            // The settings are wrapped in braces to form one JSON object, so an empty argument
            // writes "{}".
            File.WriteAllText(file, "{" + settings + "}");
            return Program.BuildScene(file);
        }

        [Fact]
        public void SceneStartsAndGameRootEntersLoginState()
        {
            GameRoot root = Scene("\"logicElapse\": 0.066, \"connectIP\": \"127.0.0.1\"");
            int state = -1;
            // The handler is attached before the first frame, so the state change made during that
            // frame is captured.
            root.stateChangeHandler += s => state = s;
            EngineHost.Frame(0.03f);
            Assert.Same(root, GameRoot.instance);
            Assert.Equal("127.0.0.1", root.constantDefine.connectIP);
            Assert.Equal(0.066f, root.constantDefine.logicElapse);
            Assert.Equal(GameState.GAME_LOGIN, state);
            Assert.Equal(6, root.uiRoot.childCount - 1);
        }

        [Fact]
        public void CanvasMatchesByScreenRatioAndTestTweenRunsOverFrames()
        {
            Scene("");
            // At 1024x768 (4:3) the canvas scaler's match value is 0, and at 2436x1125 further
            // down it is 1.
            Screen.SetResolution(1024, 768, false);
            EngineHost.Frame(0.5f);
            Assert.Equal(0f, EngineHost.Find("GameRoot/UIRoot").GetComponent<CanvasScaler>().matchWidthOrHeight);
            Image image = EngineHost.Find("GameRoot/UIRoot/TestDOTew").GetComponent<Image>();
            // After 0.5 s the tween is still between 100 and 299; after 1.1 s in total it has
            // reached 300 and faded to alpha 0.
            Assert.InRange(image.transform.localPosition.x, 100f, 299f);
            EngineHost.Frame(0.6f);
            Assert.Equal(300f, image.transform.localPosition.x);
            Assert.Equal(0f, image.color.a);
            Assert.Equal(new Vector2(50, 50), image.rectTransform.sizeDelta);

            // A second Scene call rebuilds everything, so the next resolution check starts on a
            // new canvas.
            Scene("");
            Screen.SetResolution(2436, 1125, false);
            EngineHost.Frame(0.1f);
            Assert.Equal(1f, EngineHost.Find("GameRoot/UIRoot").GetComponent<CanvasScaler>().matchWidthOrHeight);
        }
    }
}
