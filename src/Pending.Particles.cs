// TEMPORARY compile placeholder: replaced by ParticleSystem.cs and Game1.Particles.cs (delete this file then).
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
namespace NinjaChop
{
    public partial class Game1
    {
        void UpdateMilkEffect(int i) { }
        void UpdateWaterEffect() { }
        void UpdateSmokePlume() { }
        void UpdateComicSmoke() { }
    }
    public class ParticleSystem : DrawableGameComponent
    {
        public ParticleSystem(Game game, ContentManager content) : base(game) { }
        public void AddParticle(Vector3 position, Vector3 velocity, float fade) { }
        public void SetCamera(Matrix view, Matrix projection) { }
    }
    public class BloodParticleSystem : ParticleSystem { public BloodParticleSystem(Game g, ContentManager c) : base(g, c) { } }
    public class MilkParticleSystem : ParticleSystem { public MilkParticleSystem(Game g, ContentManager c) : base(g, c) { } }
    public class MilkParticleSystem2 : ParticleSystem { public MilkParticleSystem2(Game g, ContentManager c) : base(g, c) { } }
    public class MilkParticleSystem3 : ParticleSystem { public MilkParticleSystem3(Game g, ContentManager c) : base(g, c) { } }
    public class MilkParticleSystem4 : ParticleSystem { public MilkParticleSystem4(Game g, ContentManager c) : base(g, c) { } }
    public class SmokePlumeParticleSystem : ParticleSystem { public SmokePlumeParticleSystem(Game g, ContentManager c) : base(g, c) { } }
    public class ComicSmokeParticleSystem : ParticleSystem { public ComicSmokeParticleSystem(Game g, ContentManager c) : base(g, c) { } }
}
