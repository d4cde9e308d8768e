using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using Android.App;
using AndroidHost;
using BF_Graphic;
using BF_GUI;
using GameStates;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input.Touch;
using Xunit.Abstractions;
using Xunit.Sdk;

namespace VellaVo.GameTests
{
    // The whole game as a player has it: the game server stand-in on port 80 under the game's fixed host names (the
    // hosts file points them at this machine, see .ci/run), and the game started by the Android host on its own thread.
    // Everything that touches the game runs on the game thread between frames, through OnGame.
    static partial class GameRun
    {
        /// <summary>
        /// Work for the game thread. Only the Frame handler set up in Start takes items off it, so
        /// nothing runs before the game draws its first frame.
        /// </summary>
        static readonly ConcurrentQueue<Action> s_clQueue = new ConcurrentQueue<Action>();
        /// <summary>
        /// The first read of Server, direct or through OnGame, starts the server and the game
        /// exactly once. Lazy's default mode also caches an exception from Start, so later reads
        /// rethrow it.
        /// </summary>
        static readonly Lazy<GameServer.Server> s_clServer = new Lazy<GameServer.Server>(Start);
        static Thread s_clGameThread;

        public static Activity Activity { get; private set; }

        public static GameServer.Server Server => s_clServer.Value;

        public static GameServer.Player Player => Server.Player;

        // What ended the game thread, if it did not end cleanly.
        public static Exception GameError { get; private set; }

        // True once the host's Run() has returned (the window closed, OnStop and OnDestroy done).
        public static bool Exited => !s_clGameThread.IsAlive;

        static GameServer.Server Start()
        {
            // the game's server calls, the in-process server and the loading threads all block pool threads
            ThreadPool.SetMinThreads(64, 64);
            // a new install: Android's preferences start empty, in a data folder of this run's own
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", System.IO.Directory.CreateTempSubdirectory("vellavo-").FullName);
            // Host-name prefixes are added only for names that resolve to a loopback address when
            // the server is constructed.
            GameServer.Server clServer = new GameServer.Server(80, GameServer.Server.HostNames);
            clServer.Start();
            using ManualResetEventSlim clStarted = new ManualResetEventSlim();
            Host.Frame += clActivity =>
            {
                Activity = clActivity;
                clStarted.Set();
                // the work queued before this frame: what it queues waits for the next one (touches are read in between)
                for (int i = s_clQueue.Count; i > 0 && s_clQueue.TryDequeue(out Action clAction); i--)
                    clAction();
            };
            s_clGameThread = new Thread(() =>
            {
                try { Host.Run(); }
                catch (Exception e) { GameError = e; }
            }) { IsBackground = true, Name = "Game" };
            s_clGameThread.Start();
            // Start returns only after the game's first frame, when Activity is set.
            if (!clStarted.Wait(TimeSpan.FromSeconds(60)))
                throw new TimeoutException("the game did not start");
            return clServer;
        }

        // Runs the function on the game thread between two frames and returns its result here.
        public static T OnGame<T>(Func<T> fnWork)
        {
            // Forces Start before anything is queued, so the Frame handler exists to drain the
            // queue. The value itself is discarded.
            s_clServer.Value.ToString();
            T result = default(T);
            DateTime clStart = DateTime.UtcNow;
            ExceptionDispatchInfo clError = null;
            using (ManualResetEventSlim clDone = new ManualResetEventSlim())
            {
                s_clQueue.Enqueue(() =>
                {
                    try { result = fnWork(); }
                    catch (Exception e) { clError = ExceptionDispatchInfo.Capture(e); }
                    finally { clDone.Set(); }
                });
                // a game that ended (an exception in its loop or in the UI thread's work) says why
                while (!clDone.Wait(TimeSpan.FromSeconds(1)))
                {
                    // Checked once a second. A game thread that has ended would leave the work
                    // queued forever.
                    if (Exited)
                        throw new XunitException("the game has ended: " + GameError);
                    // The 60 seconds count from the enqueue, so they include the wait for the next
                    // frame.
                    if (DateTime.UtcNow > clStart.AddSeconds(60))
                        throw new TimeoutException("the game thread did not answer");
                }
            }
            // Rethrows on the test thread and keeps the game thread's stack trace.
            clError?.Throw();
            return result;
        }

