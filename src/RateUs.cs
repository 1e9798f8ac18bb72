using UnityEngine;

/// <summary>
/// On the rate dialog's fader: opens the game's store page, which needs the internet.
/// </summary>
public class RateUs : MonoBehaviour
{
	public void init ()
	{
		Application.OpenURL ("market://details?id=" + Application.identifier);
	}
}
