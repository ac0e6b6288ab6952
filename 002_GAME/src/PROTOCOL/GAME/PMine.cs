namespace PROTOCOL.GAME
{
	/// <summary>
	/// Field order and byte widths set the message layout; reordering changes what is read.
	/// </summary>
	internal struct GS_MILITARY_REMOVE_ACK
	{
		public byte SolPosType;

		public byte MilitaryUnique;
	}
	internal struct GS_MILITARY_REMOVE_REQ
	{
		public byte MilitaryUnique;
	}
}
