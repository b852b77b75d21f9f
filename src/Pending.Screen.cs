// TEMPORARY compile placeholder: replaced by Game1.Screen.cs (delete this file then).
namespace NinjaChop
{
    public partial class Game1
    {
        void DrawScreen() { }
    }
}
