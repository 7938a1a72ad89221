/*
 * Plain holder for a texture with position, rotation, origin and tint, which Game1.disegnatore
 * draws at the texture's own size.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace brateRen
{
    public class Oggetto
    {
        public Texture2D texture = null;

        public Vector2 posizione = Vector2.Zero;
        public float direzione = 0f;
        public float velocità = 0f;

        public Vector2 origine = Vector2.Zero;
        public Color colore = Color.White;
    }
}
