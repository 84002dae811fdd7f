/*
 * Runs a nine-tile sprite rotation puzzle. Start gives each of six bar objects a TurnClick whose
 * action cycles three sprites in imas by one step. Every move ends by checking all nine sprite
 * names against one fixed target order, and a match calls the base PuzzleSolve. The l bars cycle
 * indices 0-1-2, 3-4-5 and 6-7-8, and the u bars cycle 0-3-6, 1-4-7 and 2-5-8, so imas needs nine
 * renderers in that layout.
 */
using UnityEngine;
using GameFrame;

public class A2panelTurn : AbstractPuzzleSolved
{
    /// <summary>
    /// 三部分竖着拉条的方法
    /// </summary>
    public GameObject l1, l2, l3;

    /// <summary>
    /// 三部分横着拉条的方法
    /// </summary>
    public GameObject u1, u2, u3;

    public SpriteRenderer[] imas;

    private void Start()
    {
        l1.AddComponent<TurnClick>().ac = ChangeImaVer1;
        l2.AddComponent<TurnClick>().ac = ChangeimaVer2;
        l3.AddComponent<TurnClick>().ac = ChangeimaVer3;
        u1.AddComponent<TurnClick>().ac = ChangeImaHor1;
        u2.AddComponent<TurnClick>().ac = ChangeImaHor2;
        u3.AddComponent<TurnClick>().ac = ChangeImaHor3;



    }

    void ChangeImaVer1()
    {
        // Shifts the triple by one step: sprites X, Y, Z at indices 0, 1, 2 become Y, Z, X, so
        // three clicks restore the start.
        Sprite s1;
        s1 = imas[0].sprite;
        imas[0].sprite = imas[1].sprite;
        imas[1].sprite = imas[2].sprite;
        imas[2].sprite = s1;

        CheckImas();

    }
    void ChangeimaVer2()
    {
        Sprite s2;
        s2 = imas[3].sprite;
        imas[3].sprite = imas[4].sprite;
        imas[4].sprite = imas[5].sprite;
        imas[5].sprite = s2;
        CheckImas();

    }
    void ChangeimaVer3()
    {
        Sprite s3;
        s3 = imas[6].sprite;
        imas[6].sprite = imas[7].sprite;
        imas[7].sprite = imas[8].sprite;
        imas[8].sprite = s3;

        CheckImas();

    }
    void ChangeImaHor1()
    {
        // The same one-step shift over indices 0, 3, 6; each u triple shares one index with each l
        // triple, which is how moves carry tiles from one triple into another.
        Sprite h1;
        h1 = imas[0].sprite;
        imas[0].sprite = imas[3].sprite;
        imas[3].sprite = imas[6].sprite;
        imas[6].sprite = h1;
        CheckImas();

    }
    void ChangeImaHor2()
    {
        Sprite h2;
        h2 = imas[1].sprite;
        imas[1].sprite = imas[4].sprite;
        imas[4].sprite = imas[7].sprite;
        imas[7].sprite = h2;
        CheckImas();
    }
    void ChangeImaHor3()
    {
        Sprite h3;
        h3 = imas[2].sprite;
        imas[2].sprite = imas[5].sprite;
        imas[5].sprite = imas[8].sprite;
        imas[8].sprite = h3;
        CheckImas();

    }

    void CheckImas()
    {
        // Compares sprite names, not references, and calls PuzzleSolve on every move that ends in
        // this order, not only the first one.
        if (imas[0].sprite.name == "K" && imas[1].sprite.name == "I" && imas[2].sprite.name == "M" &&
            imas[3].sprite.name == "J" && imas[4].sprite.name == "O" && imas[5].sprite.name == "E" &&
            imas[6].sprite.name == "D" && imas[7].sprite.name == "A" && imas[8].sprite.name == "B")
        {
            PuzzleSolve();
        }
    }
}

/// <summary>
/// 点击拉条时执行对应的转动方法
/// </summary>
public class TurnClick : MonoBehaviour, IClickable
{
    public System.Action ac;

    /// <summary>
    /// Runs the assigned action once per press; Pressing and PressUp do nothing, so holding the bar
    /// does not repeat the move.
    /// </summary>
    public void PressDown(Vector3 inputPosition)
    {
        if (ac != null)
        {
            ac();
        }
    }

    public void Pressing(Vector3 inputPosition)
    {
    }

    public void PressUp(Vector3 inputPosition)
    {
    }
}
