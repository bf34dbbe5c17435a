namespace Assets.Scripts.Player.Bases
{
	public enum PowerUpTypes
	{
		Bomb,
		HealingDye,
		Shrinker,
		UltimateDye
	}
}
