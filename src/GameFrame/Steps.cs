/*
 * Keeps a static, game-wide list of reached progress steps and mirrors each add or remove to
 * GameSave.instance. CheckStep answers either for one step or for every step in a list. ClearSteps
 * empties only the in-memory list and saves nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameFrame {
    public class Steps {
        private static List<string> gameSteps = new List<string>();
        /// <summary>
        /// ToArray hands callers a copy, so they cannot change the stored steps through it.
        /// </summary>
        public static string[] levelSteps{ get{ return gameSteps.ToArray();} }

        public static void AddStep(string str) {
            // Duplicates are ignored, so a step is saved at most once while it stays in the list.
            if (!gameSteps.Contains(str)) {
                gameSteps.Add(str);
                GameSave.instance.SaveStep(str);
                Debug.Log("Save& add: " + str);
            }
        }
        public static bool CheckStep(List<string> strs) {
            // An empty list returns true; every missing step is logged, not just the first.
            bool allReached = true;
            foreach (string step in strs) {
                if (!gameSteps.Contains(step)) {
                    allReached = false;
                    Debug.Log("check: " + step+ "  " + allReached);
                }        
            }
            return allReached;
        }
        public static void ShowSteps() {
            string str = string.Empty;
            foreach (string s in gameSteps) {
                str += "_" + s;
            }
            Debug.Log("All: " + str);
        } 

        public static bool CheckStep(string str) {
            return gameSteps.Contains(str);
        }
        public static void RemoveSteps(string remove) {
            // The removal is saved only when the step was actually present, but it is logged
            // either way.
            if (gameSteps.Remove(remove)) {
                GameSave.instance.RemoveStep(remove);
            }
            Debug.Log("remove: " + remove);
        }

        public static void ClearSteps() {
            gameSteps = new List<string>();
        }
    }
}
