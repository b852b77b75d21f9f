namespace NinjaChop
{
    /// <summary>
    /// Held in Game1.projectiles; nothing uses a member of it.
    /// </summary>
    public class Projectile
    {
    }
}
