/*
 * xUnit tests over a single shared GameSession: IClassFixture builds it once, so the whole
 * scripted game has already run before any test, and each test inspects the recorded frames or the
 * captured fields. A state is matched by its name: round r asks in GamePlay (r = 0) or
 * GamePlay{2r} and is answered in GamePlay{2r+1}, ending at GamePlay30. One test calls Game1's
 * private ConvertDepthFrame by reflection on the same game instance.
 */
namespace emotionGame.Tests
{
    using System.Linq;
    using System.Reflection;
    using Microsoft.Kinect;
    using Microsoft.Xna.Framework;
    using Xunit;

    public class GameTests : IClassFixture<GameSession>
    {
        readonly GameSession session;

        public GameTests(GameSession session)
        {
            this.session = session;
        }

        /// <summary>
        /// First recorded frame in the named state; if none exists, First throws
        /// InvalidOperationException and the test fails.
        /// </summary>
        GameSession.Frame FirstIn(string state)
        {
            return session.Frames.First(frame => frame.State == state);
        }

        [Fact]
        public void StartsOnTheTitleScreenWithAllContentLoaded()
        {
            Assert.True(session.ContentLoaded);
            Assert.Equal("PC emotio recognition game", session.WindowTitle);
            Assert.Equal("StartMenu", session.Frames[0].State);
        }

        [Fact]
        public void EscapeEndsTheGame()
        {
            Assert.False(session.ExitedByFallback);
        }

        [Fact]
        public void LayoutFollowsTheBackBufferSize()
        {
            // The margins match a width of 1260: the right face ends at 790 + 300 = 1090, 170 from
            // the edge, like the left face's start, and the text (330 + 600 = 930) and last (230 +
            // 800 = 1030) rectangles are centred the same way.
            Assert.Equal(new Rectangle(170, 280, 300, 250), session.LeftImgRec);
            Assert.Equal(new Rectangle(790, 280, 300, 250), session.RightImgRec);
            Assert.Equal(new Rectangle(330, 90, 600, 150), session.TextRec);
            Assert.Equal(new Rectangle(230, 40, 800, 680), session.LastRec);
        }

        [Fact]
        public void BothHandsUpOnTheTitleScreenStartRoundOne()
        {
            // The first frame that is off the title screen must be round one, not a later state.
            Assert.Equal("GamePlay", session.Frames.First(frame => frame.State != "StartMenu").State);
        }

        [Fact]
        public void BlankLinesLeaveTheTitleScreenWaiting()
        {
            // Untracked frames come from the blank lines at the start, and every one of them must
            // still show StartMenu.
            var untracked = session.Frames.Where(frame => !frame.Tracked).ToList();
            // The twelve blank lines last about 0.4 s, some 24 Updates.
            Assert.True(untracked.Count >= 12);
            Assert.All(untracked, frame => Assert.Equal("StartMenu", frame.State));
        }

        [Fact]
        public void LeftHandInRoundOneTintsTheWrongFacePinkAndTheRoundStays()
        {
            // Round one's right face is correct in the key, so the scripted left-hand pick tints
            // the left face LightPink while the state stays GamePlay.
            Assert.Contains(session.Frames, frame => frame.State == "GamePlay" && frame.Left == Color.LightPink && frame.Right == Color.White);
        }

        [Fact]
        public void RightHandInRoundOneTintsTheRightFaceGreenAndEndsTheRound()
        {
            // GamePlay1 is round one's answered state; its first frame must already show the right
            // face green.
            Assert.Equal(Color.LightGreen, FirstIn("GamePlay1").Right);
        }

        [Fact]
        public void BothHandsUpAfterARoundMoveOnWithWhiteFaces()
        {
            // GamePlay2 must directly follow GamePlay1, with both faces reset to white.
            int next = session.Frames.IndexOf(FirstIn("GamePlay2"));
            Assert.Equal("GamePlay1", session.Frames[next - 1].State);
            Assert.Equal(Color.White, session.Frames[next].Left);
            Assert.Equal(Color.White, session.Frames[next].Right);
        }

        [Fact]
        public void RoundWhoseLeftFaceIsCorrectEndsOnTheLeftHand()
        {
            // Round three (index 2) has the left face correct, so GamePlay5 shows the left face
            // green and the right face still pink from the script's wrong pick.
            GameSession.Frame ended = FirstIn("GamePlay5");
            Assert.Equal(Color.LightGreen, ended.Left);
            Assert.Equal(Color.LightPink, ended.Right);
        }

