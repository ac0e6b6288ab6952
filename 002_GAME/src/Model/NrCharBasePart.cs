using System.Runtime.InteropServices;

/// <summary>
/// The body parts a character is drawn with (face, hair, body...), by part unique. Also a wire
/// record inside the character shape packets.
/// </summary>
public class NrCharBasePart
{
	public const int MAX_BASEPART = 4;

	[MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_BASEPART)]
	public int[] m_nPartUnique = new int[MAX_BASEPART];

	public void Init()
	{
		for (int i = 0; i < MAX_BASEPART; i++)
			m_nPartUnique[i] = 0;
	}

	public void SetData(NrCharBasePart kPart)
	{
		for (int i = 0; i < MAX_BASEPART; i++)
			m_nPartUnique[i] = kPart.m_nPartUnique[i];
	}
}
