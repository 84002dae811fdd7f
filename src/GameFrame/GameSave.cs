/*
 * Persists progress in PlayerPrefs as one JSON string under GameSaveData0, holding finished step
 * names and the tool bar's tools with their use counts and read names. Awake loads it into the
 * static instance. Start replays the steps through Steps, rebuilds tools through UIManager and
 * reloads the last main scene, or K2/K2 when none is stored. SaveStep, RemoveStep and SaveTools
 * change the data and rewrite the whole string, and OpenHideObjs applies per-object integer states
 * keyed by object name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace GameFrame {
    public class GameSave:MonoBehaviour {
        /// <summary>
        /// Serialized with JsonUtility; the three tool arrays are parallel, one entry per tool.
        /// </summary>
        public class DataForSave {
            public string[] finishSteps;
            public string[] toolsNames;
            public string[] toolsReadName;
            public int[] toolsTimes;
        }

        public static GameSave instance;

        public DataForSave df = new DataForSave();

        void Awake() {
            instance = this;
            // An empty string means nothing was saved, leaving df with null arrays.
            string data = PlayerPrefs.GetString("GameSaveData0");
            if (data!=string.Empty) { 
                instance.df = JsonUtility.FromJson<DataForSave>(data);
            }
        }

        void Start() {
            AddSteps();
            InitTools();
            string savedScene = PlayerPrefs.GetString("SaveScene", string.Empty);
            if (savedScene != string.Empty) {
                string[] folderAndName = savedScene.Split('/');
                // A stored value such as folder/name is split into its two parts for LoadMain.
                GameController.LoadMain(folderAndName[0],folderAndName[1]);
            } else
                GameController.LoadMain("K2","K2");
        }

        void AddSteps() {
            if (instance.df.finishSteps!=null&&instance.df.finishSteps.Length>0) {
                foreach(string s in instance.df.finishSteps) {
                    Steps.AddStep(s);
                }
            }
        }

        void InitTools() {
            if (instance.df.toolsNames!=null) {
                for (int i = 0; i < instance.df.toolsNames.Length; i++) {
                    // Index i is read from all three arrays, which SaveTools writes with equal
                    // lengths.
                    UIManager.InitTool(instance.df.toolsNames[i], instance.df.toolsTimes[i], instance.df.toolsReadName[i]);
                }
            } 
        }

        public void SaveStep(string step) {
            List<string> steps = new List<string>();
            if (instance.df.finishSteps != null && instance.df.finishSteps.Length > 0) {
                foreach (string s in instance.df.finishSteps) {
                    steps.Add(s);
                }
            }
            // Duplicates are skipped, yet the data is written even when nothing changed.
            if (!steps.Contains(step)) { steps.Add(step); }
            instance.df.finishSteps = steps.ToArray();

            SaveDataToJson();
        }

        public void RemoveStep(string str) {
            List<string> steps = new List<string>();
            if (instance.df.finishSteps != null && instance.df.finishSteps.Length > 0) {
                steps.AddRange(instance.df.finishSteps);
            }
            // Writes only when the step was actually present.
            if (steps.Remove(str)) {
                instance.df.finishSteps = steps.ToArray();
                SaveDataToJson();
            }
        }

        public void SaveTools() {
            StartCoroutine(DelaySaveTools());
        }

        IEnumerator DelaySaveTools() {
            // The tool bar is read 0.1 s after the call, capturing the children present at that
            // moment.
            yield return new WaitForSeconds(0.1f);
            List<string> tools = new List<string>();
            List<int> times = new List<int>();
            List<string> readName = new List<string>();
            foreach (Transform tr in UIManager.instance.toolRoot) {
                // Slots whose names contain EmptyTool are left out; every other child is read
                // through its ClickOnTools.
                if (!tr.name.Contains("EmptyTool")) {
                    tools.Add(tr.name);
                    ClickOnTools cot = tr.GetComponent<ClickOnTools>();
                    times.Add(cot.useTimes);
                    readName.Add(cot.readName);
                }
            }

            instance.df.toolsNames = tools.ToArray();
            instance.df.toolsTimes = times.ToArray();
            instance.df.toolsReadName = readName.ToArray();
            SaveDataToJson();
        }

        private void SaveDataToJson() {
            PlayerPrefs.SetString("GameSaveData0", JsonUtility.ToJson(instance.df));
        }

        public static void OpenHideObjs(Transform tr) {
            foreach (Transform itr in tr) {
                // Missing keys read as 0, which matches no state and leaves the object as it is.
                int objState = PlayerPrefs.GetInt(itr.name);
                // -6 deactivates the object and skips its children; 5 disables its 2D collider; 6
                // activates it with a fully opaque sprite; children are visited for any state but
                // -6.
                if (objState == -6) {
                    itr.gameObject.SetActive(false);
                } else {
                    if (objState == 5) {
                        Collider2D col = itr.GetComponent<Collider2D>();
                        if (col!=null) {
                            col.enabled = false;
                        }
                    }else
                    if (objState== 6) {
                        itr.gameObject.SetActive(true);
                        SpriteRenderer sr = itr.GetComponent<SpriteRenderer>();
                        if (sr != null) {
                            sr.color = new Color(sr.color.r, sr.color.g, sr.color.b, 1);
                        }
                    }
                    OpenHideObjs(itr);
                }
            }
        }
    }
}
