/*
 * Works as a clickable skip button that solves its linked puzzle in one of two ways. If a stored
 * skip key exists, it solves the puzzle at once. If not, it starts a skip purchase with
 * FinishPuzzle registered as the callback. OnEnable labels the button with the localized skip text
 * and price, then starts a once-per-second visibility check. FinishPuzzle either runs the puzzle's
 * own solve routine or, for the clock puzzle, activates and saves both rewards; it then hides the
 * button and stops the check.
 */
using GameFrame;
using UnityEngine;

namespace GameContent {
    public class SkipPuzzle : MonoBehaviour, IClickable {

        public AbstractPuzzleSolved puzzle;
        public FriendsClock clockpuzzle;
        public void PressDown(Vector3 inputPosition) {
            // GetInt returns 0 for a missing key, so a save that never stored a key goes to the
            // purchase branch.
            if (PlayerPrefs.GetInt("SkipPuzzleKey") >0) {
                FinishPuzzle();
            } else {
                // The callback is registered before BuySkip so the purchase flow has FinishPuzzle
                // to run once the skip is bought.
                PurchaseManager.skipDelegate = new normalDelegate(FinishPuzzle);
                PurchaseManager.BuySkip();
            }
        }

        public void Pressing(Vector3 inputPosition) {}

        public void PressUp(Vector3 inputPosition) {}
        private void OnEnable() {
            gameObject.layer = LayerMask.NameToLayer("Clickable");

            TextMesh m = GetComponentInChildren<TextMesh>();
            if (m != null) {
                m.text = Language.GetSkip() + ":" + PurchaseManager.GetSkipPrice();
                m.fontSize = 40;
            }

            // The first check runs after 0.1 s, then every second until CancelInvoke; because the
            // method is found by its name string, renaming CheckShowUp stops the check without a
            // compile error.
            InvokeRepeating("CheckShowUp", 0.1f,1);
        }

        /// <summary>
        /// Spends a key; a bought skip adds its key just before calling this.
        /// </summary>
        private void FinishPuzzle() { 
            // puzzle takes precedence; clockpuzzle is used only when puzzle is unassigned.
            if (puzzle != null) {
                puzzle.PuzzleSolve();
                PlayerPrefs.SetInt("SkipPuzzleKey", PlayerPrefs.GetInt("SkipPuzzleKey") - 1);
            }else if (clockpuzzle != null) {
                clockpuzzle.reward.SetActive(true);
                clockpuzzle.reward2.SetActive(true);
                // Writes 6 under each reward object's name and under ClockT2 and ClockT3, the same
                // value the shop code compares flags against.
                PlayerPrefs.SetInt(clockpuzzle.reward.name, 6);
                PlayerPrefs.SetInt(clockpuzzle.reward2.name, 6);
                PlayerPrefs.SetInt("ClockT2", 6);
                PlayerPrefs.SetInt("ClockT3", 6);
                PlayerPrefs.SetInt("SkipPuzzleKey", PlayerPrefs.GetInt("SkipPuzzleKey") - 1);
            }
            // Deactivating the object also triggers OnDisable, which cancels the repeating check
            // as well.
            gameObject.SetActive(false);
            CancelInvoke();
        }

        private void CheckShowUp() {
            // Shown and clickable only while the puzzle's steps are met and it is unsolved.
            if (puzzle != null) {
                // Runs only for a linked puzzle, so a clock-puzzle button's visibility is never
                // changed here; any missing required step, or a saved "HasSolved", hides it.
                if ( !Steps.CheckStep(puzzle.stepsNeed) || PlayerPrefs.GetString(puzzle.name + "Puzzle") == "HasSolved") {
                    Renderer[] renderers = GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < renderers.Length; i++) {
                        renderers[i].enabled = false;
                    }
                    // The object itself must carry a Collider2D, otherwise GetComponent returns
                    // null here and in the branch below.
                    GetComponent<Collider2D>().enabled = false;
                }else {
                    Renderer[] renderers = GetComponentsInChildren<Renderer>();
                    for (int i = 0; i < renderers.Length; i++) {
                        renderers[i].enabled = true;
                    }
                    GetComponent<Collider2D>().enabled = true;
                }
            }
        }
        private void OnDisable() {
            CancelInvoke();
        }
    }
}
