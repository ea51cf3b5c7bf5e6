/*
 * Runs the splash sequence: sets the game language from saved settings, reveals and fades in the
 * splash, shows logo text with a random localized line, then fades out and loads the configured
 * level.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class Logo : MonoBehaviour
{
	public float hold;
	public int level;
	public TextMesh[] text;
	public string[] funText;
	public FadeInOut fader;
	GameMain gameMain;

	public Logo()
	{
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds( 0.2f );
		gameMain = (GameMain) GetComponent( typeof( GameMain ) );
		GameMain.gameLanguage = GetLanguage();
		gameMain.SetLanguage();
		// Timing example: the fade-in starts 3.5 s after Start, the fade-out at 8.5 s and the
		// level loads at 10.5 s.
		yield return new WaitForSeconds( 3.3f );
		fader.transform.renderer.enabled = true;
		( (Light) GameObject.Find( "Directional Light" ).GetComponent( typeof( Light ) ) ).light.enabled = true;
		GameObject.Find( "SplashScreen" ).transform.renderer.enabled = true;
		fader.FadeIn( 0.3f );
		StartCoroutine_Auto( RunText() );
		yield return new WaitForSeconds( 5f );
		fader.FadeOut( 1f );
		yield return new WaitForSeconds( 2f );
		Application.LoadLevel( level );
	}

	public virtual IEnumerator RunText()
	{
		text[ 0 ].renderer.enabled = true;
		text[ 1 ].renderer.enabled = true;
		text[ 2 ].renderer.enabled = true;
		yield return new WaitForSeconds( 0.6f );
		// funText only sets how many choices exist; the shown string comes from ReadLine, for
		// example key logo2.
		int picked = UnityEngine.Random.Range( 0, funText.Length );
		text[ 3 ].text = gameMain.ReadLine( "logo" + picked );
		text[ 3 ].renderer.enabled = true;
	}

	public virtual string GetLanguage()
	{
		string profile = Settings.ReadString( "currentProfile" );
		Debug.Log( "Found currentPlayer from file: " + profile );
		// The language key carries the profile name, so profile 1 reads language1.
		string language = Settings.ReadString( "language" + profile );
		Debug.Log( "GetLanguage From file = " + language );
		if ( language == string.Empty )
		{
			Debug.Log( "No language config found Or First boot." );
			language = "English";
		}
		return language;
	}

	public virtual void Main()
	{
	}
}
