namespace Assets.Scripts.Enemy
{
    public enum EnemyFaceType
    {
        Normal,
        Happy,
        Sad,
        Hit
    }
}
