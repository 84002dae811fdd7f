using UnityEngine;

namespace GameContent {
    /// <summary>
    /// The clock puzzle; SkipPuzzle shows its two rewards when it is skipped.
    /// </summary>
    public class FriendsClock : MonoBehaviour {
        public GameObject reward;
        public GameObject reward2;
    }
}
