// Plays the game's three scenes as a player would, printing what the screen shows after each action.
using System;
using System.Linq;
using NorroTec;
using UnityEngine;
using static Scenes;

// Plays the intro, home and fight scenes in turn through the Scenes helpers, printing a line of
// state after each action. Each load resets the engine, so the objects of the scene before it are
// gone. Static state such as Logic's flags and the dispatcher's listeners carries over.
string Shows(GameObject go) => go.activeInHierarchy ? "shown" : "hidden";

Console.WriteLine("== Intro fight: the skill tutorial ==");
var intro = LoadIntro();
var t = intro.tutorial;
// The raised button is whichever skill button sits at sibling index 7, the last of the Buttons
// object's eight children; when Pause holds that place, it prints "none".
void IntroSays(string action) => Console.WriteLine(
    $"{action,-12} raised {t.btns.FirstOrDefault(b => b.GetSiblingIndex() == 7)?.gameObject.name ?? "none"}, time scale {Time.timeScale}, " +
    $"tap effect time {intro.effect.time:0.000}, buttons {Shows(t.Buttons)}, HUD {Shows(t.HUD)}");
Play(Frame);
IntroSays("start");
// Steps 1 to 5 use SkillB to SkillF; indices 1 and 3 carry ButtonHold, so they are held 0.6 s,
// past its 0.5 s holdTime.
foreach (var i in new[] { 1, 2, 3, 4, 5 })
{
    // 1.1 s is 36 frames, past the second of realtime that comes before each step.
    Play(1.1f);
    IntroSays("wait 1.1 s");
    var hold = i == 1 || i == 3;
    if (hold) Hold(t.btns[i], 0.6f);
    else Tap(t.btns[i]);
    Play(Frame);
    IntroSays((hold ? "hold " : "tap ") + t.btns[i].gameObject.name);
}
Play(1.1f);
IntroSays("wait 1.1 s");

Console.WriteLine("== Home: the hero-upgrade tutorial ==");
var home = LoadHome().tutorial;
void HomeSays(string action) => Console.WriteLine(
    $"{action,-20} text \"{home.textInfo.text}\" ({Shows(home.goInfo)}), " +
    $"panels on [{string.Join(" ", Enumerable.Range(0, 4).Where(p => home.panelTutorial[p].activeSelf))}], " +
    $"button indices [{string.Join(" ", home.btns.Select(b => b.GetSiblingIndex()))}]");
Play(Frame);
HomeSays("start");
foreach (var button in home.btns)
{
    Tap(button);
    HomeSays("tap " + button.gameObject.name);
    Play(1.1f);
    HomeSays("wait 1.1 s");
}
Console.WriteLine($"isSetupButton {Logic.isSetupButton}, isStory {Logic.isStory}");

Console.WriteLine("== Fight: the touch screen and the boss's skill ==");
// Registered before LoadFight because Engine.Reset does not clear the dispatcher, so the listener
// outlives the scene load.
EventDispatcher.RegisterListener(EventID.OnClickTouchScreen, _ => Console.WriteLine("(the fight begins)"));
var fight = LoadFight();
void FightSays(string action) => Console.WriteLine(
    $"{action,-21} touch screen {Shows(fight.screen)}, VS {Shows(fight.vs)}, exit pop-up {Shows(fight.exit)}, click played {fight.click.isPlaying}");
void HitSays(string action) => Console.WriteLine(
    $"{action,-21} player hp {fight.player.hp}, particles {Shows(fight.skill.parEA.gameObject)}, playing {fight.skill.parEB.isPlaying}, trigger {Shows(fight.skill.gameObject)}");
fight.screen.SetActive(true);
FightSays("open the touch screen");
Play(1f);
FightSays("wait 1 s");
Tap(fight.exitButton);
FightSays("tap Exit");
Tap(fight.noButton);
FightSays("tap No");
// Tapping the screen hides it and, as the tests expect, posts OnClickTouchScreen, which prints the
// listener's line.
Tap(fight.screenButton);
FightSays("tap the screen");
fight.skill.gameObject.SetActive(true);
HitSays("the boss casts");
fight.skill.gameObject.SendMessage("OnTriggerEnter2D", fight.boss);
HitSays("the boss touches it");
// The player's object is tagged "Player" while the boss's keeps "Untagged", and only this contact
// should cost hp.
fight.skill.gameObject.SendMessage("OnTriggerEnter2D", fight.playerCollider);
HitSays("the player touches it");
