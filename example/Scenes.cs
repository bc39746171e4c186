// The three scenes that the scripts load by build index (0 the splash screen, 1 MainMenu, 2 Level01),
// built in code as the inspector would have wired them. Art is a blank placeholder named after the
// field it fills.
using System.Reflection;
using UnityEngine;

public static class Scenes
{
    // The player's place and heading in each level, where SimpleGUI.Start puts him.
    static readonly Vector3[] places = { new Vector3(-205.5f, 310.39f, 502.5f), new Vector3(-215.98f, 310.39f, 491.04f), new Vector3(-217.19f, 310.39f, 514.24f), new Vector3(-226.8f, 310.39f, 500.9f) };
    /// <summary>
    /// Index i belongs to level i+1. Headings are turns about y in degrees, and Euler turns
    /// Vector3.forward into (sin h, 0, cos h), so 94.52 gives about (0.997, 0, -0.079).
    /// </summary>
    static readonly float[] headings = { 94.51678f, 182.402f, 7.526184f, -84.20595f };
    /// <summary>
    /// The camera, gun, wall and fireball sit 0.2 above the line.
    /// </summary>
    static readonly Vector3 eyeLevel = new Vector3(0, 0.2f, 0);

    public static void Register()
    {
        // Clearing first lets Register run again without duplicates; the order of the Adds is the
        // build index the scripts load by.
        Engine.scenes.Clear();
        Engine.scenes.Add(("Splash", Splash));
        Engine.scenes.Add(("MainMenu", Menu));
        Engine.scenes.Add(("Level01", Level));
    }

    static void Splash()
    {
        new GameObject("SplashScreen").AddComponent<SpalshScreen>().logo = new GameObject("Logo");
        new GameObject("Ads").AddComponent<MediationADS>();
    }

    static void Menu()
    {
        // Art fills the menu's art fields before its Awake, since scripts wake only after the
        // whole scene is built.
        Art(new GameObject("MainMenu").AddComponent<Mainmeu>());
    }

