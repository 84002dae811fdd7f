/*
 * Runs a picture-combination lock: each tile in changeTars cycles through pictures when clicked,
 * and the tiles' picture indexes, joined in list order, form a code compared with CorrectKey.
 * Start attaches ClickToChangePic to every tile and to btnSwitch. Without btnSwitch the code is
 * checked after every click; with it, only when the button is pressed. A match plays a sound,
 * records the solve, disables the tiles' colliders and hands over to PuzzleSolve.
 */
using UnityEngine;
using System.Collections.Generic;

namespace GameContent
{
    public class PictureKeyDoor : GameFrame.AbstractPuzzleSolved
    {
        public GameObject btnSwitch;
        public List<GameObject> changeTars;
        public int checkCounts;
        public List<int> picStartNums;
        public List<Sprite> pictures;
        public string CorrectKey;

        private string _nowKey;

        private void Start()
        {
            // Zero means the whole code; otherwise only the first checkCounts characters of both
            // strings are compared.
            if (checkCounts == 0) checkCounts = changeTars.Count;
            for (int i = 0; i < changeTars.Count; i++)
            {
                // picStartNums[i] sets both the starting sprite and the starting index, so it
                // needs an entry per tile and each value must index pictures.
                changeTars[i].AddComponent<ClickToChangePic>().Sets(this, pictures[picStartNums[i]], picStartNums[i]);
            }
            if (btnSwitch != null)
            {
                btnSwitch.name = "SwitchButton";
                btnSwitch.AddComponent<ClickToChangePic>().Sets(this, null,0);
            }
        }

        public void ClickThePicture(ClickToChangePic child)
        {
            // Indexes wrap: with 3 pictures, index 2 goes back to 0.
            child.pictureID++;
            if (child.pictureID >= pictures.Count)
            {
                child.pictureID = 0;
            }
            child.ChangeSprite(pictures[child.pictureID]);
            SoundsManager.PlaySound_Key();
            if (btnSwitch == null)
            {
                TryToOpen();
            }
        }

        public void TryToOpen()
        {
            Debug.Log("InTry");
            if (stepsNeed.Count > 0)
            {
                foreach (var item in stepsNeed)
                {
                    // Any required step not yet reached ends the check with nothing changed.
                    if (!GameFrame.Steps.CheckStep(item)) return;
                }
            }
            Debug.Log("try");
            _nowKey = string.Empty;
            foreach (var item in changeTars)
            {
                // Each index adds its decimal digits, so tiles at 1, 0 and 3 give the key "103".
                _nowKey += item.GetComponent<ClickToChangePic>().pictureID.ToString();
            }
            if (_nowKey.Substring(0, checkCounts) != CorrectKey.Substring(0, checkCounts))
            {
                Debug.Log(_nowKey.Substring(0, checkCounts));
                Debug.Log(CorrectKey.Substring(0, checkCounts));
                return;
            }
            SoundsManager.PlaySound_OpenDoor();
            // The value 5 is written under the door's name and under each tile collider's name.
            PlayerPrefs.SetInt(name, 5);
            foreach (var item in changeTars)
            {
                Collider2D c2d = item.GetComponent<Collider2D>();
                if (c2d != null)
                {
                    c2d.enabled = false;
                    PlayerPrefs.SetInt(c2d.name, 5);
                }
            }
            PuzzleSolve();
        }

    }
}
