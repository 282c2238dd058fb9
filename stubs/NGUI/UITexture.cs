// Stand-in for NGUI's UITexture: keeps the texture and alpha that a real one would draw.
using UnityEngine;

public class UITexture : MonoBehaviour
{
	public Texture mainTexture;
	public float alpha = 1f;
}
