/*
 * Runs the camera's rendered image through bloomMaterial with one full-screen blit each frame.
 */
using UnityEngine;

public class BloomShader : MonoBehaviour {

	public Material bloomMaterial;
	void Start () {
	
	}

	void OnRenderImage( RenderTexture source, RenderTexture destination ){
		Graphics.Blit( source, destination, bloomMaterial );
	}

	void Update () {
	
	}
}
