public class ANIMSTATES {

	/// <summary>
	/// Plain int constants, so each value must stay distinct within SOLDIER.
	/// </summary>
	public static class SOLDIER {
		public const int RUNNING = 1;
		public const int FIRE = 2;
		public const int DEATH = 3;
	}
}
