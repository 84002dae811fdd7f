/*
 * Runs a rotation lock: each piece in gos turns by rotateAngle per click, and after every turn the
 * pieces' z angles are compared with correctKeys, each within x degrees. A match saves the solve
 * under the lock's name and calls PuzzleSolve. With finishCanRotate the pieces stay turnable and
 * leaving the answer undoes the solve; without it they are locked. A saved solve is restored on
 * start by setting the answer angles, and no click handling is added then.
 */
using UnityEngine;
using System.Collections.Generic;
using GameFrame;

namespace GameContent
{
    public class RotateKeyDoor : AbstractPuzzleSolved
    {
        [SerializeField]
        [Tooltip("旋转的角度")]
        public float rotateAngle;

        public List<GameObject> gos;

        public float[] correctKeys;

        [HideInInspector]
        public float[] nowKeys;

        public float x = 1f;

        public List<GameObject> CloseTars; 
        public List<GameObject> OpenTars;

        public bool finishCanRotate;

        private void Start()
        {
            // 6 under the name marks a saved solve; the pieces snap to correctKeys, so it needs an
            // entry per piece.
            if (PlayerPrefs.GetInt(name) == 6)
            {
                for (int i = 0; i < gos.Count; i++)
                {
                    gos[i].transform.rotation = Quaternion.Euler(new Vector3(0, 0, correctKeys[i]));
                }
                return;
            }
            foreach (var item in gos)
            {
                ClickToRotate.AddClickToRotate(item, rotateAngle, this);
            }
            // nowKeys gets one slot per correct angle, and UpdateNowKeys reads gos by those
            // indexes, so gos needs at least that many pieces.
            nowKeys = new float[correctKeys.Length];
        }

        public void UpdateNowKeys()
        {
            SoundsManager.PlaySound_Key();
            for (int i = 0; i < nowKeys.Length; i++)
            {
                // eulerAngles.z lies in 0 to 360, so a piece turned to -90 reads 270.
                nowKeys[i] = gos[i].transform.rotation.eulerAngles.z;
            }
            OpenDoor();
        }

        /// <summary>
        /// Returns false on a length mismatch; otherwise every pair must lie within x degrees, so
        /// with x 1, 89.5 and 90 match while 88 and 90 do not.
        /// </summary>
        private bool EqualFloat(float[] a, float[] b,float x)
        {
            if (a.Length != b.Length) return false;
            for (int i = 0; i < a.Length; i++)
            {
                // Compared round the circle, so 0 and 359.9 count as equal.
                if (Mathf.Abs(Mathf.DeltaAngle(a[i], b[i])) > x) return false;
            }
            return true;
        }

        private void OpenDoor()
        {
            // A missing required step ends the check before any angle is compared.
            if (stepsNeed.Count>0 && !GameFrame.Steps.CheckStep(stepsNeed))return;
            // An empty correctKeys counts as solved after any turn.
            if (correctKeys.Length > 0 && !EqualFloat(correctKeys, nowKeys,x)) {
                // When pieces can still be turned after a solve, moving away from the answer takes
                // back the step the solve added and the saved solve, so turning back solves again.
                if (finishCanRotate && stepsAdd != string.Empty)
                {
                    GameFrame.Steps.RemoveSteps(stepsAdd);
                    PlayerPrefs.SetInt(name, 0);
                    PlayerPrefs.SetString(name + "Puzzle", string.Empty);
                }
                return;
            }
            if (!finishCanRotate)
            {
                for (int i = 0; i < gos.Count; i++)
                {
                    // With finish set, each piece ignores further presses.
                    gos[i].GetComponent<ClickToRotate>().finish = true;
                }
            }
            PlayerPrefs.SetInt(name, 6);
            PuzzleSolve();
        }
    }
}
