using UnityEngine;
/// <summary>
/// Runs in the editor too, so layers move while range is dragged.
/// </summary>
[ExecuteInEditMode()]
public class ParallaxChild : MonoBehaviour
{
	public Vector2 Magnitudes; // how much it moves in X, and how much it moves in Y
	public float Distance;
}

[ExecuteInEditMode()]
public class ParallaxManager : MonoBehaviour
{
	[Range(-1f,1f)]
	public float range;
	public System.Collections.Generic.List<ParallaxChild> parallaxLayers = new System.Collections.Generic.List<ParallaxChild>();
	
	void Awake(){
		
	}

	void Update(){
		foreach(ParallaxChild layer in parallaxLayers){
			// Position is range times Magnitudes; for Magnitudes (10, 4) and range 0.5 it is (5,
			// 2, Distance).
			layer.transform.localPosition = new Vector3(layer.Magnitudes.x * range, layer.Magnitudes.y * range, layer.Distance );
		}
	}
}
