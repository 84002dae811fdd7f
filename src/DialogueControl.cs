/*
 * Plays a scripted conversation over a UI panel, and Set_Order_Contents must supply its lines, a
 * speaker index per line and two objects to reveal or destroy before Start runs. Start records
 * each character's home position, fades the content mask in and shows the first line. Each line
 * slides its speaker to posA or posB and then types its text. Clicks arriving through
 * OnPointerClick either complete the current line at once or advance, and after the last line
 * EndSpeak restores positions, applies the open and close objects and destroys this object.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameFrame;

public class DialogueControl:MonoBehaviour,IPointerClickHandler {
    public List<Transform> characters;
    public Transform contentMask;
    public Transform posA,posB;
    public Text dialogueContent;

    private List<Vector3> rawPositions;
    private List<string> contents ;
    /// <summary>
    /// Parallel to contents: order[i] is the index into characters of whoever speaks line i.
    /// </summary>
    private List<int> order;
    /// <summary>
    /// Character currently away from its home position; NextSpeak walks it back before the next
    /// speaker steps forward.
    /// </summary>
    private int speakingIndex;
    private int dialogueNum;
    /// <summary>
    /// starting and ending block clicks during the fade-in and fade-out; speaking tells a click
    /// whether to finish the current line or move on.
    /// </summary>
    private bool ending,starting,speaking;
    public GameObject open,close;
    /// <summary>
    /// When true, EndSpeak still shows and destroys the open and close objects but writes no states
    /// for them to PlayerPrefs.
    /// </summary>
    private bool notSave;

    private AudioSource au;

    public void Set_Order_Contents(List<string> contents, List<int> order,GameObject open,GameObject close,bool Nsa) {
        this.contents = contents;
        this.order = order;
        this.open = open;
        this.close = close;
        notSave = Nsa;
    }

    void Start() {
        if (contents.Count==0||order.Count==0) {
            Debug.Log("empty string or order");
            return;
        }
        dialogueContent.fontSize = 30;
        dialogueContent.font = Resources.Load<Font>("AaWanWan");

        // Home positions are captured once, indexed like characters, and restored by FinishSpeak
        // and EndSpeak.
        rawPositions = new List<Vector3>();
        for (int i = 0; i < characters.Count; i++) {
            rawPositions.Add(characters[i].position);
        }
        StartSpeak();
        speaking = true;

        au = this.gameObject.AddComponent<AudioSource>();
        au.clip = SoundsManager.instance.speaking;
        au.Play();
        au.loop = true;
    }

    private void StartSpeak() {
        // GameController stays busy from here until EndSpeak, so world clicks are ignored during
        // the whole dialogue.
        GameController.SetBussy();
        speakingIndex = 0;
        dialogueNum = 0;
        Image contentR = contentMask.GetComponent<Image>();
        starting = true;
        // The first line begins in OnKill, which DOTween also runs when a finished tween is
        // auto-killed, so clicks stay blocked for the 0.6 s fade.
        contentR.DOFade(1,0.6f).OnKill(() => {
            Speaking(0);
            starting = false;
        });
    }
    private void Speaking(int contentIndex) {
        speaking = true;
        speakingIndex = order[contentIndex];
        dialogueContent.DOKill();
        dialogueContent.text = string.Empty;
        string content = contents[contentIndex];
  
        // Even speaker indexes stand at posA and odd ones at posB, so order[i] = 3 sends character
        // 3 to posB.
        Transform pos = (order[contentIndex])%2==0?posA:posB;
        dialogueContent.DOKill();
        dialogueContent.text = string.Empty;
        // Typing waits for the move; at 0.1 s per character a 20-character line types in 2 s, then
        // speaking becomes false.
        characters[order[contentIndex]].DOMove(pos.position, 0.4f).OnKill(() => {
            dialogueContent.DOText(content, content.Length * 0.1f).SetEase(Ease.Linear).OnComplete(() => {
                speaking = false;
            });
        });
    }

    private void FinishSpeak() {
        dialogueContent.DOKill();
        // Uses dialogueNum, the line on screen, to jump straight to the final layout: everyone
        // home, the speaker at its slot, the whole text shown.
        speakingIndex = order[dialogueNum];
        for (int i = 0; i < characters.Count; i++) {
            characters[i].DOKill();
            characters[i].position = rawPositions[i];
        } 
        Transform pos = (order[dialogueNum]) % 2 == 0 ? posA : posB;
        characters[order[dialogueNum]].position = pos.position;
        dialogueContent.text = contents[dialogueNum];
        speaking = false;
    }

    private void NextSpeak() {
        dialogueContent.DOKill();
        dialogueContent.text = string.Empty;
        dialogueNum++;
        for (int i = 0; i < characters.Count; i++) {
            characters[i].DOKill();
        }
        // Past the last line the dialogue ends; otherwise the previous speaker walks home and the
        // next line starts when that move is killed or completes.
        if (dialogueNum >= contents.Count) {
            EndSpeak();
        } else { 
            speaking = true;
            characters[speakingIndex].DOMove(rawPositions[speakingIndex], 0.4f).OnKill(() => {
                Speaking(dialogueNum);
            });
        }
    }

    public void EndSpeak() {
        // The open object is shown, the close object destroyed and their states stored as 6 and -6
        // only after the 0.4 s mask fade, and that is also when this object is destroyed.
        au.Stop();
        ending = true;
        dialogueContent.DOKill();
        for (int i = 0; i < characters.Count; i++) {
            characters[i].DOKill();
            characters[i].position = rawPositions[i];
        }
        dialogueContent.gameObject.SetActive(false);

        Image ima = contentMask.GetComponent<Image>();
        Color rawContentColor = ima.color; 
        ima.DOFade(0, 0.4f).OnComplete(() => {
            // The mask colour is put back to its value from before the fade before the mask is
            // deactivated.
            ima.color=rawContentColor;
            ima.gameObject.SetActive(false);
            ending = false;
            if (open!=null) {
                open.SetActive(true);
                if (!notSave) {
                    PlayerPrefs.SetInt(open.name, 6);
                }
            }
            if (close!=null) {
                Destroy(close);
                if (!notSave) {
                    PlayerPrefs.SetInt(close.name, -6);
                }
            }
            Destroy(this.gameObject);
        });
        // Input is released at once, while the fade and the deferred destruction are still
        // running.
        GameController.SetFree();
    }

    public void OnPointerClick(PointerEventData eventData) {
        // Clicks during the fade-in or fade-out do nothing; otherwise an unfinished line is
        // completed and a finished one advances.
        if (!ending&&!starting) {
            if (!speaking) {
                NextSpeak();
            } else {
                FinishSpeak();
            }
        }
    }
}
