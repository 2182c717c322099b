// Stand-in for NGUI 2.x UITexture: holds only what the game calls. Nothing is drawn.
using UnityEngine;

/// <summary>
/// A widget showing its material's texture. Setting a shader puts it on the material, making one
/// from the shader when there is none yet.
/// </summary>
public class UITexture : UIWidget
{
	[SerializeField] Shader mShader;

	public Shader shader
	{
		get { return mShader; }
		set
		{
			mShader = value;
			if (material == null) material = new Material(value);
			else material.shader = value;
		}
	}
}
