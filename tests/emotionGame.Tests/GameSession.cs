namespace emotionGame.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Microsoft.Kinect;
    using Microsoft.Xna.Framework;

    /// <summary>
    /// Runs the real Game1 once (MonoGame allows one Game a process) through a scripted session of
    /// pose lines read by the Kinect stand-in, records what each Update leaves behind, then presses
    /// Escape once the input is used up.
    /// </summary>
    public class GameSession
    {
        /// <summary>
        /// Head sits at Y 0.5, so a hand at 0.8 counts as raised and one at -0.3 as lowered, the
        /// same comparison the Recorder uses for BothHandsUp.
        /// </summary>
        public const string Neutral = "Head=0,0.5,2 HandLeft=-0.3,-0.3,2 HandRight=0.3,-0.3,2 HipCenter=0,0,2";
        public const string BothUp = "Head=0,0.5,2 HandLeft=-0.3,0.8,2 HandRight=0.3,0.8,2 HipCenter=0,0,2";
        public const string LeftUp = "Head=0,0.5,2 HandLeft=-0.3,0.8,2 HandRight=0.3,-0.3,2 HipCenter=0,0,2";
        public const string RightUp = "Head=0,0.5,2 HandLeft=-0.3,-0.3,2 HandRight=0.3,0.8,2 HipCenter=0,0,2";

        // The answer key: true where the right face is correct, round by round.
        public static readonly bool[] RightFaceCorrect = { true, true, false, true, false, false, true, false, true, true, true, false, false, true, false };

        /// <summary>
        /// One snapshot per Update: the game state's name, the two face tints, whether a skeleton
        /// was held, and whether both hands were above the head.
        /// </summary>
        public class Frame
        {
            public string State;
            public Color Left, Right;
            public bool Tracked, BothHandsUp;
        }

        public readonly List<Frame> Frames = new List<Frame>();
        public readonly Game1 Game = new Game1();
        public string WindowTitle;
        public bool ContentLoaded, ExitedByFallback;
        /// <summary>
        /// Recorder bumps the first each time Game1's depthVideo field points at a new texture, and
        /// the second when the texture it replaced was not yet disposed.
        /// </summary>
        public int DepthTexturesReplaced, DepthTexturesLeftUndisposed;
        public Rectangle LeftImgRec, RightImgRec, TextRec, LastRec;
        /// <summary>
        /// Set once Game.Run returns; the escape task waits on it to tell a normal end from a hang.
        /// </summary>
        readonly ManualResetEventSlim ended = new ManualResetEventSlim();

        public GameSession()
        {
            Console.SetIn(new StringReader(Script()));
            Game.Components.Add(new Recorder(this));
            // Runs off the game thread because Game.Run below blocks until the window closes.
            Task.Run(PressEscapeOnceTheInputIsUsedUp);
            Game.Run();
            ended.Set();
            Game.Dispose();
        }

        static string Script()
        {
            var script = new StringBuilder();
            Action<string> hold = pose => { for (int line = 0; line < 6; line++) script.AppendLine(pose); };
            // Twelve blank lines, so nobody is tracked on the title screen at first.
            hold("");
            hold("");
            // Neutral, both hands up to leave the title screen, then hands down again before the
            // first pick.
            hold(Neutral);
            hold(BothUp);
            hold(Neutral);
            for (int round = 0; round < RightFaceCorrect.Length; round++)
            {
                // Rounds 0 and 2 get an extra wrong pick; e.g. RightFaceCorrect[0] is true, so
                // round 0 first raises only the left hand.
                if (round == 0 || round == 2)
                {
                    // A wrong pick first, then both hands up, which pick nothing.
                    hold(RightFaceCorrect[round] ? LeftUp : RightUp);
                    hold(Neutral);
                    hold(BothUp);
                    hold(Neutral);
                }
                // The correct pick, then both hands up, which the tests expect to start the next
                // round.
                hold(RightFaceCorrect[round] ? RightUp : LeftUp);
                hold(BothUp);
                hold(Neutral);
            }
            return script.ToString();
        }

        void PressEscapeOnceTheInputIsUsedUp()
        {
            // Polls every 100 ms while the script still has unread lines, for at most 1200 tries,
            // about two minutes.
            for (int wait = 0; wait < 1200 && Console.In.Peek() != -1; wait++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(1000);
            try
            {
                // Finds the game window by its title, focuses it and holds Escape for 0.3 s so
                // that at least one Update sees the key down.
                using (var xdotool = Process.Start("xdotool", "search --name \"PC emotio\" windowfocus --sync keydown Escape sleep 0.3 keyup Escape"))
                {
                    xdotool.WaitForExit(10000);
                }
            }
            finally
            {
                // Runs even if xdotool could not be started; if the game has not ended 20 s later,
                // it is closed directly and the session records that Escape did not work.
                if (!ended.Wait(20000))
                {
                    ExitedByFallback = true;
                    Game.Exit();
                }
            }
        }

        /// <summary>
        /// Reads a private instance field by name; a name with no matching field makes GetField
        /// return null, and the call then throws NullReferenceException.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Samples Game1's private state through Field on every Update it is given as a game
        /// component.
        /// </summary>
        class Recorder : GameComponent
        {
            readonly GameSession session;
            Microsoft.Xna.Framework.Graphics.Texture2D depthVideo;

            public Recorder(GameSession session) : base(session.Game)
            {
                this.session = session;
            }

            public override void Update(GameTime gameTime)
            {
                Game1 game = session.Game;
                // Only the first Update stores the values that are set once: the title, whether
                // the song loaded, and the four layout rectangles.
                if (session.Frames.Count == 0)
                {
                    session.WindowTitle = game.Window.Title;
                    session.ContentLoaded = Field<Microsoft.Xna.Framework.Media.Song>(game, "titlos") != null;
                    session.LeftImgRec = Field<Rectangle>(game, "leftImgRec");
                    session.RightImgRec = Field<Rectangle>(game, "rightImgRec");
                    session.TextRec = Field<Rectangle>(game, "textRec");
                    session.LastRec = Field<Rectangle>(game, "lastRec");
                }
                var latestDepthVideo = Field<Microsoft.Xna.Framework.Graphics.Texture2D>(game, "depthVideo");
                // A new texture reference means the depth image was replaced; the old one is
                // checked for disposal at that moment.
                if (depthVideo != null && latestDepthVideo != depthVideo)
                {
                    session.DepthTexturesReplaced++;
                    session.DepthTexturesLeftUndisposed += depthVideo.IsDisposed ? 0 : 1;
                }
                depthVideo = latestDepthVideo;
                var skeleton = Field<Skeleton>(game, "skeleton");
                // gameState is read as object and turned into its name, e.g. GamePlay or
                // GamePlay12.
                session.Frames.Add(new Frame
                {
                    State = Field<object>(game, "gameState").ToString(),
                    Left = Field<Color>(game, "leftImgColor"),
                    Right = Field<Color>(game, "rightImgColor"),
                    Tracked = skeleton != null,
                    BothHandsUp = skeleton != null
                        && skeleton.Joints[JointType.HandLeft].Position.Y > skeleton.Joints[JointType.Head].Position.Y
                        && skeleton.Joints[JointType.HandRight].Position.Y > skeleton.Joints[JointType.Head].Position.Y
                });
            }
        }
    }
}
