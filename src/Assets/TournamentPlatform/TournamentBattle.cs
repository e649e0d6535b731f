namespace Assets.TournamentPlatform
{
	/// <summary>
	/// One stage of the story tournament, from the stage table: its arena (1 bronze, 2 silver,
	/// 3 gold), the player's allies, the enemies and their level, and its pay.
	/// </summary>
	public class TournamentBattle
	{
		// arena, allies, enemies, enemy level, gold for the win, gold per frag
		private static readonly int[,] _stages =
		{
			{ 1, 0, 1, 1, 40, 10 }, { 1, 0, 2, 1, 50, 10 }, { 1, 1, 2, 2, 60, 10 }, { 1, 0, 2, 2, 70, 10 },
			{ 1, 1, 3, 2, 80, 10 }, { 1, 0, 3, 3, 90, 10 }, { 1, 1, 3, 3, 100, 10 }, { 1, 1, 4, 3, 120, 10 },
			{ 2, 0, 2, 3, 150, 25 }, { 2, 1, 3, 3, 170, 25 }, { 2, 0, 3, 4, 190, 25 }, { 2, 1, 4, 4, 210, 25 },
			{ 2, 0, 3, 5, 230, 25 }, { 2, 1, 4, 5, 250, 25 }, { 2, 2, 5, 5, 280, 25 }, { 2, 1, 4, 6, 320, 25 },
			{ 3, 0, 3, 5, 400, 60 }, { 3, 1, 4, 5, 440, 60 }, { 3, 0, 3, 6, 480, 60 }, { 3, 1, 4, 6, 520, 60 },
			{ 3, 2, 5, 6, 560, 60 }, { 3, 1, 4, 7, 600, 60 }, { 3, 2, 5, 7, 650, 60 }, { 3, 2, 6, 7, 700, 60 }
		};

		private int _row;

		/// <summary>
		/// The stage at the index (0 is the first); past the last stage the last one repeats.
		/// </summary>
		public TournamentBattle(int index)
		{
			_row = index < 0 ? 0 : (index >= _stages.GetLength(0) ? _stages.GetLength(0) - 1 : index);
		}

		public int ArenaNum
		{
			get { return _stages[_row, 0]; }
		}

		public int AlliesCount
		{
			get { return _stages[_row, 1]; }
		}

		public int EnemiesCount
		{
			get { return _stages[_row, 2]; }
		}

		public int EnemyLevel
		{
			get { return _stages[_row, 3]; }
		}

		public int GoldForWin
		{
			get { return _stages[_row, 4]; }
		}

		public int GoldPerFrag
		{
			get { return _stages[_row, 5]; }
		}
	}
}
