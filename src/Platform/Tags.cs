/*
 * Tag names for CompareTag checks; each string must match a tag defined in the Unity project
 * exactly, because comparing against an undefined tag raises an error.
 */
namespace Platform
{
    public class Tags
    {
        public const string Item = "ItemGame";
        public const string GateItem = "GateItem";
        public const string Trap = "Trap";
        public const string Enemy = "Enemy";
        public const string Finish = "Finish";
        public const string Out = "Out";
        public const string Touch = "Touch";
        public const string EnemyHead = "EnemyHead";
        public const string Player = "Player";
        public const string BrickPlatform = "BrickPlatform";
        public const string Lever = "Lever";
    }
}
