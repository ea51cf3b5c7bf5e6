/*
 * Shows a loading screen that survives scene loads; when first started in the MainMenu scene it
 * picks one random index and shows the matching tip text and picture.
 */
using System;
using System.IO;
using UnityEngine;

[Serializable]
public class LoadingScreens : MonoBehaviour
{
	public string[] tips;
	public TextMesh textDisplay;
	public Material[] pictures;
	public Transform showPicture;
	UnityEngine.Random myRnd;
	public TextReader textReader;

	public LoadingScreens()
	{
	}

	public virtual void Start()
	{
		UnityEngine.Object.DontDestroyOnLoad( gameObject );
		if ( Application.loadedLevelName == "MainMenu" )
		{
			UnityEngine.Random.seed = (int) DateTime.Now.Ticks;
			int tipIndex = UnityEngine.Random.Range( 0, tips.Length );
			string line = ( (GameMain) GameObject.Find( "SYSTEM" ).GetComponent( typeof( GameMain ) ) ).ReadLine( "load" + tipIndex );
			// An empty localized line, for example for key load2, falls back to tips[2]; pictures
			// needs an entry for every tip index.
			if ( line == string.Empty )
			{
				textDisplay.text = tips[ tipIndex ];
			}
			else
			{
				textDisplay.text = line;
			}
			showPicture.renderer.material = pictures[ tipIndex ];
		}
	}

	public virtual void Main()
	{
	}
}