        // GamePlay and the even states up to GamePlay28 judge a pick.
        static bool IsQuestion(string state)
        {
            // GamePlay gives 0, GamePlayN gives N, and any other name such as StartMenu gives 1,
            // which is odd and so never a question; e.g. GamePlay28 gives 28, which is even and
            // below 30, while GamePlay29 is excluded.
            int number = state == "GamePlay" ? 0 : state.StartsWith("GamePlay") ? int.Parse(state.Substring(8)) : 1;
            return number % 2 == 0 && number < 30;
        }

        [Fact]
        public void BothHandsUpInsideARoundPickNothing()
        {
            // Pairs each frame with the next one and keeps the pairs where the later frame has
            // both hands up while the earlier one is in a question state.
            var insideRounds = session.Frames.Zip(session.Frames.Skip(1), (before, after) => new { before, after })
                .Where(pair => pair.after.BothHandsUp && IsQuestion(pair.before.State))
                .ToList();
            // The pink checks make sure the selection includes the raises after the scripted wrong
            // picks in rounds one and three.
            Assert.Contains(insideRounds, pair => pair.before.Left == Color.LightPink);
            Assert.Contains(insideRounds, pair => pair.before.Right == Color.LightPink);
            Assert.All(insideRounds, pair =>
            {
                // A raise inside a round must change neither the state nor the tints.
                Assert.Equal(pair.before.State, pair.after.State);
                Assert.Equal(pair.before.Left, pair.after.Left);
                Assert.Equal(pair.before.Right, pair.after.Right);
            });
        }

        [Fact]
        public void AllFifteenRoundsPlayedWithTheAnswerKeyEndOnTheFinalScreen()
        {
            // Distinct keeps first-seen order here, so this also checks that the states came in
            // sequence from StartMenu to GamePlay30 with none skipped.
            var states = session.Frames.Select(frame => frame.State).Distinct().ToList();
            var expected = new[] { "StartMenu", "GamePlay" }.Concat(Enumerable.Range(1, 30).Select(n => "GamePlay" + n));
            Assert.Equal(expected, states);
            Assert.Equal("GamePlay30", session.Frames.Last().State);
            for (int round = 0; round < 15; round++)
            {
                // E.g. round 7 asks in GamePlay14 and is answered in GamePlay15.
                GameSession.Frame question = FirstIn(round == 0 ? "GamePlay" : "GamePlay" + 2 * round);
                Assert.Equal(Color.White, question.Left);
                Assert.Equal(Color.White, question.Right);
                GameSession.Frame answered = FirstIn("GamePlay" + (2 * round + 1));
                // Only the correct face's tint is checked; the other face may be pink or white.
                Assert.Equal(Color.LightGreen, GameSession.RightFaceCorrect[round] ? answered.Right : answered.Left);
            }
        }

        [Fact]
        public void EachDepthFrameDisposesTheTextureItReplaces()
        {
            // More than 100 replacements means the depth image was rebuilt throughout the run, and
            // none of the replaced textures may remain undisposed.
            Assert.True(session.DepthTexturesReplaced > 100);
            Assert.Equal(0, session.DepthTexturesLeftUndisposed);
        }

        [Fact]
        public void ConvertDepthFrameTurnsOneMetreIntoTheSameGreyWhateverThePlayer()
        {
            // Two pixels at 1000 mm: the depth sits above the three player-index bits, and the
            // second pixel adds player index 5.
            short[] depth = { 1000 << DepthImageFrame.PlayerIndexBitmaskWidth, (1000 << DepthImageFrame.PlayerIndexBitmaskWidth) | 5 };
            var convert = typeof(Game1).GetMethod("ConvertDepthFrame", BindingFlags.NonPublic | BindingFlags.Instance);
            var rgba = (byte[])convert.Invoke(session.Game, new object[] { depth, KinectSensor.KinectSensors[0].DepthStream });
            // Both pixels give grey 193 with alpha 255, so the player bits leave the grey
            // unchanged.
            Assert.Equal(new byte[] { 193, 193, 193, 255, 193, 193, 193, 255 }, rgba.Take(8).ToArray());
        }
    }
}
