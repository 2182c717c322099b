/*
 * Holds assets assigned in the inspector, such as level and stand-alone config text, default
 * avatars and cue atlases, behind a static Instance that is kept across scene loads.
 */
using UnityEngine;
/**
 *  自己添加，收集资源
 * */

public class OutResourse : MonoBehaviour {

    public TextAsset ResLevelConfig;
    public TextAsset ResStandAloneConfig;
    public Texture DefMaleIcon; //男性头像
    public Texture DefFemaleIcon; //女性的头像
    public Texture DefNoPlayerIcon;
    public Texture DefLineOffIcon_Male; // 男性掉线头像
    public Texture DefLineOffIcon_Female; // 女性掉线头像

    public UIAtlas[] CueIconAtlas;
    public UIAtlas[] CueSpriteAtlas;

    public static OutResourse Instance;

    void Awake() {
        Instance = this;
        Object.DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Returns the first atlas in array order that contains the sprite, or null with a warning when
    /// none does.
    /// </summary>
    public UIAtlas GetCueSpriteByName(string name) {
        foreach (UIAtlas s in CueSpriteAtlas) {
            if (s.GetSprite(name) != null) {
                return s;
            }
        }
        DebugUtils.LogWarning("missing cue sprite resourse:", name);
        return null;
    }

    /// <summary>
    /// Same search over the icon atlases, but returns null without a warning.
    /// </summary>
    public UIAtlas GetCueIconByName(string name) {
        foreach (UIAtlas s in CueIconAtlas) {
            if (s.GetSprite(name) != null) {
                return s;
            }
        }
        return null;
    }
}
