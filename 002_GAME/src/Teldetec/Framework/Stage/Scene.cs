namespace Teldetec.Framework.Stage
{
	/// <summary>
	/// The scene the game is in. A stage sets it on entering (ChangeSceneType); the one before stays
	/// in PreScene.
	/// </summary>
	public static class Scene
	{
		// The order matters: StageLobby drops the world scene for any previous scene below LOBBY.
		public enum Type
		{
			NONE = 0,
			SYSTEMCHECK,
			LOGIN,
			STAGE_SELECT_AVATAR,
			TUTORIAL,
			LOBBY,
			MAIN,
			TOWN,
			WORLD,
			WORLDPVP,
			WORLDPVPREADY,
			TOWER,
			MINE,
			KINGSWAR,
			STAGE,
			STAGE_INFO,
			BATCH_SCENE,
			SOLDIERBATCH,
			BABEL_TOWER_BATCH,
			MOVE_GUILDBOSS_MAKEUP,
			NEWEXPLORATION,
			NEWEXPLORATION_BATTLE,
			BATTLE,
			PVP,
			AUTO_BATTLE_SKIP,
			BATTLE_NEWCOLOSSEUM,
			MYTHRAID_BATTLE,
			WEDDING_ROOM,
			// The wedding room's scene, as the room's code names it.
			WEDDING = WEDDING_ROOM,
			MAX
		}

		private static Type s_eCurScene = Type.NONE;
		private static Type s_ePreScene = Type.NONE;

		public static Type CurScene
		{
			get { return s_eCurScene; }
		}

		public static Type PreScene
		{
			get { return s_ePreScene; }
		}

		public static void ChangeSceneType(Type eType)
		{
			s_ePreScene = s_eCurScene;
			s_eCurScene = eType;
		}

		public static bool IsCurScene(Type eType)
		{
			return s_eCurScene == eType;
		}
	}
}
