using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
namespace brateRen
{
    /// This is the main type for your game
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        /// <summary>
        /// Shared scroll speed. It starts at 10.5, but Left lowers it only while it is above 2.5
        /// and Right raises it only while it is below 6.5.
        /// </summary>
        public static float vel = 10.5f;
        /// <summary>
        /// Progress in percent; each passed spike adds 5 and 100 or more shows the win screen.
        /// </summary>
        public static float perc = 0;
        public static bool start = false;
        public static bool end = false;
        public static bool win = false;
        public static int score=0;
        private GraphicsDeviceManager graphics;
        private SpriteBatch spriteBatch;
        public static SpriteFont text;
        public static Square square;
        private Background background;
        private Oggetto staticbackground = new Oggetto();
        private KeyboardState tastiera = new KeyboardState();
        private KeyboardState tastiera2 = new KeyboardState();
        public static Texture2D bg;
        public bool paused = false;
        public bool pauseKeyDown = false;
        private Oggetto staticpause = new Oggetto();
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferredBackBufferWidth = 1280;
            graphics.PreferredBackBufferHeight = 720;
            Content.RootDirectory = "Content";
        }

        /// Allows the game to perform any initialization it needs to before starting to run.
        /// This is where it can query for any required services and load any non-graphic
        /// related content.  Calling base.Initialize will enumerate through any components
        /// and initialize them as well.
        protected override void Initialize()
        {
            base.Initialize();
        }
        /// <summary>
        /// Square box uses its unscaled texture size while the element box uses its scaled size,
        /// matching how each is drawn.
        /// </summary>
        public static bool collision(Scenario c)
        {
            Rectangle squareCollision = new Rectangle((int)square.position.X, (int)square.position.Y, square.w, square.h);
            Rectangle scenarioCollision = new Rectangle((int)c.position.X, (int)c.position.Y, (int)(c.w / c.scale), (int)(c.h / c.scale));

            return squareCollision.Intersects(scenarioCollision);
        }
        /// LoadContent will be called once per game and is the place to load
        /// all of your content.
        protected override void LoadContent()
        {
            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            text = Content.Load<SpriteFont>("text");
            square = new Square(Content.Load<Texture2D>("square"));
            square.squareDead = Content.Load<Texture2D>("squarenull");
            background = new Background(Content);
            staticbackground.texture = Content.Load<Texture2D>("splash");
            staticpause.texture = Content.Load<Texture2D>("pause");
        }
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        protected override void UnloadContent()
        {
        }
        public void disegnatore(Oggetto forma)
        {
            Rectangle rect = new Rectangle((int)forma.posizione.X, (int)forma.posizione.Y, forma.texture.Width, forma.texture.Height);
            this.spriteBatch.Draw(forma.texture, rect, null, forma.colore, forma.direzione, forma.origine, SpriteEffects.None, 1);
        }
        /// Allows the game to run logic such as updating the world,
        /// checking for collisions, gathering input, and playing audio.
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Update(GameTime gameTime)
        {
            tastiera = Keyboard.GetState();

            // Pause is triggered on the P release (down in the stored state, up now), not while P is
            // held; the release is consumed so the paused branch waits for the next one to resume.
            if (paused == false && tastiera2.IsKeyDown(Keys.P) && tastiera.IsKeyUp(Keys.P))
            {
                paused = true;
                tastiera2 = tastiera;
            }
            if (paused == false)
            {
                // Fixes the logic rate at 60 updates per second, so per-frame speeds and gravity
                // are in pixels per frame.
                this.TargetElapsedTime = TimeSpan.FromSeconds(1.0 / 60.0);
                if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                    this.Exit();
                if (start == false)
                {
                    if (Keyboard.GetState().IsKeyDown(Keys.Enter))
                        start = true;

                }
                else
                {
                    // Fresh state for the square, whose jump and speed keys are read only while
                    // the game is running.
                    tastiera = Keyboard.GetState();

                    square.Update(tastiera, tastiera2);
                    // Replaces the splash with the play background on every frame once the game
                    // has started.
                    staticbackground.texture = Content.Load<Texture2D>("bg");
                    background.Update();

                    // Keeps this frame's keys as the previous state for the next frame's
                    // comparisons.
                    tastiera2 = tastiera;
                    base.Update(gameTime);
                }
                if (end == true)
                    staticbackground.texture = Content.Load<Texture2D>("end");
                if (win == true)
                    staticbackground.texture = Content.Load<Texture2D>("win");
                if (paused == true)
                    staticpause.texture = Content.Load<Texture2D>("pause");
            }
            else
            {
                if (paused == true)
                {
                    if (tastiera2.IsKeyDown(Keys.P) && tastiera.IsKeyUp(Keys.P))
                        paused = false;
                    tastiera2 = tastiera;
                }
            }
        }
        /// This is called when the game should draw itself.
        /// <param name="gameTime">Provides a snapshot of timing values.</param>
        protected override void Draw(GameTime gameTime)
        {
            spriteBatch.Begin();//***********INIZIO

            GraphicsDevice.Clear(Color.Black);
            // The full-screen image is drawn first so the field, the square and the text appear on
            // top of it.
            disegnatore(staticbackground);

            if (start == true)
            {
                background.Draw(spriteBatch);

                square.Draw(spriteBatch);
            }
            if (paused == true)
                disegnatore(staticpause);

            if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                this.Exit();
            // Checked before death, and the death screen needs perc < 100, so reaching 100 always
            // shows the win screen.
            if (perc >= 100)
            {
                staticbackground.texture = Content.Load<Texture2D>("win");
                this.disegnatore(staticbackground);
                spriteBatch.DrawString(Game1.text, "Your Score: " + score, new Vector2(565, 465), Color.White);
                spriteBatch.DrawString(text, "PRESS [ENTER] TO EXIT", new Vector2(540, 670), Color.White);
                // Enter is also the start key, so the exit check runs only while an end screen
                // is shown.
                if (Keyboard.GetState().IsKeyDown(Keys.Enter))
                    this.Exit();
            }
            if (square.dead == true && perc < 100)
            {
                staticbackground.texture = Content.Load<Texture2D>("end");
                this.disegnatore(staticbackground);
                spriteBatch.DrawString(Game1.text, "Your Score: " + score, new Vector2(565, 465), Color.White);
                spriteBatch.DrawString(text, "PRESS [ENTER] TO EXIT", new Vector2(540, 670), Color.White);
                if (Keyboard.GetState().IsKeyDown(Keys.Enter))
                    this.Exit();
            }

            spriteBatch.End();//******FINE

            base.Draw(gameTime);
        }
    }
}
