using Microsoft.Xna.Framework;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // Milk sprays from object i each frame while MilkEffectDraw: the special stages have their
        // own system, normal play the one of the overlay level (0 and 1 share the first). Mode Z
        // sprays blood instead (UpdateBloodEffect).
        void UpdateMilkEffect(int i)
        {
            if (ModeZ == true)
            {
                return;
            }
            ParticleSystem milk = milkParticles;
            if (SPmode != 0)
            {
                milk = milkParticles4;
            }
            else if (MilkAnimePutNum == 2)
            {
                milk = milkParticles2;
            }
            else if (MilkAnimePutNum == 3)
            {
                milk = milkParticles3;
            }
            milk.AddParticle(MilkPos[i], Vector3.Zero, FadeCount);
            milk.AddParticle(MilkPos[i], Vector3.Zero, FadeCount);
        }

        // In mode Z the cut objects spray blood, from the same objects the milk would come from.
        void UpdateBloodEffect()
        {
            if (ModeZ == false || MilkEffectDraw == false)
            {
                return;
            }
            for (int i = 0; i < 5; i++)
            {
                if (SPmode != 0 || (MilkPut[i] == true && MilkBreak[i] == false))
                {
                    bloodParticles.AddParticle(MilkPos[i], Vector3.Zero, FadeCount);
                    bloodParticles.AddParticle(MilkPos[i], Vector3.Zero, FadeCount);
                }
            }
        }

        // While smoke is set, dust rises from the box for 30 frames, then smoke clears.
        void UpdateSmokePlume()
        {
            if (smoke == true)
            {
                smokePlumeParticles.AddParticle(BoxPos, Vector3.Zero, FadeCount);
                smokecount++;
                if (smokecount >= 30)
                {
                    smoke = false;
                    smokecount = 0;
                }
            }
        }

        // At the start of a round, puffs come up along the row where the five objects appear
        // (x -4 to 4, on the box) for 40 frames, then comicsmoke clears.
        void UpdateComicSmoke()
        {
            if (comicsmoke == true)
            {
                comicsmokeParticles.AddParticle(new Vector3(random.Next(-4, 5), 7, 10), Vector3.Zero, FadeCount);
                comicsmokecount++;
                if (comicsmokecount >= 40)
                {
                    comicsmoke = false;
                    comicsmokecount = 0;
                }
            }
        }
    }
}
