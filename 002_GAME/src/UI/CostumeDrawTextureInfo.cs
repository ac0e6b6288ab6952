using UnityForms;

/// <summary>
/// What a costume portrait is drawn from: the character, its grade and the costume's picture path.
/// </summary>
public class CostumeDrawTextureInfo
{
	public int charKind;

	public int grade = -1;

	public string costumePortraitPath = string.Empty;

	public eCharImageType imageType;
}
