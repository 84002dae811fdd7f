/*
 * Swap puzzle: Start gives each target in moveTars a ClickToMove whose tag is its index. A first
 * click selects and tints a target, clicking it again deselects it, and clicking another in range
 * swaps the two positions and tags. nowOrder is rebuilt after each click and checked against
 * correctOrder when the swap ends; a match with all needed steps recorded disables every target's
 * collider, adds stepsAdd and calls PuzzleSolve.
 */
using DG.Tweening;
using GameContent;
using GameFrame;
using System.Collections.Generic;
using UnityEngine;

public class MoveToOpen : AbstractPuzzleSolved
{
    /// <summary>
    /// Compared with nowOrder, which lists each target's current tag in moveTars order; with three
    /// targets starting as "012", swapping the first and third gives "210".
    /// </summary>
    public string correctOrder;

    [HideInInspector]
    public string nowOrder;
    public List<GameObject> moveTars;
    public float maxDistance = 1000f;
    Transform choosingTar;
    public Color normalColor = Color.white;
    public Color choosingColor = Color.red;
    /// <summary>
    /// False while a swap is moving, and for good once the puzzle is solved; ClickATarget ignores
    /// clicks then.
    /// </summary>
    bool _on = true;

    private void Start()
    {
        for (int i = 0; i < moveTars.Count; i++)
        {
            ClickToMove.AddClickToMove(moveTars[i], this, i.ToString());
        }
    }

    public void ClickATarget(Transform tr)
    {
        if(!_on)
        {
            return;
        }

        //第一次点
        if(choosingTar==null)
        {
            choosingTar = tr;
            tr.GetComponent<SpriteRenderer>().color = choosingColor;
        }
        //再点一次就取消选择
        else if(choosingTar == tr)
        {
            choosingTar = null;
            tr.GetComponent<SpriteRenderer>().color = normalColor;
        }
        else
        {
            // A target farther than maxDistance from the selected one is refused, and the
            // selection stays.
            if(Vector3.Distance(tr.position,choosingTar.position) > maxDistance)
            {
                Debug.Log(Vector3.Distance(tr.position,choosingTar.position)+ " > maxDistance");
                return;
            }

            _on = false;

            Vector3 rawPos1 = tr.position;
            Vector3 rawPos2 = choosingTar.position;
            tr.GetComponent<SpriteRenderer>().color = choosingColor;
            // Both targets move for 0.2 s, but only tr's tween carries the callback that clears
            // the selection, restores colours and checks the order.
            tr.DOMove(rawPos2, 0.2f).OnKill(()=> 
            {
                _on = true;
                choosingTar.GetComponent<SpriteRenderer>().color = normalColor;
                tr.GetComponent<SpriteRenderer>().color = normalColor;
                choosingTar = null;

                if (correctOrder == nowOrder)
                {
                    FinishTrans();
                }

            });
            choosingTar.DOMove(rawPos1, 0.2f);

            // Tags are swapped at once, so UpdateOrders below already sees the new order while the
            // targets are still moving.
            ChangeOrder(choosingTar, tr);
        }

        UpdateOrders();
    }

    void ChangeOrder(Transform t, Transform t2)
    {
        string cache = t.GetComponent<ClickToMove>().order;
        t.GetComponent<ClickToMove>().order = t2.GetComponent<ClickToMove>().order;
        t2.GetComponent<ClickToMove>().order = cache;
        SoundsManager.PlaySound_Key();
    }

    void UpdateOrders()
    {
        nowOrder = string.Empty;
        foreach (var item in moveTars)
        {
            nowOrder += item.GetComponent<ClickToMove>().order;
        }
        Debug.Log(nowOrder);
    }

    //完成
    void FinishTrans()
    {
        // The door sound plays before the step check, so it sounds even when missing steps stop
        // the solve.
        SoundsManager.PlaySound_OpenDoor();
        if (stepsNeed.Count > 0)
        {
            if(!Steps.CheckStep(stepsNeed))
            {
                return;
            }
        }

        for (int i = 0; i < moveTars.Count; i++)
        {
            moveTars[i].GetComponent<Collider2D>().enabled = false;
        }

        if (!string.IsNullOrEmpty(stepsAdd))
        {
            Steps.AddStep(stepsAdd);
        }

        _on = false;

        PuzzleSolve();
    }
}

public class ClickToMove : MonoBehaviour, IClickable
{
    MoveToOpen parent;
    public string order;

    public static void AddClickToMove(GameObject go, MoveToOpen parent, string order)
    {
        go.AddComponent<ClickToMove>().Sets(parent, order);
    }

    public void Sets(MoveToOpen parent, string order)
    {
        this.parent = parent;
        this.order = order;
    }

    public void PressDown(Vector3 inputPosition)
    {
        
    }

    public void Pressing(Vector3 inputPosition)
    {
       
    }

    public void PressUp(Vector3 inputPosition)
    {
        parent.ClickATarget(transform);
        SoundsManager.PlaySound_Key();
    }
}
