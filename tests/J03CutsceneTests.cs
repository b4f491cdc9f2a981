/*
 * Tests cutscenes, the action sequencer and deferred scene events. Steps is the target of test
 * steps: it logs each step's name as it starts and "stop" when stopped, so the log shows start and
 * stop order. It also keeps each step's finish callback so the test decides when a step ends.
 * Cutscenes builds the cutscenes scene003 plays by key from these steps. The constructor replaces
 * the static steps for every test, so each test reads a fresh log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class J03CutsceneTests : GameTest
{
    /// <summary>
    /// Logs each step's name when it starts ("stop" when stopped); a step finishes when the test
    /// says, or at once inside DoIt when its name starts with '!'.
    /// </summary>
    private class Steps : IActionParametered
    {
        private readonly List<string> log = new List<string>();
        /// <summary>
        /// The latest callback for a name replaces any earlier one. Finish on a name that never
        /// started throws KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, Action<IEnumerable<ActionParametered>, bool>> finish =
            new Dictionary<string, Action<IEnumerable<ActionParametered>, bool>>();

        public string Log { get { return string.Join(" ", log); } }

        public ActionParametered[] Of(params string[] names)
        {
            return names.Select(name => new ActionParametered(this, this, name)).ToArray();
        }

        public void Finish(string name)
        {
            finish[name](null, false);
        }

        public void DoIt(object sender, object data, Action<IEnumerable<ActionParametered>, bool> onFinish)
        {
            var name = (string)data;
            log.Add(name);
            finish[name] = onFinish;
            // A '!' step finishes before DoIt returns, which shows that even a synchronous finish
            // still makes the sequencer wait a frame.
            if (name.StartsWith("!"))
                onFinish(null, false);
        }

        public void StopAction()
        {
            log.Add("stop");
        }
    }

    /// <summary>
    /// Static so that the Cutscenes component, which the scene builds, reaches the same Steps
    /// object the test inspects.
    /// </summary>
    private static Steps steps;

    private class Cutscenes : CutsceneBehaviour
    {
        protected override Cutscene BuildCutscene(string key, object data = null)
        {
            var handler = MainSceneHandler.Instance;
            switch (key)
            {
                case "play":
                    // Runs step a, then a 0.5 s waiter, then step b, then achievement 7 through
                    // the scene config, and finally a load of scene009 through the handler.
                    return new Cutscene(key, new[] { steps.Of("a")[0], new ActionWaiter(handler, 0.5f), steps.Of("b")[0],
                        new ActionParametered(this, handler.SceneConfig, 7), new ActionParametered(this, handler, "scene009") });
                case "locked":
                    // The false argument makes this cutscene one that others cannot stop, as the
                    // test for "locked" shows.
                    return new Cutscene(key, steps.Of("u"), false);
                case "free":
                    return new Cutscene(key, steps.Of("f"));
            }
            // An unknown key yields null, which the handler answers with the warning "CutsceneNode
            // not found: <key>".
            return null;
        }
    }

    public J03CutsceneTests()
    {
        steps = new Steps();
    }

    private static void Build()
    {
        Load("scene003", () => SceneKit.Scene<Sc000SceneConfig>(3, null, typeof(Cutscenes)));
    }

    [Fact]
    public void PlayCutsceneRunsItsStepsInOrderEachAfterThePreviousFinished()
    {
        EngineHost.RegisterScene("scene009", () => SceneKit.Scene<Sc000SceneConfig>(9));
        Build();
        Handler.PlayCutscene("play");
        Frames(20);
        Assert.Equal("a", steps.Log);
        steps.Finish("a");
        // Ten frames of 1/30 s come to about 0.33 s, short of the wait, while twenty reach about
        // 0.67 s.
        Frames(10);
        Assert.Equal("a", steps.Log); // the waiter holds for 0.5 s
        Frames(10);
        Assert.Equal("a b", steps.Log);
        // The achievement step comes after b, so it stays undone until b finishes.
        Assert.False(Handler.AchievementIsDone(7));
        steps.Finish("b");
        Frames(3);
        Assert.Equal("scene009", Application.loadedLevelName);
        Assert.True(Handler.AchievementIsDone(7));
    }

    [Fact]
    public void UnstoppableCutsceneBlocksOthersUntilItEndsThenReleases()
    {
        Build();
        Handler.PlayCutscene("locked");
        // This is refused while the locked cutscene plays, so only u appears in the log.
        Handler.PlayCutscene("free");
        Frames(3);
        Assert.Equal("u", steps.Log);
        steps.Finish("u");
        Frames(3);
        Handler.PlayCutscene("free");
        Handler.PlayCutscene("free");
        // With no frame run in between, the first step starts inside PlayCutscene. The second
        // "free" stops the first one's running step and starts it anew.
        Assert.Equal("u f stop f", steps.Log);
    }

    [Fact]
    public void UnknownCutsceneKeyOnlyWarnsAndPlaysNothing()
    {
        Build();
        Handler.PlayCutscene("nope");
        Frames(3);
        Assert.Contains("CutsceneNode not found: nope", Logs);
        Handler.PlayCutscene("free");
        // The warning leaves the handler able to play, and the step starts without waiting for a
        // frame.
        Assert.Equal("f", steps.Log);
    }

    [Fact]
    public void SequencerStartsEachStepAFrameAfterTheLastFinishedAndIgnoresStaleCallbacks()
    {
        var sequencer = new GameObject("Sequencer").AddComponent<ActionSequencer>();
        // The five names become five steps, queued in this order.
        sequencer.Enqueue(steps.Of("!s", "a", "b", "c", "d"), false);
        Assert.Equal("!s", steps.Log); // the first starts inside Enqueue, the next one a frame later
        Frames();
        Assert.Equal("!s a", steps.Log);
        steps.Finish("a");
        steps.Finish("a"); // repeated
        Assert.Equal("!s a", steps.Log);
        // Only the first Finish of a counted, and b starts within the next two frames.
        Frames(2);
        Assert.Equal("!s a b", steps.Log);
        steps.Finish("a"); // stale: b is the current step
        Frames(2);
        Assert.Equal("!s a b", steps.Log);
        // Stop(false) stops only the running step: b gets StopAction, and the queue still goes on
        // to c a frame later.
        sequencer.Stop(false);
        Frames();
        Assert.Equal("!s a b stop c", steps.Log);
        steps.Finish("b"); // stopped before it finished
        Frames(2);
        Assert.Equal("!s a b stop c", steps.Log);
        // Stop(true) stops c and ends the queue, so d never starts.
        sequencer.Stop(true);
        Frames(2);
        Assert.Equal("!s a b stop c stop", steps.Log);
    }

    private class Listener : ISceneEventHandler
    {
        public readonly List<string> Heard = new List<string>();

        public void HandleEvent(SceneEvent e)
        {
            Heard.Add(e.Key);
            // Removing itself and raising e2 from inside dispatch shows that both changes are
            // deferred to the next LateUpdate.
            if ("e1" == e.Key)
            {
                MainSceneHandler.Instance.RemoveEventHandler(this);
                MainSceneHandler.Instance.RaiseEvent("e2");
            }
        }
    }

    [Fact]
    public void EventsAndHandlerChangesWaitForLateUpdate()
    {
        Build();
        var listener = new Listener();
        Handler.AddEventHandler(listener);
        Assert.False(Handler.RemoveEventHandler(listener)); // still pending: it is added anyway
        Handler.RaiseEvent("e1");
        Assert.Empty(listener.Heard);
        Frames();
        Assert.Equal(new[] { "e1", "e2" }, listener.Heard); // e2 raised during dispatch, before the removal applies
        Handler.AddEventHandler(listener); // removed and added again in one frame: it stays
        Handler.RaiseEvent("e3");
        Frames();
        Handler.RaiseEvent("e1");
        Frames();
        // The removal made during the second e1 has applied by now, so e4 goes unheard, while e2
        // from that same dispatch was still heard.
        Handler.RaiseEvent("e4");
        Frames();
        Assert.Equal(new[] { "e1", "e2", "e3", "e1", "e2" }, listener.Heard);
    }
}
