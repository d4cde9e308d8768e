using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace VellaVo.Tests.Support
{
    /// <summary>
    /// One real GraphicsDevice (MonoGame DesktopGL, under Xvfb) for the whole test run. It belongs to one thread,
    /// as OpenGL wants: do every graphics call (textures, fonts, render targets, SpriteBatch) inside Gfx.Run.
    /// Run calls from parallel tests are served one after the other, so GUI statics can be set inside Run safely.
    /// </summary>
    public static class Gfx
    {
        /// <summary>
        /// Unbounded, and drained in order by the single graphics thread, so Run calls never
        /// overlap.
        /// </summary>
        static readonly BlockingCollection<Action> s_clQueue = new BlockingCollection<Action>();
        static readonly Lazy<Game> s_clGame = new Lazy<Game>(Start);
        static int s_iThreadId;

        /// <summary>The device (created on first use).</summary>
        public static GraphicsDevice Device => s_clGame.Value.GraphicsDevice;

        /// <summary>Content of the test output folder: the game's built content (fonts/FreeSans012, ...), Content.RootDirectory = "".</summary>
        public static ContentManager Content => s_clGame.Value.Content;

        /// <summary>Runs the action on the graphics thread and returns after it; its exceptions are rethrown here.</summary>
        public static void Run(Action clAction)
        {
            Run<object>(() => { clAction(); return null; });
        }

        public static T Run<T>(Func<T> clFunc)
        {
            // Forces the game and s_iThreadId into existence before the thread check; until then
            // the id is 0.
            s_clGame.Value.ToString();
            // A Run made from the graphics thread itself runs directly. Queuing it would wait on
            // the thread that has to serve it.
            if (Environment.CurrentManagedThreadId == s_iThreadId)
            {
                return clFunc();
            }

            T result = default(T);
            ExceptionDispatchInfo clError = null;
            using (ManualResetEventSlim clDone = new ManualResetEventSlim())
            {
                s_clQueue.Add(() =>
                {
                    try { result = clFunc(); }
                    catch (Exception e) { clError = ExceptionDispatchInfo.Capture(e); }
                    finally { clDone.Set(); }
                });
                // There is no timeout: an action that never returns blocks its caller.
                clDone.Wait();
            }
            // Rethrown with the original stack trace, on the calling thread.
            clError?.Throw();
            return result;
        }

        /// <summary>A real SpriteFont of the game's content, e.g. Gfx.Font("fonts/FreeSans012").</summary>
        public static SpriteFont Font(string strName)
        {
            return Run(() => Content.Load<SpriteFont>(strName));
        }

        static Game Start()
        {
            Game clGame = null;
            ExceptionDispatchInfo clError = null;
            using ManualResetEventSlim clReady = new ManualResetEventSlim();
            Thread clThread = new Thread(() =>
            {
                try
                {
                    s_iThreadId = Environment.CurrentManagedThreadId;
                    clGame = new Game();
                    new GraphicsDeviceManager(clGame);
                    // An empty root makes content names paths relative to the test output folder.
                    clGame.Content.RootDirectory = "";
                    clGame.RunOneFrame();   // creates the window and the device
                }
                catch (Exception e)
                {
                    clError = ExceptionDispatchInfo.Capture(e);
                }
                // Set even after a failed start, so Start never waits forever; the error is
                // rethrown to the caller.
                clReady.Set();
                foreach (Action clAction in s_clQueue.GetConsumingEnumerable())
                {
                    clAction();
                }
            });
            // A background thread, so the endless queue loop does not keep the test process alive.
            clThread.IsBackground = true;
            clThread.Name = "Gfx";
            clThread.Start();
            clReady.Wait();
            clError?.Throw();
            return clGame;
        }
    }
}