        public static void OnGame(Action fnWork)
        {
            OnGame<object>(() => { fnWork(); return null; });
        }

        // Waits, frame by frame, until the condition holds on the game thread.
        public static void WaitFor(Func<bool> fnCondition, string strWhat, int iSeconds = 30)
        {
            DateTime clEnd = DateTime.UtcNow.AddSeconds(iSeconds);
            // Each check is one round trip to the game thread, so the condition runs at most once
            // per frame. A condition that throws ends the wait with that exception.
            while (!OnGame(fnCondition))
            {
                if (DateTime.UtcNow > clEnd)
                    throw new XunitException("timed out waiting for " + strWhat);
                Thread.Sleep(10);
            }
        }

        // Panels slide and fade in and out: a second lets them settle before the next touch.
        public static void Settle()
        {
            Thread.Sleep(1000);
        }

        public static void WaitForState(States eState)
        {
            WaitFor(() => StateManager.CurrentState == eState, "state " + eState, 60);
        }

        // A finger touching the screen at (x, y) and lifting again, delivered as the host delivers the mouse.
        public static void Tap(int iX, int iY)
        {
            // Each Touch waits a frame, so the press and the release arrive in different frames.
            Touch(TouchLocationState.Pressed, iX, iY);
            Touch(TouchLocationState.Released, iX, iY);
        }

        // The finger down, moved or up at (x, y); returns once the game has read it (a frame later).
        public static void Touch(TouchLocationState eState, int iX, int iY)
        {
            OnGame(() => Host.Finger(MiramagiaGame.Instance.Window, eState != TouchLocationState.Released, new Vector2(iX, iY)));
            // Queued only after the Finger call has finished, so it runs in a later frame, after
            // the game has read the touch.
            OnGame(() => { });
        }

        // A tap on the middle of the control, in screen coordinates.
        public static void Tap(Control clControl)
        {
            Vector2 sCenter = OnGame(() =>
            {
                // Field throws when no type declares the name, so both names must exist on the
                // control's type chain. The ?? only covers a field that holds null.
                TransformMatrix clSpace = Field<TransformMatrix>(clControl, "m_clTransform") ?? Field<TransformMatrix>(clControl, "m_clParentTransform");
                Vector2 sPos = new Vector2(clControl.Rect.Center.X, clControl.Rect.Center.Y);
                // Without a transform, Rect is taken as screen coordinates.
                return clSpace == null ? sPos : Vector2.Transform(sPos, clSpace.m_sTransform);
            });
            // The casts truncate toward zero.
            Tap((int)sCenter.X, (int)sCenter.Y);
        }

        // A private field of a game object, as the debugger would show it.
        public static T Field<T>(object clObject, string strName)
        {
            // Walks the base types because GetField with NonPublic does not return private fields
            // declared in a base class.
            for (Type t = clObject.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo clField = t.GetField(strName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic);
                if (clField != null)
                    return (T)clField.GetValue(clObject);
            }
            throw new ArgumentException(strName);
        }

        // The controls below clRoot, depth first.
        public static IEnumerable<Control> Controls(Control clRoot)
        {
            // The sequence is lazy, and each step reads game objects, so enumerate it inside
            // OnGame.
            foreach (Control clChild in Field<List<Control>>(clRoot, "m_children"))
            {
                yield return clChild;
                foreach (Control clGrandChild in Controls(clChild))
                    yield return clGrandChild;
            }
        }

        // A key pressed on the keyboard, as the host delivers it (Escape is the device's Back key).
        public static void Key(Microsoft.Xna.Framework.Input.Keys eKey)
        {
            // Only a key down is sent.
            OnGame(() => Host.OnKeyDown(MiramagiaGame.Instance.Window, eKey));
        }
    }

    // Runs the jobs in the order of their names (job numbers): they share one game, which ends with the exit job.
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            // Ordinal order puts '_' (0x5F) before 'b' (0x62), so J36_ runs before J36b_, which
            // runs before J36c_. A J100 would sort before J32.
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
