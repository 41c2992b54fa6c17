/*
 * Exercises the scene's smaller scripts: Facebook calls, arrow collisions, camera sizing, timed
 * sprites, the spinner, scene reloads, popups and animator panels. Time passes only through
 * Play.wait or EngineLoop.Step, and console output is captured in Play.output. Most checks
 * therefore read that text or an Animator's intPar value.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherTests
{
    [Fact]
    public void facebookInitSharesAndLogsPurchases()
    {
        Play.fresh();
        // Startup prints FB.Init and FB.ActivateApp on consecutive lines; carriage returns are
        // stripped so the check holds for either newline style.
        Assert.Contains("FB.Init\nFB.ActivateApp", Play.output.ToString().Replace("\r", ""));
        FBManager.Instance.sharePressed();
        Assert.Contains("FB.ShareLink " + PlayFabManager.Instance.fbShareLink + " \"Can you escape 3D\" \"Look I'm playing it\"", Play.output.ToString());
        FBManager.Instance.logPurch(1.5f, "USD", new Dictionary<string, object> { { "fb_iap_product_id", "coins1" } });
        Assert.Contains("FB.LogPurchase 1.5 USD {fb_iap_product_id=coins1}", Play.output.ToString());
    }

    /// <summary>
    /// EngineLoop.Step(0) runs one update with no time passing, so the arrow already has its launch
    /// velocity when returned.
    /// </summary>
    static GameObject spawnArrow()
    {
        GameObject arrow = Object.Instantiate(Scene.prefabs["Arrow"]);
        EngineLoop.Step(0);
        return arrow;
    }

    [Fact]
    public void arrowSticksInWallsAndHitsEnemies()
    {
        Play.fresh();
        GameObject arrow = spawnArrow();
        Assert.Equal(15f, arrow.GetComponent<Rigidbody>().velocity.z);
        // A wall hit makes the arrow kinematic and parents it to the wall; the arrow is still
        // there at 1.9 s and gone by 2.1 s.
        arrow.SendMessage("OnCollisionEnter", new Collision(Play.find("Wall")));
        Assert.True(arrow.GetComponent<Rigidbody>().isKinematic);
        Assert.Same(Play.find("Wall").transform, arrow.transform.parent);
        Assert.Contains("AudioSource Arrow(Clone): plays wallClip at volume 1", Play.output.ToString());
        Play.wait(1.9f);
        Assert.True(arrow);
        Play.wait(0.2f);
        Assert.False(arrow);

        // With volume 0.5, an enemy hit destroys the arrow and deactivates the enemy. It also
        // counts a kill in the current slot and plays enemieClip from a source at the origin at
        // volume 0.5.
        PlayerPrefs.SetFloat(SoundManager.soundVolumeKey, 0.5f);
        arrow = spawnArrow();
        arrow.SendMessage("OnCollisionEnter", new Collision(Play.find("Enemie")));
        Assert.False(arrow);
        Assert.False(Play.find("Enemie").activeSelf);
        Assert.Equal(1, GameSettings.Instance.getCurrSaveSlot().enemieKillCount);
        Assert.Contains("AudioSource at (0, 0, 0): plays enemieClip at volume 0.5", Play.output.ToString());
    }

    [Fact]
    public void arrowIgnoresSecondCollisionAndStaysSilentWhenMuted()
    {
        Play.fresh();
        PlayerPrefs.SetInt(SoundManager.soundMutedKey, 1);
        GameObject arrow = spawnArrow();
        arrow.SendMessage("OnCollisionEnter", new Collision(Play.find("Wall")));
        // Once stuck in the wall, the arrow ignores a later collision; with the muted key at 1, no
        // clip plays.
        arrow.SendMessage("OnCollisionEnter", new Collision(Play.find("Enemie")));
        Assert.Same(Play.find("Wall").transform, arrow.transform.parent);
        Assert.True(Play.find("Enemie").activeSelf);
        Assert.DoesNotContain("plays", Play.output.ToString());
    }

    [Fact]
    public void cameraWidensOnNarrowScreensOnly()
    {
        Play.fresh(1024, 768);
        // The size stays 5 at 16:9 and becomes about 6.667 at 4:3, compared to three decimals.
        Assert.Equal(6.667f, Play.get<Camera>("Camera").orthographicSize, 3);
        Play.fresh(1920, 1080);
        Assert.Equal(5f, Play.get<Camera>("Camera").orthographicSize);
    }

    [Fact]
    public void imageAlternatesEachSecond()
    {
        Play.fresh();
        Image image = Play.get<Image>("ImageTimer");
        // The sprite starts as blank1 and swaps each second; the 1.1 s waits leave margin past
        // each switch.
        Assert.Equal("blank1", image.sprite.name);
        Play.wait(1.1f);
        Assert.Equal("blank0", image.sprite.name);
        Play.wait(1.1f);
        Assert.Equal("blank1", image.sprite.name);
    }

    [Fact]
    public void keptObjectsStayAndCopiesAreDestroyedOnLoad()
    {
        Play.fresh();
        GameObject managers = Play.find("Managers"), music = Play.find("Music"), menu = Play.find("MenuMain");
        GameObject gdprPanel = Play.find("GdprPanel");
        int printed = Play.output.ToString().Length;
        // Rebuilding prints only FB.ActivateApp, not FB.Init. GdprPanel, Managers and Music are
        // the same single instances as before, while MenuMain is replaced and the old one
        // destroyed.
        EngineLoop.UnloadScene();
        Scene.build();
        Assert.Equal("FB.ActivateApp", Play.output.ToString().Substring(printed).Trim());
        Assert.Same(gdprPanel, Play.find("GdprPanel"));
        Assert.False(gdprPanel.activeSelf);
        // The kept panel is inactive after reload, yet pressing yes still makes GdprPanelYes
        // active in the hierarchy.
        AdsManager.Instance.gdprAskYesPressed();
        Assert.True(Play.find("GdprPanelYes").activeInHierarchy);
        Assert.Same(managers, EngineLoop.SceneObjects.Single(o => o.name == "Managers"));
        Assert.Same(music, EngineLoop.SceneObjects.Single(o => o.name == "Music"));
        Assert.NotSame(menu, Play.find("MenuMain"));
        Assert.False(menu);
        Assert.Same(managers.transform, GameSettings.Instance.transform.parent);
    }

    [Fact]
    public void messagePopupShowsClosesAndGoes()
    {
        Play.fresh();
        MenuMain.Instance.showMenuMsg("hello");
        Assert.Equal("hello", Play.lastMessage());
        GameObject popup = Play.find("MsgMenu(Clone)");
        // Closing sets intPar to 2 and leaves the popup in place; only endHideAnim removes it.
        popup.GetComponent<MsgMenu>().pressedClozeBtn();
        Assert.Equal(2, Play.intPar("MsgMenu(Clone)"));
        popup.GetComponent<MsgMenu>().endHideAnim();
        Assert.Null(Play.find("MsgMenu(Clone)"));
    }

    [Fact]
    public void panelsSetTheirAnimatorStates()
    {
        Play.fresh();
        PanelArrowsAddedScript arrows = Play.get<PanelArrowsAddedScript>("PanelArrowsAdded");
        // Panels use intPar 1 for show and 2 for hide; show(7) also writes +7 into AddCountText.
        arrows.show(7);
        Assert.Equal(("+7", 1), (Play.get<Text>("AddCountText").text, Play.intPar("PanelArrowsAdded")));
        arrows.endAnim();
        Assert.Equal(2, Play.intPar("PanelArrowsAdded"));

        Play.get<PanelDamageScript>("PanelDamage").show();
        Assert.Equal(1, Play.intPar("PanelDamage"));
        Play.get<PanelDamageScript>("PanelDamage").hide();
        Assert.Equal(2, Play.intPar("PanelDamage"));
    }

    [Fact]
    public void loadingSpinnerTurnsOnlyWhileShown()
    {
        Play.fresh();
        Transform spinner = Play.find("LoadAnim").transform;
        Play.wait(0.5f);
        // The spinner does not turn before show, and after hide its angle stays where it stopped.
        Assert.Equal(0f, spinner.eulerAngles.z);
        Play.get<panelLoadingScript>("PanelLoading").show();
        Play.wait(0.5f);
        float turned = spinner.eulerAngles.z;
        Assert.NotEqual(0f, turned);
        Play.get<panelLoadingScript>("PanelLoading").hide();
        Play.wait(0.5f);
        Assert.Equal(turned, spinner.eulerAngles.z);
    }

    [Fact]
    public void waitForRealTimeResumesWhileTimeIsStopped()
    {
        Play.fresh();
        // Game time stays frozen across these waits; the resume message is absent at 1.9 s and
        // present by 2.1 s.
        Play.get<RealTimeWait>("RealTimeWait").pauseFor(2);
        float gameTime = Time.time;
        Play.wait(1.9f);
        Assert.DoesNotContain("WaitForRealTime: resumed", Play.output.ToString());
        Assert.Equal(gameTime, Time.time);
        Play.wait(0.2f);
        Assert.Contains("WaitForRealTime: resumed", Play.output.ToString());
    }

    [Fact]
    public void inventoryStandsInTheScene()
    {
        Play.fresh();
        InventoryS1 inventory = Play.get<InventoryS1>("Inventory");
        // The inventory's sound manager and camera fields point at the scene's Music and Camera
        // objects.
        Assert.Same(Play.find("Music"), inventory.Sound_Manager_S1);
        Assert.Same(Play.find("Camera"), inventory.MainCamera);
    }
}
