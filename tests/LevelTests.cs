using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Full health is 500, as the contact and restart tests assert.
    /// </summary>
    static float Health { get { return SimpleGUI.playerHealth; } }

    [Fact]
    public void LevelStart_FirstRunPlaysIntro_LaterRunsStartAtOnce()
    {
        // The first run of scene 2 shows the intro. The player is still absent at 7.3 seconds and
        // has replaced the intro camera by 7.5 seconds.
        Load(2);
        Run("wait 7.3");
        Assert.Null(Find("Player1"));
        Assert.NotNull(Find("IntroCamera"));
        Run("wait 0.2");
        Assert.Null(Find("IntroCamera"));
        Assert.NotNull(Find("Player1"));
        Assert.NotNull(Find("HP_FBX"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
        // The saved "False" is what lets the second Load(2) place Player1 at once, with no intro.
        Assert.Equal("False", PlayerPrefs.GetString("FirstTime"));

        Load(2);
        Assert.NotNull(Find("Player1"));
        Assert.False(SimpleGUI.isLevelClear);
    }

    [Theory]
    [InlineData(0, 1, -205.5f, 94.52f)]
    [InlineData(1, 2, -215.98f, 182.4f)]
    [InlineData(2, 3, -217.19f, 7.53f)]
    [InlineData(3, 4, -226.8f, 275.79f)]
    [InlineData(4, 1, -205.5f, 94.52f)]
    public void ClearFlags_PickTheLevelAndThePlayersPlace(int cleared, int level, float x, float heading)
    {
        // Each flag is set for every level below the chosen one. For example, cleared 2 sets the
        // first two flags and gives level3, while cleared 4 sets all four and wraps back to level1
        // with the same spot as cleared 0.
        SimpleGUI.level1clear = cleared > 0;
        SimpleGUI.level2clear = cleared > 1;
        SimpleGUI.level3clear = cleared > 2;
        SimpleGUI.level4clear = cleared > 3;
        Level();
        // Exactly one of the four level roots may exist.
        for (int i = 1; i <= 4; i++) Assert.Equal(i == level, Find("level" + i) != null);
        // x is compared to two decimal places and the heading to one.
        Assert.Equal(x, Find("Player1").transform.position.x, 2);
        Assert.Equal(heading, Find("Player1").transform.eulerAngles.y, 1);
    }

    [Fact]
    public void Shooting_SpendsARound_TheHitEnemyDiesAndLeavesPlay()
    {
        Level();
        // The shot comes after the 7.5-second intro, so the player exists. One round is spent from
        // the 30, leaving 29.
        Run("wait 8", Fire);
        Assert.True(Drawn("\"29\""));
        Assert.Equal(1, Reports("AudioSource.PlayClipAtPoint: FireSound"));
        Assert.NotNull(Find("MuzzleFlash"));
        Assert.NotNull(Find("Bullet(Clone)"));
        // The soldier still exists 0.6 seconds after the shot and is gone by 0.8, leaving one of
        // the two enemies.
        Assert.True(Playing("Soldier", "Death"));
        Run("wait 0.1");
        Assert.Null(Find("MuzzleFlash"));
        Run("wait 0.5");
        Assert.NotNull(Find("Soldier"));
        Run("wait 0.2");
        Assert.Null(Find("Soldier"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void LeftControl_FiresOnlyOnTheEditorPlatform()
    {
        Level();
        // The stub's default platform is Android, so this key press spends nothing and 30 stays
        // drawn.
        Run("key LeftControl");
        Assert.True(Drawn("\"30\""));
        Run("platform WindowsEditor", "key LeftControl");
        Assert.True(Drawn("\"29\""));
        Assert.NotNull(Find("BulletHitRocks(Clone)"));
    }

    [Fact]
    public void Shot_ImpactDependsOnWhatItHits()
    {
        Level();
        // Flags are never cleared between the loads below, so each one adds a level: rocks on
        // level1, ground on level2, the alien on level3, and on level4 the shot removes the
        // fireball.
        Run(Fire);
        Assert.NotNull(Find("BulletHitRocks(Clone)"));
        Assert.Equal(1, Reports("AudioSource.PlayOneShot: bullethitstoneSound"));

        SimpleGUI.level1clear = true;
        Load(2);
        Run(Fire);
        Assert.NotNull(Find("BulletHitGround(Clone)"));

        SimpleGUI.level2clear = true;
        Load(2);
        Run("wait 9", Fire);
        Assert.True(Playing("Alien_Generic3", "Hit Right"));
        Run("wait 0.7");
        Assert.Null(Find("Alien_Generic3"));

        SimpleGUI.level3clear = true;
        Load(2);
        Run("wait 13", Fire, "wait 0");
        Assert.Null(Find("Fireball"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));
    }

    [Fact]
    public void Reload_OnlyAtNoAmmo_SwapsPacksAndRefills()
    {
        Level();
        // A click at 1150,400 with a full magazine starts no reload.
        Run("click 1150 400", "wait 0");
        Assert.False(Playing("FPS_m16_01", "M16_reload"));
        // The held touch fires until the magazine is empty: 30 FireSound reports, and 0 drawn.
        Run("touch 1150 80 7");
        Assert.True(Drawn("\"0\""));
        Assert.Equal(30, Reports("AudioSource.PlayClipAtPoint: FireSound"));
        Run("click 1150 400");
        Assert.Equal(1, Reports("AudioSource.PlayOneShot: ReloadSound"));
        Assert.True(Playing("FPS_m16_01", "M16_reload"));
        // The packs swap on a timeline: Bulletpack1 is seen at 0.7 s and Bulletpack2 at 0.9 s,
        // with the count refilled to 30. By 2.9 s Bulletpack1 is back.
        Run("wait 0.7");
        Assert.NotNull(Find("Bulletpack1"));
        Run("wait 0.2");
        Assert.NotNull(Find("Bulletpack2"));
        Assert.Null(Find("Bulletpack1"));
        Assert.True(Drawn("\"30\""));
        Run("wait 2");
        Assert.NotNull(Find("Bulletpack1"));
        Assert.Null(Find("Bulletpack2"));
    }

    [Fact]
    public void Soldier_RunsToItsPoint_FiresEveryHalfSecond()
    {
        Level();
        // The shot at 10.5 s removes the alien, so only the soldier is left acting.
        Run("wait 10.5", Fire, "wait 1");
        Assert.Null(Find("Alien"));
        Assert.True(Vector3.Distance(Find("Soldier").transform.position, Find("SoldierPoint").transform.position) <= 5);
        Assert.True(Playing("Soldier", "Shoot"));
        float health = Health;
        bool flashed = false;
        // Frame is called in the loop's step, so the short-lived flash is looked for on each of 60
        // frames. The health loss over that span is 3.
        for (int frame = 0; frame < 60; frame++, Engine.Frame()) flashed |= Find("SoldierMuzzleFlash(Clone)") != null;
        Assert.True(flashed);
        Assert.Equal(health - 3f, Health);
    }

    [Theory]
    [InlineData(0, 9, false)]
    [InlineData(0, 79, true)]
    [InlineData(0, 81, false)]
    [InlineData(1, 1999, true)]
    [InlineData(1, 2001, false)]
    [InlineData(2, 3499, true)]
    [InlineData(2, 3501, false)]
    public void SoldierClass_FiresOnlyWhileItsPointIsInItsBand(int cleared, float distance, bool fires)
    {
        SimpleGUI.level1clear = cleared > 0;
        SimpleGUI.level2clear = cleared > 1;
        Level();
        Transform player = Find("Player1").transform, soldier = Find("Soldier").transform;
        // The soldier is put 3 units beyond its point, so it is already near the point, and only
        // the point's distance from the player decides the outcome.
        Find("SoldierPoint").transform.position = player.position + player.forward * distance;
        soldier.position = player.position + player.forward * (distance + 3);
        Run("wait 0.5");
        Assert.Equal(fires, Playing("Soldier", "Shoot"));
        // Idle is expected exactly when Shoot is not.
        Assert.Equal(!fires, Playing("Soldier", "Idle"));
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    [InlineData(2)]
    public void SoldierClass_TwoFireOnTheirOwn_BackInTheBandAtOneRate_RunAfterAPointThatMoves(int cleared)
    {
        SimpleGUI.level1clear = cleared > 0;
        SimpleGUI.level2clear = cleared > 1;
        Level();
        Transform player = Find("Player1").transform, level = Find("level" + (cleared + 1)).transform;
        Vector3 p = player.position, f = player.forward, side = player.rotation * new Vector3(2, 0, 0);
        // The second soldier gets the same class as the level's own (EnemyAI, EnemyAI2 or
        // EnemyAI3), placed 2 units to the player's side and facing the same way.
        GameObject second = cleared == 1 ? Scenes.Soldier<EnemyAI2>(level, p + side, f) : cleared == 2 ? Scenes.Soldier<EnemyAI3>(level, p + side, f) : Scenes.Soldier<EnemyAI>(level, p + side, f);
        second.SetActive(true);
        Find("Soldier").transform.position = p + f * 23;
        second.transform.position = p + side + f * 23;
        // The player stands at 0, then 12, then 0 units forward. At each place the first second
        // lets the soldiers settle and only the second is measured. At 0 two soldiers cost 6,
        // twice the single soldier's 3; at 12 they cost nothing; back at 0 the loss returns to 6.
        foreach (float away in new[] { 0f, 12f, 0f })
        {
            player.position = p + f * away;
            Run("wait 1");
            float health = Health;
            Run("wait 1");
            Assert.Equal(away == 0 ? health - 6f : health, Health);
        }
        // The point moves 20 units on, and the soldier must be within 5 of it after 2 seconds.
        Find("SoldierPoint").transform.position += f * 20;
        Run("wait 2");
        Assert.True(Vector3.Distance(Find("Soldier").transform.position, Find("SoldierPoint").transform.position) <= 5);
    }

    [Fact]
    public void Aliens_ChaseThePlayerAndAttack_AlienGeneric2CrawlsUpFirst()
    {
        Level();
        Run("wait 9");
        // At 9 s the alien is still more than 1 unit away and not attacking. By 10.5 s it is
        // within 1 unit and attacking.
        Assert.True(Vector3.Distance(Find("Alien").transform.position, Find("Player1").transform.position) > 1);
        Assert.False(Playing("Alien", "Attack"));
        Run("wait 1.5");
        Assert.True(Vector3.Distance(Find("Alien").transform.position, Find("Player1").transform.position) <= 1);
        Assert.True(Playing("Alien", "Attack"));

        SimpleGUI.level1clear = true;
        Load(2);
        Run("wait 10.5");
        Assert.True(Playing("Alien_Generic2", "UpFromCrawl"));
        // While it crawls up, the level2 alien's capsule is 0.5 high instead of the default 2.
        Assert.Equal(0.5f, Find("Alien_Generic2").GetComponent<CapsuleCollider>().height);
        Run("wait 1.5");
        Assert.True(Playing("Alien_Generic2", "Attack"));
    }

    [Fact]
    public void Fireball_HitsThePlayerForThirty_SoundLate_GoneAtTheWall()
    {
        Level();
        float before = Health;
        // before holds the previous frame's health. The loop stops on the first frame that costs
        // exactly 30, for example 500 to 470, or after 1200 frames.
        for (int frame = 0; frame < 1200 && before - Health != 30; frame++, Engine.Frame()) before = Health;
        Assert.Equal(30f, before - Health);
        // The hit sound comes between 0.35 and 0.45 seconds after the hit. The fireball itself is
        // still there 1.55 seconds after the hit and gone by 2.05.
        Run("wait 0.35");
        Assert.Equal(0, Reports("AudioSource.PlayClipAtPoint: effecthitSound"));
        Run("wait 0.1");
        Assert.Equal(1, Reports("AudioSource.PlayClipAtPoint: effecthitSound"));
        Run("wait 1.2");
        Assert.NotNull(Find("Fireball"));
        Run("wait 0.5");
        Assert.Null(Find("Fireball"));
    }

    [Theory]
    [InlineData("Player", 10)]
    [InlineData("hand", 10)]
    [InlineData("hit_head", 10)]
    [InlineData("Fireball", 30)]
    [InlineData("Untagged", 0)]
    public void Contact_CostsHealthByTag_OncePerEntry(string tag, float cost)
    {
        Level();
        Run("wait 0.1");
        GameObject thing = new GameObject("Thing") { tag = tag };
        thing.AddComponent<BoxCollider>();
        thing.transform.position = Find("Player1").transform.position;
        Run("wait 0.1");
        // Full health is 500, and the contact charges once. The unchanged value after a further
        // 0.1 s shows that staying inside costs nothing more.
        Assert.Equal(500f - cost, Health);
        Run("wait 0.1");
        Assert.Equal(500f - cost, Health);
    }

    [Fact]
    public void HealthBar_DrawsTheHealthThatContactLowers()
    {
        Level();
        Run("wait 11");
        Assert.True(Health <= 490);
        // Example at 1280 by 720 with health 490: the bar is at 47.36, 50.4, and 239 × 0.98 / 1.23
        // ≈ 190.4 wide.
        Rect bar = new Rect(Screen.width * 0.037f, Screen.height * 0.07f, Health / 500 * 239 / 1.23f, -18);
        Assert.True(Drawn(bar + " clockFG"));
    }

    [Fact]
    public void Pause_StopsTimeAndSound_ResumeRestartMenu()
    {
        Level();
        Run(Pause);
        Assert.True(Drawn("pausedTex"));
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Vector3 alien = Find("Alien").transform.position;
        Run("wait 1");
        // With timeScale 0 the alien does not move during the paused second.
        Assert.Equal(alien, Find("Alien").transform.position);
        Assert.Equal(1, Reports("AdsManager.ShowHeyzapInterstitial"));
        Run(Next);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(SimpleGUI.IsPause);

        // Escape pauses as the pause button does, and Restart reloads scene 2 with the flags
        // cleared, so the level is level1.
        Run("key Escape");
        Assert.True(SimpleGUI.IsPause);
        Run(Restart, "wait 0");
        Assert.Equal(2, Application.loadedLevel);
        Assert.False(SimpleGUI.level1clear);
        Assert.NotNull(Find("level1"));

        Run(Pause, Menu, "wait 0");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void GameOver_BelowZero_RestartGivesFullHealthAndSoldiersFireAgain()
    {
        Level();
        // Waiting for the soldier to fire, as in the soldier test, lets its shots take the health
        // from 1 to below zero.
        Run("wait 10.5", Fire, "wait 1");
        SimpleGUI.playerHealth = 1;
        Run("wait 1");
        Assert.True(SimpleGUI.isGameOver);
        Assert.True(Drawn("MFTex"));
        Assert.Equal(0f, Time.timeScale);
        Run("wait 1");
        Assert.Equal(1, Reports("AdsManager.ShowHeyzapInterstitial"));

        Run(Restart, "wait 0");
        Assert.Equal(500f, Health);
        Assert.False(SimpleGUI.isGameOver);
        Assert.False(Drawn("MFTex"));
        Run("wait 10.5", Fire, "wait 2");
        Assert.True(Health < 490);

        SimpleGUI.playerHealth = -1;
        Run("wait 0", Menu, "wait 0");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void LevelClear_NextGoesThroughAllFourLevelsAndBack_RestartAndMenu()
    {
        Level();
        ClearLevel();
        Assert.True(Drawn("MCTex"));
        Assert.Equal(0f, AudioListener.volume);
        Run("wait 1");
        Assert.Equal(1, Reports("AdsManager.ShowAdmobInterstitial"));

        Run(Restart, "wait 0");
        Assert.NotNull(Find("level1"));
        Assert.False(SimpleGUI.isLevelClear);
        // After each clear, Next loads level (level−1) mod 4 + 1: 2, 3, 4, then 1 and 2.
        // level4clear is true only on the round that wraps to level1.
        for (int level = 2; level <= 6; level++)
        {
            ClearLevel();
            Run(Next, "wait 0");
            Assert.NotNull(Find("level" + ((level - 1) % 4 + 1)));
            Assert.Equal(level == 5, SimpleGUI.level4clear);
        }
        ClearLevel();
        Run(Menu, "wait 0");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void HealthPickup_BlinksEveryFourTenths()
    {
        Level();
        Renderer pickup = Find("HP_FBX").GetComponent<Renderer>();
        bool shown = pickup.enabled;
        // The renderer flips by 0.45 s and is back by 0.85 s, one change every 0.4 s.
        Run("wait 0.45");
        Assert.NotEqual(shown, pickup.enabled);
        Run("wait 0.4");
        Assert.Equal(shown, pickup.enabled);
    }

    [Fact]
    public void Hud_DrawnWhilePlaying_NoneWhileAMenuIsOpen()
    {
        Level();
        Run("wait 0");
        Assert.True(Drawn("bulletTexture"));
        Assert.True(Drawn("\"30\""));
        Assert.True(Drawn("style 0 fire"));
        Assert.True(Drawn("style 2 \"\""));
        Assert.True(Drawn("clockBG"));
        // Once paused, the HUD textures and the fire label are no longer drawn.
        Run(Pause, "wait 0");
        Assert.False(Drawn("bulletTexture"));
        Assert.False(Drawn("fire"));
        Assert.False(Drawn("clockBG"));
    }
}
