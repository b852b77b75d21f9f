/*
 * Keeps a fixed-size pool of particles, launches each one with a random spread added to a caller's
 * velocity, moves them under gravity, and draws each as a textured square facing the camera.
 * LoadContent sizes the particle, vertex and index arrays from the settings fields, so a subclass
 * must set those in its constructor, before the component loads content. Live particles fill slots
 * 0 to Count-1. Update closes gaps by moving the last live particle into a dead one's slot, and
 * Draw rebuilds vertices for those slots only. SetCamera supplies the matrices Draw uses; until it
 * is called, both are Identity.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace NinjaChop
{
    // A bounded set of particles drawn as camera-facing textured quads with a BasicEffect. Each
    // system below only sets the settings fields in its constructor.
    public class ParticleSystem : DrawableGameComponent
    {
        /// <summary>
        /// Age counts seconds since emission; Alpha is the opacity fixed at emission, before the
        /// lifetime fade in Draw is applied.
        /// </summary>
        struct Particle
        {
            public Vector3 Position;
            public Vector3 Velocity;
            public float Age;
            public float Alpha;
        }

        // Settings: texture, how many may live at once, lifetime in seconds, random launch speed
        // (sideways in any direction and upward), gravity, size at birth and death, tint.
        protected string textureName;
        protected int maxParticles;
        protected float duration;
        protected float minHorizontalVelocity, maxHorizontalVelocity;
        protected float minVerticalVelocity, maxVerticalVelocity;
        protected Vector3 gravity;
        protected float startSize, endSize;
        protected Color color;

        /// <summary>
        /// Static, so every system instance draws from one shared random sequence.
        /// </summary>
        static Random random = new Random();
        ContentManager content;
        Texture2D texture;
        BasicEffect effect;
        Particle[] particles;
        VertexPositionColorTexture[] vertices;
        short[] indices;
        Matrix view = Matrix.Identity;
        Matrix projection = Matrix.Identity;

        /// <summary>
        /// The number of live particles, held in particles[0..Count-1]; Draw sends exactly Count
        /// quads.
        /// </summary>
        public int Count { get; private set; }

        /// <summary>
        /// Stores only the content manager; the texture and arrays wait for LoadContent, by which
        /// time the subclass constructor has set the settings.
        /// </summary>
        public ParticleSystem(Game game, ContentManager content) : base(game)
        {
            this.content = content;
        }

        protected override void LoadContent()
        {
            texture = content.Load<Texture2D>(textureName);
            effect = new BasicEffect(GraphicsDevice);
            effect.TextureEnabled = true;
            effect.VertexColorEnabled = true;
            effect.Texture = texture;
            // Each slot has four vertices and six indices; indices are shorts, so the highest
            // vertex number, maxParticles*4-1, must stay under 32768.
            particles = new Particle[maxParticles];
            vertices = new VertexPositionColorTexture[maxParticles * 4];
            indices = new short[maxParticles * 6];
            // Texture coordinates and indices never change, so they are set once here; the corners
            // run top-left, top-right, bottom-right, bottom-left, and the two triangles are 0-1-2
            // and 0-2-3.
            for (int i = 0; i < maxParticles; i++)
            {
                vertices[i * 4 + 0].TextureCoordinate = new Vector2(0, 0);
                vertices[i * 4 + 1].TextureCoordinate = new Vector2(1, 0);
                vertices[i * 4 + 2].TextureCoordinate = new Vector2(1, 1);
                vertices[i * 4 + 3].TextureCoordinate = new Vector2(0, 1);
                indices[i * 6 + 0] = (short)(i * 4 + 0);
                indices[i * 6 + 1] = (short)(i * 4 + 1);
                indices[i * 6 + 2] = (short)(i * 4 + 2);
                indices[i * 6 + 3] = (short)(i * 4 + 0);
                indices[i * 6 + 4] = (short)(i * 4 + 2);
                indices[i * 6 + 5] = (short)(i * 4 + 3);
            }
        }

        public void SetCamera(Matrix view, Matrix projection)
        {
            this.view = view;
            this.projection = projection;
        }

        // fade is the screen fade at emission (FadeCount: 1 = fully faded, 0 = clear); the
        // particle is as faded as the screen was then, so its opacity is 1 - fade for its life.
        public void AddParticle(Vector3 position, Vector3 velocity, float fade)
        {
            // When the pool is full, the new particle is dropped and no old one is replaced.
            if (Count == maxParticles)
            {
                return;
            }
            // The sideways push points at a random angle in the X-Z plane with a random length
            // between the horizontal bounds; angle 0 and length 4 add (4, vertical, 0) to the
            // given velocity.
            float angle = (float)(random.NextDouble() * MathHelper.TwoPi);
            float horizontal = MathHelper.Lerp(minHorizontalVelocity, maxHorizontalVelocity, (float)random.NextDouble());
            float vertical = MathHelper.Lerp(minVerticalVelocity, maxVerticalVelocity, (float)random.NextDouble());
            particles[Count].Position = position;
            particles[Count].Velocity = velocity + new Vector3((float)Math.Cos(angle) * horizontal, vertical, (float)Math.Sin(angle) * horizontal);
            particles[Count].Age = 0;
            // For example, fade 0.25 gives Alpha 0.75.
            particles[Count].Alpha = 1 - fade;
            Count++;
        }

        public override void Update(GameTime gameTime)
        {
            float dt = (float)gameTime.ElapsedGameTime.TotalSeconds;
            int i = 0;
            while (i < Count)
            {
                // Aging comes first, so a particle that reaches duration this frame is removed
                // before it moves.
                particles[i].Age += dt;
                if (particles[i].Age >= duration)
                {
                    // The dead particle's slot takes the last live one.
                    Count--;
                    particles[i] = particles[Count];
                    // No i++ here: the slot now holds the particle moved from the end, which has
                    // not been aged this frame and must be checked in turn.
                    continue;
                }
                // Velocity is updated before position, so this frame's gravity already affects
                // this frame's step.
                particles[i].Velocity += gravity * dt;
                particles[i].Position += particles[i].Velocity * dt;
                i++;
            }
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            if (Count == 0)
            {
                return;
            }
            // The inverse of the view is the camera's world matrix; its Right and Up are the
            // screen axes in world space, so corners built from them keep each square facing the
            // camera.
            Matrix camera = Matrix.Invert(view);
            for (int i = 0; i < Count; i++)
            {
                // t runs from 0 at birth toward 1 at death; a blood drop at t 0.5 is Lerp(0.5,
                // 1.0, 0.5) = 0.75 wide, so half is 0.375.
                float t = particles[i].Age / duration;
                float half = MathHelper.Lerp(startSize, endSize, t) / 2;
                Vector3 right = camera.Right * half;
                Vector3 up = camera.Up * half;
                // Multiplying the Color scales all four channels, so the tint darkens as it fades,
                // matching alpha blending; Alpha 0.75 at t 0.5 leaves 0.375 of full strength.
                Color c = color * (particles[i].Alpha * (1 - t));
                vertices[i * 4 + 0].Position = particles[i].Position - right + up;
                vertices[i * 4 + 1].Position = particles[i].Position + right + up;
                vertices[i * 4 + 2].Position = particles[i].Position + right - up;
                vertices[i * 4 + 3].Position = particles[i].Position - right - up;
                for (int k = 0; k < 4; k++)
                {
                    vertices[i * 4 + k].Color = c;
                }
            }
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            // Depth already drawn is tested but not written, so particles can be hidden by scenery
            // without hiding each other.
            GraphicsDevice.DepthStencilState = DepthStencilState.DepthRead;
            // With no culling, the winding order of the corners does not matter.
            GraphicsDevice.RasterizerState = RasterizerState.CullNone;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;
            effect.View = view;
            effect.Projection = projection;
            effect.CurrentTechnique.Passes[0].Apply();
            // Only the first Count quads go to the device: Count*4 vertices and Count*2 triangles.
            GraphicsDevice.DrawUserIndexedPrimitives(PrimitiveType.TriangleList, vertices, 0, Count * 4, indices, 0, Count * 2);
        }
    }

    // Dark red drops thrown up and out of a cut in mode Z, falling back under gravity.
    public class BloodParticleSystem : ParticleSystem
    {
        /// <summary>
        /// With an upward speed of at most 12 against gravity 20, a drop climbs for at most 0.6 s,
        /// half its 1.2 s life, before falling.
        /// </summary>
        public BloodParticleSystem(Game game, ContentManager content) : base(game, content)
        {
            textureName = "particle/blood";
            maxParticles = 1000;
            duration = 1.2f;
            minHorizontalVelocity = 2; maxHorizontalVelocity = 6;
            minVerticalVelocity = 4; maxVerticalVelocity = 12;
            gravity = new Vector3(0, -20, 0);
            startSize = 0.5f; endSize = 1.0f;
            color = new Color(150, 0, 0);
        }
    }

    // Milk spray at a cut, overlay level 0 and 1: small white drops.
    public class MilkParticleSystem : ParticleSystem
    {
        /// <summary>
        /// An upward speed of 3 to 8 against gravity 20 peaks after 0.15 to 0.4 s, well inside the
        /// 1.0 s life.
        /// </summary>
        public MilkParticleSystem(Game game, ContentManager content) : base(game, content)
        {
            textureName = "particle/milk";
            maxParticles = 1000;
            duration = 1.0f;
            minHorizontalVelocity = 1; maxHorizontalVelocity = 4;
            minVerticalVelocity = 3; maxVerticalVelocity = 8;
            gravity = new Vector3(0, -20, 0);
            startSize = 0.4f; endSize = 0.8f;
            color = new Color(255, 255, 245);
        }
    }

    // Milk spray at overlay level 2: more force, bigger drops.
    public class MilkParticleSystem2 : ParticleSystem
    {
        /// <summary>
        /// The peak comes after 0.25 to 0.5 s, while each drop grows from 0.6 to 1.3 over 1.2 s.
        /// </summary>
        public MilkParticleSystem2(Game game, ContentManager content) : base(game, content)
        {
            textureName = "particle/milk";
            maxParticles = 1000;
            duration = 1.2f;
            minHorizontalVelocity = 2; maxHorizontalVelocity = 6;
            minVerticalVelocity = 5; maxVerticalVelocity = 10;
            gravity = new Vector3(0, -20, 0);
            startSize = 0.6f; endSize = 1.3f;
            color = new Color(255, 255, 240);
        }
    }

    // Milk spray at overlay level 3: the strongest normal-play spray.
    public class MilkParticleSystem3 : ParticleSystem
    {
        /// <summary>
        /// Upward speeds of 6 to 12 peak after 0.3 to 0.6 s of the 1.4 s life.
        /// </summary>
        public MilkParticleSystem3(Game game, ContentManager content) : base(game, content)
        {
            textureName = "particle/milk";
            maxParticles = 1000;
            duration = 1.4f;
            minHorizontalVelocity = 3; maxHorizontalVelocity = 8;
            minVerticalVelocity = 6; maxVerticalVelocity = 12;
            gravity = new Vector3(0, -20, 0);
            startSize = 0.8f; endSize = 1.8f;
            color = new Color(255, 255, 235);
        }
    }

    // Milk spray in the special stages: a wide, high burst from every object.
    public class MilkParticleSystem4 : ParticleSystem
    {
        /// <summary>
        /// The largest pool here: 1500 slots use vertex numbers up to 5999, which fits the short
        /// indices.
        /// </summary>
        public MilkParticleSystem4(Game game, ContentManager content) : base(game, content)
        {
            textureName = "particle/milk";
            maxParticles = 1500;
            duration = 1.6f;
            minHorizontalVelocity = 4; maxHorizontalVelocity = 10;
            minVerticalVelocity = 8; maxVerticalVelocity = 16;
            gravity = new Vector3(0, -20, 0);
            startSize = 1.0f; endSize = 2.2f;
            color = new Color(255, 255, 255);
        }
    }

    // Dust kicked up where things land: spreads low and slowly, swells and thins out.
    public class SmokePlumeParticleSystem : ParticleSystem
    {
        /// <summary>
        /// With zero gravity, a puff drifts in a straight line; at up to 2 units per second upward
        /// over 1.5 s, it rises at most 3 beyond the caller's velocity while growing from 1.5 to 6.
        /// </summary>
        public SmokePlumeParticleSystem(Game game, ContentManager content) : base(game, content)
        {
            textureName = "particle/smoke";
            maxParticles = 600;
            duration = 1.5f;
            minHorizontalVelocity = 1; maxHorizontalVelocity = 4;
            minVerticalVelocity = 0.5f; maxVerticalVelocity = 2;
            gravity = Vector3.Zero;
            startSize = 1.5f; endSize = 6;
            color = new Color(200, 185, 160);
        }
    }

    // Cartoon puffs at the start of a round: white, quick, swelling.
    public class ComicSmokeParticleSystem : ParticleSystem
    {
        /// <summary>
        /// Zero gravity and a 0.8 s life; the size grows from 2 to 5, which is 3.75 per second.
        /// </summary>
        public ComicSmokeParticleSystem(Game game, ContentManager content) : base(game, content)
        {
            textureName = "particle/smoke";
            maxParticles = 400;
            duration = 0.8f;
            minHorizontalVelocity = 2; maxHorizontalVelocity = 5;
            minVerticalVelocity = 0; maxVerticalVelocity = 2;
            gravity = Vector3.Zero;
            startSize = 2; endSize = 5;
            color = new Color(240, 240, 240);
        }
    }
}
