// TEMPORARY compile placeholder: replaced by the real methods in Game1.Flow.cs (delete this file then).
using Microsoft.Xna.Framework;
namespace NinjaChop
{
    public partial class Game1
    {
        float Lerp1(float from, float to, float n) { return to; }
        void InitialData() { }
        void StageSetting() { }
        bool MilkCutMotion(int i) { return true; }
        void UpdateCamera(GameTime gameTime, bool pad) { }
        void UpdateInput() { }
        void SoundPlayer() { }
    }
}
