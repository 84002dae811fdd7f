/*
 * Solves its puzzle on start; with onlyOnce it does so only the first time, writing 5 under its
 * name and returning early once that value is found.
 */
using UnityEngine;
using GameFrame;

namespace GameContent
{
    public class ShowHideOnceShow : AbstractPuzzleSolved
    {
        public bool onlyOnce;

        private void Start()
        {
            if (onlyOnce)
            {
                if (PlayerPrefs.GetInt(name) == 5)
                {
                    return;
                }
                else
                {
                    PlayerPrefs.SetInt(name, 5);
                }
            }           
            PuzzleSolve();
        }
    }
}
