using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        protected override void Draw(GameTime gameTime)
        {
            // The 2D screen's SpriteBatch leaves its own states: put back the 3D ones.
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
            GraphicsDevice.Clear(Color.Black);

            DrawScene();

            // The particle systems are components: base.Draw draws them over the scene, under
            // the 2D screen, with the scene's camera.
            bloodParticles.SetCamera(View, Projection);
            milkParticles.SetCamera(View, Projection);
            milkParticles2.SetCamera(View, Projection);
            milkParticles3.SetCamera(View, Projection);
            milkParticles4.SetCamera(View, Projection);
            smokePlumeParticles.SetCamera(View, Projection);
            comicsmokeParticles.SetCamera(View, Projection);
            base.Draw(gameTime);
            DrawScreen();
        }
    }
}
