/*
 * Checks that GameRoot's logOnScreen setting sends LogSystem output either to an on-screen debug
 * window or to Unity's console log.
 */
using Log;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LogTests
    {
        [Fact]
        public void GameRootHandsLogSystemItsLoggerOnScreenOrConsole()
        {
            SceneTests.Scene("\"logOnScreen\": true");
            LogSystem.logSystem.PushLog("hello");
            LogSystem.logSystem.PushLog("world");
            // Each pushed line ends with a newline, and ClearLog empties the window's text.
            Assert.Contains("uiLog \"hello\\nworld\\n\"", EngineHost.Dump("GameRoot/UIRoot/DebugWindow(Clone)"));
            LogSystem.logSystem.ClearLog();
            Assert.Contains("uiLog \"\"", EngineHost.Dump("GameRoot/UIRoot/DebugWindow(Clone)"));

            SceneTests.Scene("\"logOnScreen\": false");
            string console = null;
            // With the screen log off, PushLog goes through Unity's logging, so this handler
            // receives the text.
            Application.logMessageReceived += (text, stack, type) => console = text;
            LogSystem.logSystem.PushLog("to console");
            Assert.Equal("to console", console);
        }
    }
}
