/*
 * Carries a tutorialInfo value as a serialized field, with no methods.
 */
using UnityEngine;

[System.Serializable]
public class TutorialTrigger : MonoBehaviour
{
	public tutorialInfo info;
}
