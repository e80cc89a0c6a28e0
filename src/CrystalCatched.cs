/*
 * Shows whether a level objective is already completed by picking one of two materials at start,
 * and loops a movie texture that pauses while the level is paused.
 */
using UnityEngine;

public class CrystalCatched : MonoBehaviour 
{
	public Material unCatchedMaterial;
	public Material catchedMaterial;
	public MovieTexture texture;
	
	public int objetive;
	
	private Level level;
	private Renderer render;
	
	// Use this for initialization
	void Start () 
	{
		render = renderer;
		level = FindObjectOfType<Level>();
		
		if(UserData.IsObjetiveCompleted(level.WorldNumber,  level.LevelNumber , objetive))
		{
			render.material = catchedMaterial;
		}
		else
		{
			render.material = unCatchedMaterial;
		}
		
		//Start Movie
		texture.loop = true;
		texture.Play();
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Checked every frame; Play is called only when the movie is not playing, so it resumes
		// once the level unpauses.
		if(level.IsPaused)
		{
			texture.Pause();
		}
		else
		{
			if(!texture.isPlaying)
			{
				texture.Play();
			}
		}
	}
}
