/*
 * Activates one language variant of an object based on Application.systemLanguage. All assigned
 * variants are deactivated first. Then any Chinese variant selects chinese, Japanese selects
 * japanese, and every other language selects english.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowByLanguage : MonoBehaviour {

    public GameObject chinese;
    public GameObject english;
    public GameObject japanese;

    private void Start() {
        if (chinese != null) {
            chinese.SetActive(false);
        }
        if (english != null) {
            english.SetActive(false);
        }
        if (japanese != null) {
            japanese.SetActive(false);
        }

        SystemLanguage myLanguage;
        myLanguage = Application.systemLanguage;
        // The chosen variant is activated without a null check, so it must be assigned in the
        // inspector.
        if (myLanguage == SystemLanguage.Chinese || 
            myLanguage == SystemLanguage.ChineseSimplified || 
            myLanguage == SystemLanguage.ChineseTraditional) {
            chinese.SetActive(true);
        }
        else if (myLanguage == SystemLanguage.Japanese) {
            japanese.SetActive(true);
        }else {
            english.SetActive(true);
        }
    }

}
