/*
 * Builds the scrolling scene once and then drives it each frame. The constructor fills one list
 * with randomly placed clouds, spike obstacles and point pickups as Scenario items. Update
 * advances all of them while the square is alive, and Draw paints them and then the completion and
 * score text. Progress and game over come from the items themselves, which read and write Game1's
 * static state.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Content;

namespace brateRen
{
    public class Background
    {
        /// <summary>
        /// Holds every item in creation order: clouds, then spikes, then pickups. Draw paints them
        /// in that same order.
        /// </summary>
        private List<Scenario> scenario = new List<Scenario>();//lista di oggeti "scenario"
        public Background(ContentManager content)//carichiamo del background gli elementi statici
        {
            //generazione del ciel
            Random rand = new Random();
            int xp = 0;
            float l = .9f;
            // Creates 30 to 39 clouds, since Next(10) gives 0 to 9.
            int pezzi = 30 + rand.Next(10);
            for (int i = 0; i < pezzi; i++)
            {
                int k = rand.Next(5);
                // Each cloud starts off the right edge at x 1280 to 2029 and y 0 to 249. Textures
                // from even cases add 1 to the base speed and the others add 2. Scale 2 halves the
                // drawn size. Clouds are neither collidable nor collectable.
                switch (k)
                {
                    case 0:
                        scenario.Add(new Scenario(content.Load<Texture2D>("cloud_1"), 1280 + rand.Next(750), rand.Next(250), 1, 2, l, false, false));
                        break;
                    case 1:
                        scenario.Add(new Scenario(content.Load<Texture2D>("cloud_2"), 1280 + rand.Next(750), rand.Next(250), 2, 2, l, false, false));
                        break;
                    case 2:
                        scenario.Add(new Scenario(content.Load<Texture2D>("cloud_3"), 1280 + rand.Next(750), rand.Next(250), 1, 2, l, false, false));
                        break;
                    case 3:
                        scenario.Add(new Scenario(content.Load<Texture2D>("cloud_4"), 1280 + rand.Next(750), rand.Next(250), 2, 2, l, false, false));
                        break;
                    case 4:
                        scenario.Add(new Scenario(content.Load<Texture2D>("cloud_5"), 1280 + rand.Next(750), rand.Next(250), 1, 2, l, false, false));
                        break;
                }
                // Each cloud gets a slightly larger layer depth than the one before it, starting
                // from 0.9.
                l = l + .001f;
            }

            //generazione degli spikes
            xp = 1500;
            l = .01f;
            // Creates exactly 100 spikes. Scenario.Update adds 5 to Game1.perc when a spike
            // scrolls off the left, so 100 percent is reached after 20 of them.
            for (int i = 0; i < 100; i++)
            {
                int k = rand.Next(5);
                switch (k)
                {
                    case 0:
                        // Spikes sit at y 406, which is the ground height 423 less 17. They move 5
                        // faster than the base speed and are drawn at one fifth of their texture
                        // size. The true flag makes touching one set the square dead.
                        scenario.Add(new Scenario(content.Load<Texture2D>("spike_1"), xp, 423-17, 5, 5, l, true, false));
                        break;
                    case 1:
                        scenario.Add(new Scenario(content.Load<Texture2D>("spike_2"), xp, 423-17, 5, 5, l, true, false));
                        break;
                    case 2:
                        scenario.Add(new Scenario(content.Load<Texture2D>("spike_3"), xp, 423-17, 5, 5, l, true, false)); 
                        break;
                    case 3:
                        scenario.Add(new Scenario(content.Load<Texture2D>("spike_4"), xp, 423-17, 5, 5, l, true, false));
                        break;
                    case 4:
                        scenario.Add(new Scenario(content.Load<Texture2D>("spike_5"), xp, 423-17, 5, 5, l, true, false));
                        break;
                }
                // Gaps are 1000 to 1999 pixels. For example, with the first spike at 1500, the
                // second lands between 2500 and 3499.
                xp = xp + 1000 + rand.Next(1000);
                l = l + .001f;
            }
            //generazione dei possibili powerups
            xp = 1500;
            l = .01f;
            int j = 0;
            while (j < 100)
            {
                int k = rand.Next(3);
                switch (k)
                {
                    case 0:
                        // All three cases load the same texture, so every pickup looks alike.
                        // Pickups float at y 203, which is 220 above the ground, and the last flag
                        // makes contact add 0 or 1 to the score.
                        scenario.Add(new Scenario(content.Load<Texture2D>("points"), xp, 423-220, 5, 5, l, false, true));
                        break;
                    case 1:
                        scenario.Add(new Scenario(content.Load<Texture2D>("points"), xp, 423-220, 5, 5, l, false, true));
                        break;
                    case 2:
                        scenario.Add(new Scenario(content.Load<Texture2D>("points"), xp, 423-220, 5, 5, l, false, true)); 
                        break;  
                }
                // Pickups are spaced 1000 to 1279 pixels apart, which is tighter than the spikes,
                // so the two rows drift out of step.
                xp = xp + 1000 + rand.Next(280);
                l = l + .001f;
                j++;
            }

        }
        public void Update()
        {
            // Items freeze once the square is dead, unless perc is exactly 100.
            if (Game1.square.dead == false || Game1.perc == 100)//fino a che il Square non cade o finchè non si percorrono tutti i metri 
                foreach (Scenario item in scenario)//per ogni elementi della lista "scenario"
                {
                    item.Update();
                }
        }
        public void Draw(SpriteBatch spriteBatch)
        {
            foreach (Scenario item in scenario)//per ogni elementi della lista "scenario"
            {
                item.Draw(spriteBatch);//disegniamo item
            }

            // disegno la % di completamento del gioco del personaggio
            spriteBatch.DrawString(Game1.text, "Completition ", new Vector2(20, 655), Color.White);
            spriteBatch.DrawString(Game1.text, Game1.perc + "%", new Vector2(20, 675), Color.White);
            
            //disegno lo Score
            spriteBatch.DrawString(Game1.text, "Score ", new Vector2(150, 655), Color.White);
            spriteBatch.DrawString(Game1.text, "" + Game1.score, new Vector2(150, 675), Color.White);
        }
    }
}
