using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        protected override void Draw(GameTime gameTime)
        {
            GraphicsDevice.Clear(Color.Black);

            // The particle systems are components: base.Draw draws them over the scene, under
            // the 2D screen.
            base.Draw(gameTime);
            DrawScreen();
        }
    }
}
