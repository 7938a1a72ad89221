/*
 * Runs one real game frame by frame and checks its rules, reaching private state through
 * reflection to read the current screen, the scrolling field and the square's texture, and to swap
 * in a fresh background and square. A shared fixture starts the game once and counts and cancels
 * every close request, and tests read and clear that count through ExitRequested. The game's
 * statics and its single window are shared by all tests, so each test calls Play first to reset
 * score, progress, speed and the start flag and to replace the course and the square. Frame feeds
 * a key set through Keyboard's non-public SetKeys and then runs exactly one frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace brateRen.Tests
{
    /// <summary>
    /// One Game1 for the test process, started on the real built content.
    /// </summary>
    public class GameFixture : IDisposable
    {
        public readonly Game1 Game = new Game1();
        public readonly string FirstScreen;
        /// <summary>
        /// Close requests since the last ExitRequested call; the Exiting handler increments it and
        /// ExitRequested resets it.
        /// </summary>
        public int Exits;

        public GameFixture()
        {
            // Counts each close request and cancels it, so the one window serves every test.
            Game.Exiting += (sender, args) => { Exits++; args.Cancel = true; };
            // One Update and one Draw for each RunOneFrame, however long a test takes between frames.
            Game.IsFixedTimeStep = false;
            // The screen is captured after the first frame and before any test input, so the start
            // test can check the initial screen whatever order tests run in.
            Game.RunOneFrame();
            FirstScreen = GameTests.Screen(Game);
        }

        public void Dispose()
        {
            Game.Dispose();
        }
    }

    public class GameTests : IClassFixture<GameFixture>
    {
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        private readonly GameFixture fixture;
        private readonly Game1 game;

        public GameTests(GameFixture fixture)
        {
            this.fixture = fixture;
            game = fixture.Game;
        }

        public static string Screen(Game1 game)
        {
            // Reads the private staticbackground Oggetto and returns its texture's asset name,
            // such as "splash", "bg", "end" or "win".
            return ((Oggetto)typeof(Game1).GetField("staticbackground", Hidden).GetValue(game)).texture.Name;
        }

        private void Frame(params Keys[] keys)
        {
            // The given keys count as held for this whole frame, and a later call with no keys
            // releases them, which is how tests produce a key release.
            typeof(Keyboard).GetMethod("SetKeys", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, new object[] { new List<Keys>(keys) });
            game.RunOneFrame();
        }

        private List<Scenario> Field()
        {
            object background = typeof(Game1).GetField("background", Hidden).GetValue(game);
            // This returns the game's own list, so positions the tests change on its elements move
            // the live course.
            return (List<Scenario>)typeof(Background).GetField("scenario", Hidden).GetValue(background);
        }

        /// <summary>The spikes: the only elements on the ground line, 423 - 17.</summary>
        private List<Scenario> Spikes()
        {
            // The comparison is exact, so an element is only counted as a spike at Y 406 exactly.
            return Field().Where(e => e.position.Y == 423 - 17).ToList();
        }

        /// <summary>The end or win screen is shown and Enter, and only Enter, closes the game from it.</summary>
        private void ShownUntilEnterExits(string screen)
        {
            Assert.Equal(screen, Screen(game));
            Assert.False(ExitRequested());
            Frame(Keys.Enter);
            Assert.True(ExitRequested());
        }

        /// <summary>Whether the game asked to close since the last check.</summary>
        private bool ExitRequested()
        {
            // Reading also clears the count, so each assert sees only requests made since the
            // previous check.
            bool requested = fixture.Exits > 0;
            fixture.Exits = 0;
            return requested;
        }

        /// <summary>A running game with no keys held, a new course and a new square.</summary>
        private void Play()
        {
            Game1.start = true;
            Game1.perc = 0;
            Game1.score = 0;
            Game1.vel = 10.5f;
            Frame();
            game.paused = false;
            typeof(Game1).GetField("background", Hidden).SetValue(game, new Background(game.Content));
            Game1.square = new Square(game.Content.Load<Texture2D>("square"));
            Game1.square.squareDead = game.Content.Load<Texture2D>("squarenull");
            // Discards any close request counted during setup.
            ExitRequested();
        }

        private Square Grounded()
        {
            Square square = Game1.square;
            KeyboardState none = new KeyboardState();
            // Updates the square with no keys, at most 100 times, until it rests on the ground
            // line at 423, and the assert fails if it never lands.
            for (int i = 0; i < 100 && square.position.Y + square.h / 4 != 423; i++)
                square.Update(none, none);
            Assert.Equal(423, square.position.Y + square.h / 4);
            return square;
        }

        [Fact]
        public void Start_EnterLeavesTheSplashForTheField()
        {
            Assert.Equal("splash", fixture.FirstScreen);
            Play();
            Game1.start = false;
            Frame();
            Assert.False(Game1.start);
            Frame(Keys.Enter);
            Assert.True(Game1.start);
            Frame();
            Assert.Equal("bg", Screen(game));
            Assert.False(ExitRequested());
        }

        [Fact]
        public void Scroll_EachElementMovesByItsSpeedPlusVel_AndCloudsAndScoreItemsWrapBack()
        {
            Play();
            Game1.vel = 4f;
            List<Scenario> field = Field();
            float[] before = field.Select(e => e.position.X).ToArray();
            Frame();
            for (int i = 0; i < field.Count; i++)
                Assert.Contains(before[i] - field[i].position.X, new float[] { 1 + 4f, 2 + 4f, 5 + 4f });

            // This relies on the list order: the first element is a cloud and the last is a score
            // item.
            Scenario cloud = field[0];
            Scenario scoreItem = field[field.Count - 1];
            cloud.position.X = -1000;
            scoreItem.position.X = -1000;
            Frame();
            // After being pushed far off the left edge, each element must come back near or past
            // its own right-hand start, 1280 for clouds and 1500 for score items.
            Assert.True(cloud.position.X > 1280 - 10);
            Assert.True(scoreItem.position.X > 1500 - 10);
        }

        [Fact]
        public void Jump_LiftsOnlyFromTheGround_AndGravityBringsTheSquareBack()
        {
            Play();
            Square square = Grounded();
            KeyboardState none = new KeyboardState();
            // The second, keyless update shows the rise, since Y must drop below the grounded 407.
            square.Update(new KeyboardState(Keys.Space), none);
            square.Update(none, none);
            Assert.True(square.position.Y < 407);

            float previous;
            // The loop steps until Y stops falling, which leaves the square at the top of its jump
            // and starting down.
            do
            {
                previous = square.position.Y;
                square.Update(none, none);
            }
            while (square.position.Y < previous);
            // Falling: Up in the air does not lift the square again.
            previous = square.position.Y;
            square.Update(new KeyboardState(Keys.Up), none);
            square.Update(none, none);
            Assert.True(square.position.Y > previous);

            Grounded();
            // Once landed again, Up lifts the square just as Space did.
            square.Update(new KeyboardState(Keys.Up), none);
            square.Update(none, none);
            Assert.True(square.position.Y < 407);
        }

        [Fact]
        public void Speed_LeftAndRightChangeVelOnlyInsideTheirLimitsAndOnTheGround()
        {
            Play();
            Square square = Grounded();
            KeyboardState none = new KeyboardState();
            KeyboardState left = new KeyboardState(Keys.Left);
            KeyboardState right = new KeyboardState(Keys.Right);

            // Right leaves 10.5 unchanged because it is above the upper limit; the steps below are
            // 0.3 each, so 2.7 goes to a floor of 2.4 and 6.4 goes to a ceiling of 6.7.
            square.Update(right, none);
            Assert.Equal(10.5f, Game1.vel);
            Game1.vel = 2.7f;
            square.Update(left, none);
            // Three decimal places of precision absorb float rounding in the 0.3 steps.
            Assert.Equal(2.4f, Game1.vel, 3);
            square.Update(left, none);
            Assert.Equal(2.4f, Game1.vel, 3);
            Game1.vel = 6.4f;
            square.Update(right, none);
            Assert.Equal(6.7f, Game1.vel, 3);
            square.Update(right, none);
            Assert.Equal(6.7f, Game1.vel, 3);

            // After Space the square is in the air, so Left no longer changes vel.
            square.Update(new KeyboardState(Keys.Space), none);
            square.Update(left, none);
            Assert.Equal(6.7f, Game1.vel, 3);
        }

        [Fact]
        public void Score_TouchingAScoreItemAddsToTheScore()
        {
            Play();
            Frame();
            Assert.Equal(0, Game1.score);
            Scenario scoreItem = Field()[Field().Count - 1];
            for (int i = 0; i < 30 && Game1.score == 0; i++)
            {
                // The item is put back on the square before every frame, for up to 30 frames,
                // because it scrolls during the frame.
                scoreItem.position = Game1.square.position;
                Frame();
            }
            Assert.True(Game1.score > 0);
        }

        [Fact]
        public void Death_ASpikeKillsTheSquare_StopsTheField_ShowsTheEndScreen_AndEnterExits()
        {
            Play();
            Scenario spike = Spikes()[0];
            // Putting a spike at the square's X kills it in the same frame.
            spike.position.X = Game1.square.position.X;
            Frame();
            Assert.True(Game1.square.dead);
            Frame();
            Assert.Equal("squarenull", ((Texture2D)typeof(Square).GetField("texture", Hidden).GetValue(Game1.square)).Name);
            // Once the square is dead, the field stops: the first element keeps its X over a whole
            // frame.
            float x = Field()[0].position.X;
            Frame();
            Assert.Equal(x, Field()[0].position.X);
            ShownUntilEnterExits("end");
        }

        [Fact]
        public void Progress_EachPassedSpikeAddsFiveOnce_AndAtOneHundredTheWinScreenShows()
        {
            Play();
            List<Scenario> spikes = Spikes();
            // Moving a spike past the left edge marks it as passed, and after two frames progress
            // is exactly 5.
            spikes[0].position.X = -100;
            Frame();
            Frame();
            Assert.Equal(5, Game1.perc);

            // Starting from 95, one more passed spike brings progress to 100, which shows the win
            // screen.
            Game1.perc = 95;
            spikes[1].position.X = -100;
            Frame();
            Assert.Equal(100, Game1.perc);
            ShownUntilEnterExits("win");
        }

        [Fact]
        public void Escape_ExitsWhilePlayingAndWhilePaused()
        {
            Play();
            Frame(Keys.Escape);
            Assert.True(ExitRequested());
            // Escape must close the game even with paused set.
            game.paused = true;
            Frame(Keys.Escape);
            Assert.True(ExitRequested());
        }

        [Fact]
        public void Pause_OnePReleasePauses_TheNextResumes()
        {
            Play();
            // Pausing needs P held for one frame and released on the next; while paused, the field
            // stays still over two frames.
            Frame(Keys.P);
            Frame();
            Assert.True(game.paused);
            float x = Field()[0].position.X;
            Frame();
            Frame();
            Assert.True(game.paused);
            Assert.Equal(x, Field()[0].position.X);

            // The same press and release resumes the game, and the next frame moves the field left
            // again.
            Frame(Keys.P);
            Frame();
            Assert.False(game.paused);
            Frame();
            Assert.True(Field()[0].position.X < x);
        }
    }
}