    static void Level()
    {
        GameObject player = Obj("Player1", null, Vector3.zero, "Player");
        player.AddComponent<CapsuleCollider>();
        // The player stands at the origin, so world eyeLevel is also 0.2 above him; the camera is
        // his child and moves with him.
        GameObject eye = Obj("FPSCamera", player.transform, eyeLevel, "MainCamera");
        Camera cam = eye.AddComponent<Camera>();
        // The gun gets the same world point as the camera, so its offset from the camera is zero.
        GameObject gun = Obj("FPS_m16_01", eye.transform, eyeLevel);
        Animation gunClips = gun.AddComponent<Animation>();
        Clip(gunClips, "M16_idle");
        // The stub Animation stops a clip that does not loop after its length, so fire plays for
        // 0.2 s and reload for 2 s; idle takes the default 1.
        Clip(gunClips, "M16_fire", 0.2f);
        Clip(gunClips, "M16_reload", 2f);
        gun.AddComponent<AudioSource>();
        gun.AddComponent<GunHanddle>();
        // Art fills only texture, sound and skin fields, so the object fields set below are left
        // to these lines.
        FireButton fire = Art(gun.AddComponent<FireButton>());
        fire.player = gun.transform;
        fire.cube = eye;
        fire.cam = fire.NormalCamera = cam;
        fire.muzzleFlash = Obj("MuzzleFlash", gun.transform, eyeLevel);
        fire.muzzleFlash.SetActive(false);
        fire.Bulletpack1 = Obj("Bulletpack1", gun.transform, eyeLevel);
        fire.Bulletpack2 = Obj("Bulletpack2", gun.transform, eyeLevel);
        fire.Bulletpack2.SetActive(false);
        // Prefabs are inactive objects; Instantiate copies only their name and tag into an active
        // clone.
        fire.Bullets = Prefab("Bullet");
        fire.prefabConcrete = Prefab("BulletHitRocks");
        fire.BulletHitGround = Prefab("BulletHitGround");
        fire.attack_Sound = Obj("AttackSound");
        Art(player.AddComponent<healthBar>()).cam = cam;
        // The player's scripts get no Awake, Start or Update while he is inactive, and the camera
        // and gun under him are off too through activeInHierarchy.
        player.SetActive(false);
        Obj("AS_ActionCamera").AddComponent<Camera>().enabled = false;
        GameObject pickup = Obj("HP_FBX", null, places[0]);
        pickup.AddComponent<Renderer>();
        // The pickup starts inactive at the first level's place; its Renderer lets the screen
        // command mark it hidden.
        pickup.SetActive(false);

        // Each level's enemies come at the player along the line of his sight.
        GameObject[] roots = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // f points along the player's sight in level i+1.
            Vector3 p = places[i], f = Quaternion.Euler(new Vector3(0, headings[i], 0)) * Vector3.forward;
            roots[i] = Obj("level" + (i + 1));
            Transform root = roots[i].transform;
            // The wall stands 15 behind the player, 4 wide, 4 high and 0.5 thick, facing f and
            // tagged wall; the fireball and the alien take it as their target.
            GameObject wall = Block("Wall", root, p - f * 15 + eyeLevel, f, new Vector3(4, 4, 0.5f), "wall");
            switchPlayer level = roots[i].AddComponent<switchPlayer>();
            // Each level has its own intro camera, 20 behind the player and 5 up.
            level.cam3 = Obj("IntroCamera", root, p - f * 20 + Vector3.up * 5);
            level.cam3.AddComponent<Camera>();
            level.player = player;
            level.healthBox = pickup;
            // Rocks and Ground stand in the line until the enemies come past them.
            string[] blocks = { "Rocks", "Ground" };
            // Level 1 puts Rocks and level 2 puts Ground 30 along the line, each tagged with its
            // own name; levels 3 and 4 have neither.
            if (i < 2) Block(blocks[i], root, p + f * 30, f, new Vector3(2, 2, 1), blocks[i]);
            if (i == 0 || i == 3)
            {
                // Levels 1 and 4 get a fireball that starts 150 out at eye level and is aimed at
                // the wall at speed 10.
                GameObject ball = Block("Fireball", root, p + f * 150 + eyeLevel, f, new Vector3(0.6f, 0.6f, 0.6f), "Fireball");
                moveTowards flight = ball.AddComponent<moveTowards>();
                flight.target = wall.transform;
                flight.speed = 10f;
                flight.ballEffect = ball;
            }
            // Level 2 uses EnemyAI2, level 3 uses EnemyAI3, and levels 1 and 4 use EnemyAI.
            GameObject soldier = i == 1 ? Soldier<EnemyAI2>(root, p, f) : i == 2 ? Soldier<EnemyAI3>(root, p, f) : Soldier<EnemyAI>(root, p, f);
            string[] aliens = { "Alien", "Alien_Generic2", "Alien_Generic3" };
            // Levels 1 to 3 add one alien named by aliens[i]; level 4 has only the soldier.
            level.aliens = i < 3 ? new[] { soldier, Alien(aliens[i], p, f, player.transform, wall.transform) } : new[] { soldier };
        }
        SimpleGUI gui = Art(Obj("GUI").AddComponent<SimpleGUI>());
        gui.player = player;
        gui.healthBox = pickup;
        gui.level1 = roots[0];
        gui.level2 = roots[1];
        gui.level3 = roots[2];
        gui.level4 = roots[3];
    }

    // A soldier starts 100 away on the line and runs to its point 20 away.
    public static GameObject Soldier<T>(Transform level, Vector3 p, Vector3 f) where T : MonoBehaviour, new()
    {
        GameObject s = Enemy("Soldier", p + f * 100, f);
        s.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        Animation a = s.GetComponent<Animation>();
        // dynamic lets one method fill the same-named fields of the three AI types, which share no
        // type; a field that one of them lacks fails only at run time, with a
        // RuntimeBinderException.
        dynamic ai = s.AddComponent<T>();
        // The soldier's point is a child of the level root, 20 in front of the player.
        ai.player = Obj("SoldierPoint", level, p + f * 20).transform;
        ai.model = s.transform;
        ai.muzzelFlash = Prefab("SoldierMuzzleFlash");
        // The soldier object itself serves as the muzzle flash position.
        ai.muzzelFlashPosition = s;
        ai.moveAnim = Clip(a, "Run_Rifle");
        ai.attackAnim = Clip(a, "Shoot", 0.5f);
        ai.idleAnim = Clip(a, "Idle");
        ai.dieAnim = Clip(a, "Death");
        return s;
    }

    // An alien runs at the player; its hand reaches him when it stops.
    static GameObject Alien(string name, Vector3 p, Vector3 f, Transform player, Transform wall)
    {
        // Aliens start 150 out, farther than the soldier's 100.
        GameObject e = Enemy(name, p + f * 150, f);
        // Alien_Generic2 gets a capsule; the other aliens get a 1×2×1 box.
        if (name == "Alien_Generic2") e.AddComponent<CapsuleCollider>();
        else e.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        // The enemy faces -f, so its rotation turns the offset into 0.6 toward the player and 0.5
        // down; the hand is its child, faces the player and is tagged hand.
        Block("Hand", e.transform, e.transform.position + e.transform.rotation * new Vector3(0, -0.5f, 0.6f), -f, new Vector3(0.4f, 0.4f, 0.4f), "hand");
        Animation a = e.GetComponent<Animation>();
        movePlayer m = e.AddComponent<movePlayer>();
        m.player = player;
        m.model = e.transform;
        m.target = wall;
        m.attackDist = 1f;
        m.moveAnim = Clip(a, "Run");
        m.attackAnim = Clip(a, "Attack");
        m.upFromCrawl = Clip(a, "UpFromCrawl");
        // Death and Hit Right are only added so they can be played by name; no field holds them.
        Clip(a, "Death");
        Clip(a, "Hit Right");
        return e;
    }

    // Enemies are root objects tagged Enemy, facing back along the line, off until their level
    // switches them on.
    static GameObject Enemy(string name, Vector3 at, Vector3 f)
    {
        GameObject e = Obj(name, null, at, "Enemy");
        // Facing -f turns the enemy back toward the player along the line.
        e.transform.forward = -f;
        e.AddComponent<Rigidbody>();
        e.AddComponent<Animation>();
        // SetActive(false) during building only clears the flag, because Wake returns while
        // building.
        e.SetActive(false);
        return e;
    }

    static GameObject Block(string name, Transform parent, Vector3 at, Vector3 facing, Vector3 size, string tag)
    {
        GameObject g = Obj(name, parent, at, tag);
        g.transform.forward = facing;
        g.AddComponent<BoxCollider>().size = size;
        return g;
    }

    static GameObject Obj(string name, Transform parent = null, Vector3 at = default, string tag = "Untagged")
    {
        // The parent is set before the position, so the position counts as world: the parent
        // setter keeps the new object's origin, and then the position setter converts to local.
        GameObject g = new GameObject(name) { tag = tag };
        g.transform.parent = parent;
        g.transform.position = at;
        return g;
    }

    static GameObject Prefab(string name)
    {
        GameObject g = Obj(name);
        // An inactive prefab never runs scripts, and Find and the frame's collider pass skip it.
        g.SetActive(false);
        return g;
    }

    static AnimationClip Clip(Animation a, string name, float length = 1f)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        // The state is keyed by name, so a second clip with the same name on one Animation
        // replaces the first.
        a.AddClip(clip, name);
        return clip;
    }

    // Fills a script's texture, sound and skin fields with blanks named after the field; a skin
    // gets every custom style the scripts use, each named by its number.
    static T Art<T>(T script)
    {
        // GetFields with no flags returns only public fields, and the types must match exactly, so
        // a field of a derived type stays empty.
        foreach (FieldInfo field in typeof(T).GetFields())
            if (field.FieldType == typeof(Texture)) field.SetValue(script, new Texture { name = field.Name });
            else if (field.FieldType == typeof(AudioClip)) field.SetValue(script, new AudioClip { name = field.Name });
            else if (field.FieldType == typeof(GUISkin))
            {
                // 22 styles, named "0" to "21" by their index.
                GUISkin skin = new GUISkin { name = field.Name, customStyles = new GUIStyle[22] };
                for (int i = 0; i < 22; i++) skin.customStyles[i] = new GUIStyle { name = i.ToString() };
                field.SetValue(script, skin);
            }
        return script;
    }
}
