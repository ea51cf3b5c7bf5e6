// Stand-in for the ad service (a third-party plug-in the game hands ad events to): a plain
// component with the one message the game sends. It shows nothing; it only logs.
using UnityEngine;

public class AdServer : MonoBehaviour
{
	public void showAdd(int type)
	{
		Debug.Log("AdServer.showAdd " + type);
	}
}
