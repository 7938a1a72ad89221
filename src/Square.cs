/*
 * Simulates the player square. Each Update applies gravity toward the ground line at 423 that
 * grows every airborne frame, then friction, movement, and keyboard jump and speed control. Draw
 * paints the square centred on its position. Once dead is set elsewhere, the square switches to
 * the dead texture and stops moving.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace brateRen
{
    public class Square
    {
        private Vector2 speed;
        private float angle;
        public Vector2 position;
        private Vector2 origin;
        private Texture2D texture;
        private Rectangle rect;
        /// <summary>
        /// This is the ground line; the square rests with position.Y at 423 minus a quarter of its
        /// height.
        /// </summary>
        private int altTerr = 423;
        private float gravity;
        public bool dead;
        public int w;
        public int h;
        public Texture2D squareDead;

        public Square(Texture2D Texture)
        {
            speed = Vector2.Zero;
            angle = 0;
            position = new Vector2(100, 390);
            texture = Texture;
            this.w = this.texture.Width;
            this.h = this.texture.Height;
            origin = new Vector2(w / 2, h / 2);
            gravity = 0;

            dead = false;
        }
        public void Update(KeyboardState tastiera, KeyboardState tastiera2)
        {
            if (dead == false)
            {
                //gravità
                if (position.Y + h / 4 + speed.Y < altTerr)
                {
                    speed.Y += gravity;
                    // Gravity grows by 0.02 on each airborne frame, so the fall speeds up faster
                    // and faster.
                    gravity += 0.02f;
                }
                else if (position.Y + h / 4 + speed.Y > altTerr)
                {
                    // Snaps the square onto the ground and clears speed and gravity. A landing
                    // that lands exactly on 423 matches neither branch.
                    position.Y = altTerr - (h / 4);
                    speed.Y = 0;
                    gravity = 0;
                }
                //attrito
                speed *= 0.97f;
            }
            else if (dead == true)
            {
                texture = this.squareDead;
                speed = Vector2.Zero;
            }
            //sposta il personaggio
            position += speed;

            // jumping

            if (dead == false)
            {
              // A jump needs speed.Y to be exactly 0, which the landing snap provides. For
              // example, at the starting Game1.vel of 10.5, the jump speed is -20.5.
              if (
                (tastiera.IsKeyDown(Keys.Space) || tastiera.IsKeyDown(Keys.Up))
                && speed.Y == 0)
                {
                    // angle stays 0 in this class, so the loop body runs once.
                    do
                        speed.Y = -10f - Game1.vel;
                    while (angle != 0f);//mentre angle != 0
                }

            // Left and Right change the shared scroll speed, and only while on the ground. Right
            // does nothing until vel falls below 6.5, and Left stops once vel is 2.5 or less.
            if (tastiera.IsKeyDown(Keys.Left) && Game1.vel > 2.5 && speed.Y == 0)
            {
                Game1.vel -= 0.3f;
            }
            if (tastiera.IsKeyDown(Keys.Right) && Game1.vel < 6.5 && speed.Y == 0)
            {
                Game1.vel += 0.3f;
            }
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            rect = new Rectangle((int)position.X, (int)position.Y, w, h);
            spriteBatch.Draw(texture, rect, null, Color.White, angle, origin, SpriteEffects.None, 0f);
        }
    }
}
