// Stands in for the iTween animation plugin and the IxleRen shader tool. Nothing is drawn here, so
// a shake leaves the object where it was and no shader needs converting.
using UnityEngine;

public static class iTween
{
	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
	}
}

public class IxleRenLogic
{
	private IxleRenLogic()
	{
	}

	/// <summary>Swaps an effect's mobile shaders for the editor's; there are no shaders here.</summary>
	public void SetEditorShaderConvert(ref GameObject effectObject)
	{
	}
}
