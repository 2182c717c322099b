/*
 * Shows a photo through a masked material on the attached UITexture. Awake gives it a new material
 * from the Cyclo Mask shader and applies the serialized photo and mask, and SetPhoto and SetMask
 * need that material. SetPlayer uses a cached texture keyed by the player's Mid, or else a default
 * icon chosen by sex, which is replaced when the player's icon finishes downloading.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
[ExecuteInEditMode]
public class UIPhoto : MonoBehaviour
{
    // Material
    [SerializeField]
    private Texture mTexture;
    [SerializeField]
    private Texture mMaskTexture;
    private Material material;
    
    private string cacheId;
    
    private void Awake ()
    {
        UITexture uiTexture = GetComponent<UITexture> ();
        uiTexture.material = new Material (Shader.Find ("Cyclo Mask"));
        material = uiTexture.material;
        SetPhoto (mTexture);
        SetMask (mMaskTexture);
    }
    
    public void SetPhoto (Texture texture)
    {
        material.mainTexture = texture;
    }
    
    public void SetMask (Texture texture)
    {
        material.SetTexture ("_Mask", texture);
    }
    
    public void SetColor (Color color)
    {
        UITexture uiTexture = GetComponent<UITexture> ();
        uiTexture.color = color;
    }
    
    public void SetPlayer (PlayerData player)
    {
        if (player == null) {
            return;
        }
        LoaderManager loaderManager = LoaderManager.Instance;
        Texture2D t2d = loaderManager.Resourse.GetResourse<Texture2D> (player.Mid.ToString ());
        if (t2d != null) {
            mTexture = t2d;
            SetPhoto (mTexture);
        } else {
            mTexture = player.Sex == 1 ? OutResourse.Instance.DefMaleIcon : OutResourse.Instance.DefFemaleIcon;
            SetPhoto (mTexture);
            if (!string.IsNullOrEmpty (player.Icon)) {
                // A successful download is cached under the player's Mid, and that key is kept in
                // cacheId for OnDestroy; a null result keeps the default icon.
                loaderManager.PhpCaller.DownloadImage (player.Icon, delegate(Texture2D texture) {
                    if (texture != null) {
                        cacheId = player.Mid.ToString ();
                        loaderManager.Resourse.AddResourse (cacheId, texture);
                        mTexture = texture;
                        SetPhoto (mTexture);
                    }
                });
            }
        }
    }
    
    private void OnDestroy ()
    {
        // Only a texture this component downloaded is evicted, and never the local player's own
        // photo; the material is destroyed only in that case.
        if (cacheId != null && cacheId != AppController.Instance.Player.Mid.ToString ()) {
            LoaderManager.Instance.Resourse.RemoveResourse (cacheId);
            Destroy (material);
        }
    }
}
