/*
 * Declares an empty MonoBehaviour component with no fields or per-frame logic.
 */
using UnityEngine;

public class FacebookLikeSceneBehaviour : MonoBehaviour
{
	public FacebookLikeSceneBehaviour ()
	{
	}
}
