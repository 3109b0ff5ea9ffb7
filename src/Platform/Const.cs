namespace Platform
{
    public class Const
    {
        /// <summary>
        /// Bullet count, presumably a full ammo load; not referenced in the code shown.
        /// </summary>
        public const int NumberFullBullet = 10;
        public const string PACKAGE_NAME = "com.lario.mushroom.world";
    }
}
