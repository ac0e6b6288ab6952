namespace UnityForms
{
	/// <summary>
	/// What one cell of an image view shows: an item (or an empty slot picture) and its count/rank texts.
	/// </summary>
	public class ImageSlot
	{
		public class SLOT_INFO
		{
			public bool _visibleNum;

			public bool _visibleRank;

			public string _num = string.Empty;

			public string _rank = string.Empty;

			public void Set(string num, string rank)
			{
				this._num = num;
				this._rank = rank;
			}
		}

		public SLOT_INFO SlotInfo = new SLOT_INFO();

		public int Index;

		public GAME.ITEM c_oItem;

		public bool c_bEnable;

		public int WindowID;

		public long _solID;

		public string imageStr = string.Empty;

		public int itemunique;

		public int p_nAddEnableSlot;
	}
}
