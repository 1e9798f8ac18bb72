/*
 * Keeps one star count that init resets and AddStar raises. Reads are always clamped to the range
 * 1 to 3.
 */
using UnityEngine;

public class ThreeStarManager : MonoBehaviour {

	private static ThreeStarManager instance;
	public static ThreeStarManager Instance
	{
		get
		{
			return instance;
		}
	}
	void Awake()
	{
		instance=this;
	}
	public void init(){
		starCount=0;
	}

	int starCount;
	public void AddStar(){
		starCount= Mathf.Clamp (starCount+1,1,3);
	}

	public int getStars(){
		// After init, the stored 0 reads as 1, and any number of AddStar calls reads as 3 at most.
		return Mathf.Clamp(starCount,1,3);
	}
	
}
