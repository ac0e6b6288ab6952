using UnityForms;

/// <summary>
/// The game-rating notice shown at login; the patch stage closes it when the download starts.
/// </summary>
public class LoginRating : Form
{
}
