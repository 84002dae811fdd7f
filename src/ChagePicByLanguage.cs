/*
 * Picks one of two sprites at start by the device's system language: any of the three Chinese
 * settings gets chineseSpirte, every other language gets englishSprite. The sprite goes on an
 * Image if the object has one, else on a SpriteRenderer; with neither, nothing changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChagePicByLanguage : MonoBehaviour {

    public Sprite chineseSpirte;

    public Sprite englishSprite;

    private void Start()
    {
        Image im = GetComponent<Image>();
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        if (Application.systemLanguage == SystemLanguage.Chinese || Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.ChineseTraditional)
        {
            if (im != null)
            {
                im.sprite = chineseSpirte;
            }
            else if (sr != null)
            {
                sr.sprite = chineseSpirte;
            }
        }
        else
        {
            if (im != null)
            {
                im.sprite = englishSprite;
            }
            else if (sr != null)
            {
                sr.sprite = englishSprite;
            }
        }
    }
}
