/*
 * Loads each scene through the Scenes helpers, drives it by frames, taps and holds, and asserts
 * what the player would see. Every test loads its own scene, which resets the engine's objects.
 * Logic's flags, the dispatcher's listeners and Engine.now carry over from test to test.
 */
using NorroTec;
using UnityEngine;
using Xunit;
using static Scenes;

// The engine's and the game's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FightTests
{
    [Fact]
    public void VsPopUpShowsAfterASecondOfRealtimeWithTheTimeStopped()
    {
        var f = LoadFight();
        // Set after loading, since Root resets the time scale to 1; the VS must still appear, so
        // its wait runs on realtime.
        Time.timeScale = 0;
        f.screen.SetActive(true);
        // 29 frames, 0.906 s, falls short of the second; the next 4 frames bring it to 1.031 s.
        Play(0.9f);
        Assert.False(f.vs.activeSelf);
        Play(0.1f);
        Assert.True(f.vs.activeSelf);
    }

    [Fact]
    public void ClosingTheScreenPostsTheEventAndKeepsVsHidden()
    {
        var f = LoadFight();
        int posted = 0;
        // The listener stays registered after this test, and posted counts only its own calls.
        EventDispatcher.RegisterListener(EventID.OnClickTouchScreen, _ => posted++);
        f.screen.SetActive(true);
        Play(1f);
        Tap(f.screenButton);
        Assert.Equal(1, posted);
        Assert.False(f.vs.activeSelf);

        // The screen is reopened and closed after 0.5 s, and the VS must not appear once the rest
        // of that second passes.
        f.screen.SetActive(true);
        Play(0.5f);
        Tap(f.screenButton);
        Play(1f);
        Assert.False(f.vs.activeSelf);
    }

    [Fact]
    public void ExitAndNoShowAndHideTheExitPopUpWithAClick()
    {
        var f = LoadFight();
        f.screen.SetActive(true);
        Tap(f.exitButton);
        Assert.True(f.exit.activeSelf && f.click.isPlaying);

        // Reloaded so the click source starts unplayed, since an AudioSource once played stays
        // playing.
        f = LoadFight();
        f.exit.SetActive(true);
        Tap(f.noButton);
        Assert.True(!f.exit.activeSelf && f.click.isPlaying);
    }

    [Fact]
    public void OnlyThePlayersContactIsHurtByTheSkill()
    {
        var f = LoadFight();
        var skill = f.skill.gameObject;
        skill.SetActive(true);
        skill.SendMessage("OnTriggerEnter2D", f.boss);
        Assert.Equal(100, f.player.hp);
        Assert.True(skill.activeSelf && !f.skill.parEA.isPlaying);

        skill.SendMessage("OnTriggerEnter2D", f.playerCollider);
        // 100 − 20 × 1.5 = 70.
        Assert.Equal(100 - 20 * 1.5f, f.player.hp);
        Assert.False(skill.activeSelf);
        Assert.All(new[] { f.skill.parEA, f.skill.parEB }, p => Assert.True(p.gameObject.activeSelf && p.isPlaying));
    }
}

public class HomeTests
{
    [Fact]
    public void TheStoryGuidesThroughTheUpgradeStepByStep()
    {
        // Both flags are static and a full run of this tutorial changes them, so each is set
        // first.
        Logic.isStory = true;
        Logic.isSetupButton = false;
        var h = LoadHome();
        var t = h.tutorial;
        Play(Frame);

        // The Upgrade Level Hero button is deaf until its step.
        var index = t.btns[3].GetSiblingIndex();
        Tap(t.btns[3]);
        Play(1.1f);
        Assert.Equal(index, t.btns[3].GetSiblingIndex());

        string[] texts = { "Upgrade Hero", "Upgrade Level !!!", "Back", "Upgrade Level Hero !!!", "Upgrade Level Hero !!!", "Fight" };
        for (int i = 0; i < 6; i++)
        {
            // 13 is the last of the Canvas's 14 children: each step raises its button above
            // everything else there.
            Assert.Equal(13, t.btns[i].GetSiblingIndex());
            Assert.Equal("Tap button to " + texts[i], t.textInfo.text);
            Assert.True(t.panelTutorial[new[] { 0, 1, 1, 3, 3, 0 }[i]].activeSelf);
            Assert.Equal(t.btns[i].position, t.parS_Effect_Btn.transform.position);
            Tap(t.btns[i]);
            // i + 1 is the button's place when loaded, just after Background.
            if (i < 4) Assert.Equal(i + 1, t.btns[i].GetSiblingIndex());
            Play(1.1f);
        }
        Assert.True(h.grid.activeSelf);
        Assert.True(Logic.isSetupButton);
        Assert.False(Logic.isStory);
    }

    [Fact]
    public void OutsideTheStoryTheTutorialIsRemoved()
    {
        Logic.isStory = false;
        var t = LoadHome().tutorial;
        Play(Frame);
        // A destroyed object converts to false.
        Assert.False(t.gameObject);
        Assert.All(t.panelTutorial, p => Assert.False(p));
    }
}

public class IntroTests
{
    [Fact]
    public void FiveSkillStepsEachEndedByItsTapOrHold()
    {
        var s = LoadIntro();
        var t = s.tutorial;
        Play(Frame);
        foreach (var i in new[] { 1, 2, 3, 4, 5 })
        {
            // 36 frames, 1.125 s, is past the one-second wait before each step.
            Play(1.1f);
            Assert.Equal(0, Time.timeScale);
            // 7 is the last of the Buttons object's eight children.
            Assert.Equal(7, t.btns[i].GetSiblingIndex());
            var time = s.effect.time;
            Play(Frame);
            Assert.True(s.effect.time > time);

            if (i == 1 || i == 3) Hold(t.btns[i], 0.6f);
            else Tap(t.btns[i]);
            Assert.Equal(i + 1, t.btns[i].GetSiblingIndex());
            Assert.False(SlowMotionManager.Instance.slowOnHit);
            Play(Frame);
            Assert.Equal(1, Time.timeScale);
        }
        Play(1.1f);
        Assert.True(t.Buttons.activeSelf && t.HUD.activeSelf);
    }

    [Fact]
    public void AShortPressOrAnotherHoldIdLeavesTheStepOpen()
    {
        var t = LoadIntro().tutorial;
        Play(1.2f);
        // The hold is 8 frames, 0.25 s, under the 0.5 s holdTime, and OnHold(2) passes an id other
        // than the open step's.
        Hold(t.btns[1], 0.25f);
        t.OnHold(2);
        Play(Frame);
        Assert.Equal(7, t.btns[1].GetSiblingIndex());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ShowAndHideTheButtonsAndTheHud()
    {
        var t = LoadIntro().tutorial;
        t.HideButtons();
        Assert.False(t.Buttons.activeSelf || t.HUD.activeSelf);
        t.ShowHUD();
        Assert.True(t.HUD.activeSelf);
        t.ShowButtons();
        Assert.True(t.Buttons.activeSelf && !t.HUD.activeSelf);
        t.ShowButtons_Kame();
        Assert.True(t.Buttons.activeSelf && t.HUD.activeSelf);
    }
}
