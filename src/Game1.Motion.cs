using System;
using SkinnedModel;

namespace NinjaChop
{
    public partial class Game1 : Microsoft.Xna.Framework.Game
    {
        // Animation frames run at 30 a second. The player shows frames from..to, looping over
        // them (holding when from == to), until the next call; calling the span that is playing
        // already leaves it where it is.
        void MotionPlay(AnimationPlayer player, int from, int to)
        {
            player.PlaySpan(TimeSpan.FromSeconds(from / 30.0), TimeSpan.FromSeconds(to / 30.0));
        }

        bool MotionIf(AnimationPlayer player, int frame)
        {
            return player.CurrentTime >= TimeSpan.FromSeconds(frame / 30.0);
        }

        // A background prop rests on its first frame, and every 600 frames plays its clip
        // through once. bgcount[n] counts the frames of either state.
        void BackGroundMotion(AnimationPlayer player, int n)
        {
            bgcount[n]++;
            if (bgMotion[n] == false)
            {
                MotionPlay(player, 0, 0);
                if (bgcount[n] >= 600)
                {
                    bgcount[n] = 0;
                    bgMotion[n] = true;
                    player.PlaySpan(TimeSpan.Zero, player.CurrentClip.Duration);
                }
            }
            else if (bgcount[n] >= player.CurrentClip.Duration.TotalSeconds * 60)
            {
                bgcount[n] = 0;
                bgMotion[n] = false;
            }
        }
    }
}
