/*
 * Solves its puzzle as soon as the object starts, applying the AbstractPuzzleSolved settings it
 * carries.
 */
using UnityEngine;
using GameFrame;

namespace GameContent
{
    public class PuzzleSolvedOnceShow : AbstractPuzzleSolved
    {
        private void Start()
        {
            PuzzleSolve();
        }
    }
}
