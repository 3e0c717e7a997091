/*
 * Builds each scene's objects and scripts, fills their fields directly or by reflection, then
 * activates the root and returns handles to what the program and tests inspect. Play, Tap and Hold
 * are the only drivers: time passes only in whole frames of Engine.Frame, and presses go straight
 * to the button handlers. Each loader begins with Root, so handles from an earlier load refer to
 * unloaded objects.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part: loads each scene as Unity would, every object inactive under the scene's root
/// until loading ends, plays frames and acts as the player.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// 1/32 is exact in binary, so summing it in Play never drifts: Play(1f) runs exactly 32
    /// frames.
    /// </summary>
    public const float Frame = 1 / 32f;

    public class Fight
    {
        public GameObject screen, vs, exit;
        public AudioSource click;
        public Button exitButton, noButton, screenButton;
        public PlayerHP player;
        public Collider2D playerCollider, boss;
        public TriggerSkillBoss skill;
    }

    public class Home
    {
        public TutorialButton tutorial;
        public GameObject grid;
    }

    public class Intro
    {
        public TutorialIntro tutorial;
        public ParticleSystem effect;
    }

    /// <summary>
    /// Runs ceil(seconds × 32) frames: Play(0.9f) is 29 frames, 0.90625 s; Play(1.1f) is 36 frames,
    /// 1.125 s; Play(0) runs none.
    /// </summary>
    public static void Play(float seconds)
    {
        for (float t = 0; t < seconds; t += Frame) Engine.Frame(Frame);
    }

    /// <summary>
    /// Goes through OnPointerClick, so a disabled, inactive or non-interactable button ignores the
    /// tap.
    /// </summary>
    public static void Tap(Component button) => button.GetComponent<Button>().OnPointerClick(new PointerEventData());

    /// <summary>
    /// The hold lasts only the frames played between press and release: 0.6 s is 20 frames, 0.625
    /// s, past the 0.5 s holdTime, while 0.25 s is 8 frames, too short. Updates and coroutines run
    /// during the hold too.
    /// </summary>
    public static void Hold(Component button, float seconds)
    {
        var hold = button.GetComponent<ButtonHold>();
        hold.OnPointerDown(new PointerEventData());
        Play(seconds);
        hold.OnPointerUp(new PointerEventData());
    }

    public static Fight LoadFight()
    {
        var root = Root("Fight");
        var f = new Fight();
        // SOUND's click field is private, hence Set; Instance is assigned by Awake once the root
        // activates.
        f.click = Add<AudioSource>(root, "SOUND");
        Set(f.click.gameObject.AddComponent<SOUND>(), "click", f.click);

        // Inactive, so the touch screen's scripts neither wake nor start until the caller
        // activates it.
        var control = Add<TouchScreenControl>(root, "TouchScreen", false);
        f.screen = control.gameObject;
        f.vs = PopUp(control, "animVS", root, "VS");
        f.exit = PopUp(control, "animExit", root, "ExitPopUp");
        f.screenButton = f.screen.AddComponent<Button>();
        f.screenButton.onClick.AddListener(() => f.screen.SetActive(false));
        // Exit is a child of the screen, so its taps are ignored while the screen is hidden.
        f.exitButton = Add<Button>(f.screen, "Exit");
        f.exitButton.onClick.AddListener(control.ShowExit);
        f.noButton = Add<Button>(f.exit, "No");
        f.noButton.onClick.AddListener(control.HideExit);

        f.player = Add<PlayerHP>(root, "Player");
        f.player.gameObject.tag = "Player";
        f.player.hp = 100;
        // Indexed by SkillID: Enemy_Skill_B is 0, so with a ratio of 1.5 a hit deals 20 × 1.5 = 30
        // damage.
        Set(f.player, "damage", new[] { 20f });
        f.playerCollider = f.player.gameObject.AddComponent<Collider2D>();
        f.boss = Add<Collider2D>(root, "Boss");
        f.skill = Add<TriggerSkillBoss>(root, "SkillB", false);
        f.skill.parEA = Add<ParticleSystem>(root, "EffectA", false);
        f.skill.parEB = Add<ParticleSystem>(root, "EffectB", false);
        Set(f.skill, "ratioDame", 1.5f);

        root.SetActive(true);
        return f;
    }

    public static Home LoadHome()
    {
        var root = Root("Home");
        var canvas = Make(root, "Canvas");
        Make(canvas, "Background");
        var t = Add<TutorialButton>(root, "Tutorial");
        // Canvas's children end up as Background 0, the six buttons 1 to 6, Heroes 7, Panel0,
        // Panel1 and Panel3 8 to 10, Info 11, ChangeHero 12 and Upgrade 13, so 13 is the last
        // index.
        t.btns = new[] { "UpgradeHero", "UpgradeLevel", "Back", "UpgradeLevelHero", "BackHome", "Fight" }
            .Select((name, i) => (RectTransform)Add<Button>(canvas, name).transform).ToArray();
        for (int i = 0; i < 6; i++) t.btns[i].position = new Vector3 { x = 100 * i };
        // Button 3 starts disabled, so taps on it are ignored until something enables it.
        t.btns[3].GetComponent<Button>().enabled = false;
        var heroes = Make(canvas, "Heroes");
        Make(heroes, "Hero1");
        t.rectChangeSlotHero = (RectTransform)Make(heroes, "Hero2").transform;
        t.panelTutorial = new[] { Make(canvas, "Panel0", false), Make(canvas, "Panel1", false), Make(heroes, "Panel2", false), Make(canvas, "Panel3", false) };
        t.textInfo = Add<Text>(canvas, "Info");
        t.goInfo = t.textInfo.gameObject;
        t.goChangeHero = Make(canvas, "ChangeHero");
        t.parS_Effect_Btn = Add<ParticleSystem>(root, "TapEffect", false);
        t.upgradeLevelManager = Add<UpgradeLevelManager>(canvas, "Upgrade");
        var grid = Make(t.upgradeLevelManager.gameObject, "GridLevel2", false);
        Set(t.upgradeLevelManager, "gridLevel_2", grid);
        Set(Add<HomeMain>(root, "HomeMain"), "tutorialButton", t);

        root.SetActive(true);
        return new Home { tutorial = t, grid = grid };
    }

    public static Intro LoadIntro()
    {
        var root = Root("Intro");
        var canvas = Make(root, "Canvas");
        var t = Add<TutorialIntro>(root, "TutorialIntro");
        // The Buttons object's children become Joystick 0, SkillA to SkillF 1 to 6 and Pause 7.
        t.Buttons = Make(canvas, "Buttons");
        Make(t.Buttons, "Joystick");
        t.btns = "ABCDEF".Select((c, i) =>
        {
            var b = Make(t.Buttons, "Skill" + c);
            if (i == 1 || i == 3) b.AddComponent<ButtonHold>();
            else b.AddComponent<Button>();
            return (RectTransform)b.transform;
        }).ToArray();
        Make(t.Buttons, "Pause");
        // SkillE starts non-interactable, so a tap on it is ignored until something sets
        // interactable.
        t.btns[4].GetComponent<Button>().interactable = false;
        t.HUD = Make(canvas, "HUD");
        t.panelTutorial = (RectTransform)Make(canvas, "PanelTutorial", false).transform;
        t.posCircle = (RectTransform)Make(canvas, "PosCircle").transform;
        var effect = Add<ParticleSystem>(canvas, "TapEffect", false);
        t.buttonEffectTap = effect.gameObject;
        Add<SlowMotionManager>(root, "SlowMotion");
        t.introMain = Add<IntroMain>(root, "IntroMain");
        t.introMain.tutorialIntro = t;

        root.SetActive(true);
        return new Intro { tutorial = t, effect = effect };
    }

    /// <summary>Unloads the last scene and makes the inactive root of the next.</summary>
    static GameObject Root(string name)
    {
        // Reset leaves Engine.now, every static Instance, Logic's flags and the dispatcher's
        // listeners as they are.
        Engine.Reset();
        var root = new GameObject(name);
        // AddComponent on an inactive object calls no Awake, so the scene's scripts wake together
        // when the root is activated and Change walks the whole tree. Children made inactive wait
        // for their own activation.
        root.SetActive(false);
        return root;
    }

    static GameObject Make(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        // The object is parented before Add attaches a component, so the deactivation this causes
        // under an inactive root has no script to notify.
        go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject parent, string name, bool active = true) where T : Component, new() =>
        Make(parent, name, active).AddComponent<T>();

    /// <summary>
    /// The owner's field is looked up by name, so a wrong name throws a NullReferenceException
    /// inside Set.
    /// </summary>
    static GameObject PopUp(object owner, string field, GameObject parent, string name)
    {
        var popUp = Add<AnimatorPopUpScript>(parent, name, false);
        Set(popUp, "anim", popUp.gameObject.AddComponent<Animator>());
        Set(owner, field, popUp);
        return popUp.gameObject;
    }

    /// <summary>Sets a serialized field, the private ones too, as Unity's loader does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
}
