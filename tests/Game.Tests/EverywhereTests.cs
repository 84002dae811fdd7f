/*
 * Checks the sound manager, language switching, camera and small motion scripts, and the grayscale
 * effect by driving whole scenes through the Game helper. Each test starts a fresh player with
 * Game.Start, adds objects or taps UI, then advances time with Engine.Tick or Engine.Run before
 * checking. SoundsManager outlives scene loads, so the first test destroys any left from an
 * earlier test.
 */
using System.Linq;
using GameFrame;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

/// <summary>Jobs 38-41: sound, language, screen and motion, grayscale.</summary>
public class EverywhereTests {
    [Fact]
    public void OneSoundManagerSurvivesLoadsAndStartsMusicAfterTwoSeconds() {
        if (SoundsManager.instance != null) Object.Destroy(SoundsManager.instance.gameObject);
        Game.Start(0);
        var manager = SoundsManager.instance;
        Assert.False(manager.audiosource.isPlaying);
        // Two seconds of frames; the music was silent right after the start and must be playing by
        // now.
        Engine.Run(2f);
        Assert.True(manager.audiosource.isPlaying);
        Game.Load(2);
        Assert.Same(manager, SoundsManager.instance);
        Assert.Equal(1, Game.Count<SoundsManager>());
    }

    [Fact]
    public void MuteSilencesEffectsAndMusicAndSwapsThePicture() {
        Game.Start(2);
        var source = SoundsManager.instance.GetComponent<AudioSource>();
        var button = Game.Find("/Canvas/TotalPanel/Options/SoundButton");
        var set = button.GetComponent<SoundSet>();
        SoundsManager.PlaySound_Key();
        // played keeps each sound the source was asked to play; ^1 is the latest, at volume 1
        // while sound is on.
        Assert.Equal(1f, source.played[^1].volume);

        // The first tap mutes, so both effect kinds then play at volume 0 and the button shows
        // noSoundSprite; the second tap restores both.
        Game.Tap(button);
        SoundsManager.PlaySound_Key();
        SoundsManager.PlaySound_Pick();
        Assert.Equal(0f, source.played[^2].volume);
        Assert.Equal(0f, source.played[^1].volume);
        Assert.Same(set.noSoundSprite, button.GetComponent<Image>().sprite);

        Game.Tap(button);
        SoundsManager.PlaySound_Key();
        Assert.Equal(1f, source.played[^1].volume);
        Assert.Same(set.hasSoundSprite, button.GetComponent<Image>().sprite);
    }

    [Theory]
    [InlineData(SystemLanguage.ChineseTraditional, "chinese", "中文", "好的", "第壹部分提示", "購買")]
    [InlineData(SystemLanguage.Japanese, "japanese", "英文", "いい", "最初の部分のヒント", "購入")]
    [InlineData(SystemLanguage.Korean, "english", "英文", "Yes", "The first part tips", "구매")]
    public void EachLanguageGetsItsTextsObjectsAndPictures(SystemLanguage language, string shown, string picture, string yes, string tips1, string buy) {
        // Korean has no object or picture of its own and falls back to the English ones, yet its
        // purchase text is Korean.
        Game.Start(2, language);
        var go = new GameObject("Sign");
        var show = go.AddComponent<ShowByLanguage>();
        show.chinese = new GameObject("chinese"); show.english = new GameObject("english"); show.japanese = new GameObject("japanese");
        var pic = go.AddComponent<ChagePicByLanguage>();
        pic.chineseSpirte = new Sprite { name = "中文" };
        pic.englishSprite = new Sprite { name = "英文" };
        var image = go.AddComponent<Image>();
        // One frame lets the new components start and choose the object and sprite for the
        // language.
        Engine.Tick();
        Assert.Equal(new[] { shown }, new[] { show.chinese, show.english, show.japanese }.Where(o => o.activeSelf).Select(o => o.name));
        Assert.Equal(picture, image.sprite.name);
        Assert.Equal((yes, tips1, buy), (Language.Yes(), Language.Tips1(), Language.GetPurchaseText()));
    }

    [Fact]
    public void CameraFollowsTheAspectArrowsBobLookAtTurnsAndSpritesLoad() {
        Screen.width = 1024; Screen.height = 768;
        // The camera size is read at start, so the screen is changed only for Game.Start and put
        // back in finally for later tests. Worked: 3.2 × 1136/1024 × 768/640 = 3.2 × 1.109375 ×
        // 1.2 ≈ 4.26.
        try { Game.Start(2); } finally { Screen.width = 1136; Screen.height = 640; }
        Assert.Equal(3.2f * 1136f / 1024 * 768 / 640, Camera.main.orthographicSize, 3);

        var arrow = new GameObject("Arrow");
        arrow.AddComponent<NextMainMoveScript>();
        Engine.Tick();
        float x = arrow.transform.position.x;
        Engine.Run(0.25f);
        Assert.NotEqual(x, arrow.transform.position.x);
        Assert.InRange(arrow.transform.position.x, 0f, 0.1f);
        Assert.Equal(0f, arrow.transform.position.y);

        var eye = new GameObject("Eye");
        // Facing (-5,0) from the origin with up as reference is a quarter turn counterclockwise,
        // 90 degrees about z.
        Rotation2D.LookAt(eye.transform, new Vector3(-5, 0, 0), Vector2.up);
        Assert.Equal(90f, eye.transform.localEulerAngles.z, 3);

        var picture = new GameObject("Picture");
        var image = picture.AddComponent<Image>();
        picture.AddComponent<SetSprite>().spritePath = "Tips1/T0";
        Engine.Tick();
        Assert.Equal("T0", image.sprite.name);
    }

    [Fact]
    public void GrayscaleTurnsOnAfterOneShowsAndOffWhenTheOtherShows() {
        Game.Start(2);
        var gray = GameController.gameController.cam.GetComponent<Grayscale>();
        Assert.False(gray.enabled);
        var bishou = new GameObject("BiShou");
        // BiShou is added while its object is off and then switched on; gray is still off 0.05
        // seconds later and on by 0.15.
        bishou.SetActive(false);
        bishou.AddComponent<BiShou>();
        bishou.SetActive(true);
        Engine.Run(0.05f);
        Assert.False(gray.enabled);
        Engine.Run(0.1f);
        Assert.True(gray.enabled);
        // Adding BishouShui turns gray off at once, with no frame run.
        new GameObject("BishouShui").AddComponent<BishouShui>();
        Assert.False(gray.enabled);
    }
}
