namespace Platform
{
    public class Const
    {
        /// <summary>
        /// Bullet count of a full ammo load; not referenced.
        /// </summary>
        public const int NumberFullBullet = 10;
        public const string PACKAGE_NAME = "com.lario.mushroom.world";
    }
}
