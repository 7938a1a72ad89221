using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace brateRen
{
    /// <summary>
    /// One scrolling field element (cloud, spike or score item). The drawn size and the hit box
    /// both divide the texture size by scale.
    /// </summary>
    public class Scenario
    {
        private float vel = 0;
        private float startVel;
        public float scale;
        private float layer;
        private Texture2D texture;
        public Vector2 position;
        private Vector2 origin;
        private Vector2 speed;
        private Rectangle rect;
        private float angle = 0;
        public int w;
        public int h;
        private int startX;
        private bool stati = false;
        private bool collidable;
        private bool collectable = false;
        private Random random = new Random();

        public Scenario(Texture2D Texture, int sX, int sY, float velx, float scal, float lay, bool collidable_si, bool collectable_si)
        {
            this.texture = Texture;
            this.w = this.texture.Width;
            this.h = this.texture.Height;
            // Origin is in texture pixels, so with scale 5 the visible shift is not half of the
            // drawn rectangle.
            origin = new Vector2(w / 2, h / 2);
            position = new Vector2(sX, sY);
            scale = scal;
            layer = lay;
            speed = Vector2.Zero;
            this.startVel = velx;
            // The global speed is added so every element scrolls faster or slower together with
            // the player's speed changes.
            this.vel = this.startVel + Game1.vel;

            this.startX = sX;
            this.collidable = collidable_si;
            this.collectable = collectable_si;
        }
        public void Update()
        {
            if (this.collidable== true)
            {
                if (Game1.collision(this) == true)
                {
                    Game1.square.dead = true;
                }
            }
            if (this.collectable == true)
            {
                if (Game1.collision(this) == true)
                {
                    // Runs on every frame the square overlaps the item, adding 0 or 1 each time,
                    // so one pass can add several points.
                    Game1.score += random.Next(2);
                    //quando tocco l'oggetto si aggiunge al mio punteggio un numero casuale fra 0 e 1
                }
            }
            //movimento - collisione
            //quando l'oggetto entra in collisione col quadrato e è un gruppo di spikes, il gioco finisce - si setta su "dead" il Square

            if (stati == false) //se   attributo "stati"  è "false"
            {
                // True only once the whole drawn width has left the screen, for example a
                // 100-pixel texture at scale 5 after X < -20.
                if (position.X + (int)(w / scale) < 0)  //se toccato il limite sinistro dello schermo,  con la largehzza dell'oggetto  
                {
                    if (this.collidable == true)
                    {
                        // A passed spike is parked off screen and frozen by stati, so it adds to
                        // the progress exactly once.
                        position.X = -600;
                        stati = true;
                        // Each spike passed adds 5, so 20 spikes reach the 100 that ends the run
                        // as a win.
                        Game1.perc = Game1.perc + 5;

                    }
                    else
                    {
                        // Background places every cloud at 1280 or more, so clouds and score items
                        // take the else branch and wrap back to their start.
                        if (startX < 800)
                        {
                            position.X = -500;
                            stati = true;
                        }
                        else
                            position.X = startX + (int)(w / scale);
                    }
                }
                // Recomputed every frame because Game1.vel can change while the item is moving.
                vel = startVel + Game1.vel;

                position.X -= vel;//sposta l'oggetto nello spazio di gioco con "velocità"
            }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            rect = new Rectangle((int)position.X, (int)position.Y, (int)(w / scale), (int)(h / scale));
            spriteBatch.Draw(texture, rect, null, Color.White, angle, origin, SpriteEffects.None, layer);
        }
    }
}
