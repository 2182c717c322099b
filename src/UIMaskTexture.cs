/*
 * Lets a UITexture draw its main texture through a mask with the "Cyclo Mask" shader. Awake sets
 * the shader first, then applies the serialized textures.
 */
using UnityEngine;

[ExecuteInEditMode] 
[RequireComponent(typeof(UITexture))] 
public class UIMaskTexture : MonoBehaviour 
{
	
	[SerializeField]
	Texture mTexture; 
	[SerializeField] 
	Texture mMaskTexture; 

	Material material; 

	void Awake() 
	{ 
		UITexture texture = GetComponent<UITexture>();
		texture.shader = Shader.Find("Cyclo Mask");

		material = texture.material; 

		SetTexture(mTexture); 
		SetMask(mMaskTexture); 
	} 

	public void SetTexture(Texture texture) 
	{ 
		material.mainTexture = texture; 
	} 

	public void SetMask(Texture texture) 
	{ 
		// "_Mask" must match the shader's mask property name.
		material.SetTexture("_Mask", texture); 
	} 
}
