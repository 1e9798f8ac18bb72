using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Goes through the loading scene (build index 2), which then loads the scene that was asked for.
/// </summary>
public class LoadingScreenManager : MonoBehaviour
{
	static int sceneToLoad;

	public static void LoadScene (int buildIndex)
	{
		sceneToLoad = buildIndex;
		SceneManager.LoadScene (2);
	}

	void Start ()
	{
		SceneManager.LoadScene (sceneToLoad);
	}
}
