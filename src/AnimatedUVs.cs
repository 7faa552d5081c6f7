/*
 * Scrolls a UITexture's material texture offset at uvAnimationRate units per second, accumulated
 * each LateUpdate.
 */
using UnityEngine;

public class AnimatedUVs : MonoBehaviour
{
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2( 1.0f, 0.0f );
	public string textureName = "_MainTex";
	
	Vector2 uvOffset = Vector2.zero;
	Material mat;
	
	void Start()
	{
		mat = gameObject.GetComponent<UITexture>().material;
	}

	void LateUpdate() 
	{
		// The offset never wraps; at rate (1,0) it reaches x = 2 after two seconds.
		uvOffset += ( uvAnimationRate * Time.deltaTime );

		mat.SetTextureOffset( textureName, uvOffset );
	}
}
