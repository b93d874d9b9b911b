/*
 * A scene singleton that holds a font sheet and several SuSprite references, reachable through
 * instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpriteExample : MonoBehaviour
{
    private static SpriteExample _instance;
    public static SpriteExample instance
    {
        get {return _instance;}
    }

    public FontSheetAsset fontSheetAsset;
    public SuSprite spriteToClone;
    public SuSprite MainAtlasSpriteToClone;
    public SuSprite FullPictureSpriteToClone;
    public SuSprite TitleSpriteToClone;
    public SuSprite GachaSpriteToClone;


    void Awake()
    {
        _instance = this;
    }

    /// <summary>
    /// Clearing the field makes instance return null once the object is destroyed.
    /// </summary>
    void OnDestroy()
    {
        _instance = null;
    }

    IEnumerator Start()
    {
        return null;
    }

    void SetUVs(int count)
    {
    }

}
