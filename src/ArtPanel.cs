/*
 * Saves the panel's starting position. When its Exit tween finishes, it moves the panel back there
 * and rewinds both tweens so that Enter can play again.
 */
using UnityEngine;

public class ArtPanel : MonoBehaviour
{
		private Vector3 startPosition;
	
		public TweenPosition Enter;
		public TweenPosition Exit;

		// Use this for initialization
		void Awake ()
		{
				startPosition = transform.position;

				if (Enter != null && Exit != null)
				{
					Exit.AddOnFinished(delegate()
					{
						transform.position = startPosition;
						Exit.ResetToBeginning();
						Enter.ResetToBeginning();
					});
				}
				else
				{
						Debug.LogWarning("Enter or Exit Tween missing from ArtPanel: " + name);
				}
		}
}
