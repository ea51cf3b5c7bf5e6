/*
 * Holds per-level data (level and theme indices, medal thresholds, shared materials) and names the
 * theme.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelSettings : MonoBehaviour
{
	public int thisLevel;
	public int thisTheme;
	public awardValues levelAwards;
	public Material[] sharedMaterials;

	public LevelSettings()
	{
		thisTheme = -1;
	}
	
	public virtual void SetShader( Shader shader )
	{
		gameObject.AddComponent( typeof( MeshRenderer ) );
		for ( int i = 0; i < sharedMaterials.Length; i++ )
		{
			renderer.material = sharedMaterials[ i ];
			renderer.sharedMaterial.shader = shader;
		}
		UnityEngine.Object.Destroy( transform.renderer );
	}

	public virtual string ThemeName()
	{
		// Theme index 0 gives mine and 3 gives bonus, so thisTheme must be set within 0 to 3
		// before this is called.
		UnityScript.Lang.Array themes = new UnityScript.Lang.Array( new object[] { "mine", "industrial", "temple", "bonus" } );
		return (string) themes[ thisTheme ];
	}

	public virtual void Main()
	{
	}
}
