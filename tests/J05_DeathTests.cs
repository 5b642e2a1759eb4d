/*
 * Tests the death effects and the reload rules. Effect builds a prefab carrying a DeathNumber and
 * two saw halves, plus a PlayDeathAnimation that spawns it with set timings. The first test
 * registers effects 7 and 9, triggers a saw trap, and checks that only the clone numbered 9 shows
 * its saw halves while the camera shakes, the fade image turns red and the child animations play.
 * It then checks that the shake settles and the screen fades. The second test checks how long
 * DeathCounter keeps quick reload on, and when SaveTimeToReload reloads the level depending on
 * PlayerInfo.win.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// J5: the death effect that matches the death number, the camera shake and fade, and the reload rules.
public class J05_DeathTests : SectorTest
{
    /// <summary>
    /// Builds one effect prefab and its player. The two saw halves let a test tell which clone
    /// belongs to the matching death, since only that clone activates them.
    /// </summary>
    static PlayDeathAnimation Effect(int number, float reload)
    {
        var effect = UnityHost.CreatePrefab("Death " + number);
        effect.AddComponent<DeathNumber>().deathNumber = number;
        var saw = effect.AddComponent<SawDeathAnim>();
        saw.sawMesh01 = Child("Saw half", effect.transform);
        saw.sawMesh02 = Child("Saw half", effect.transform);
        var play = new GameObject("PlayDeathAnimation " + number).AddComponent<PlayDeathAnimation>();
        play.deathObject = effect;
        play.amount = 1;
        play.time = 0.5f;
        // The second test passes 0.5 here, so each reload falls inside its 1.2-second run windows.
        play.timeToRealod = reload;
        play.stopMoveTime = 0.3f;
        return play;
    }

    /// <summary>
    /// Returns the first live instance of T; used for components that exist only inside spawned
    /// effect clones.
    /// </summary>
    static T Played<T>() where T : Component => Object.FindObjectsOfType<T>()[0];

    [Fact]
    public void TheEffectWithTheMatchingNumberPlaysAllItsPartsWhileTheCameraShakesAndTheScreenFades()
    {
        Transform camera = null;
        Image image = null;
        Material material = new Material();
        Mesh frame = new Mesh();
        GameObject explosion = null;
        Sector(() =>
        {
            // The saw trap at x 8 kills with number 9, so the effect numbered 9 is the one
            // expected to play.
            Trap<SawEnemy>(8).GetComponent<SawEnemy>().audioSource = new GameObject("Saw sound").AddComponent<AudioSource>();
            camera = Make<CameraShake>(parent: new GameObject("Camera rig").transform).transform;
            var fade = new GameObject("Fade").AddComponent<FadeOutImage>();
            image = fade.image = fade.gameObject.AddComponent<Image>();
            fade.time = 0.4f;
            // The test expects the explosion's child renderer to be off before the death and on
            // after it.
            explosion = new GameObject("Char explosion") { tag = "CharExplosion" };
            Make<MeshRenderer>(parent: explosion.transform);

            Effect(7, 2);
            var t = Effect(9, 2).deathObject.transform;
            Make<MeshRenderer>(parent: Make<GunDeathAnim>(parent: t).transform);
            var gilotina = Make<GilotinaDeathAnim>(parent: t);
            gilotina.slicedPlayerBack = Child("Back", t);
            gilotina.slicedPlayerFront = Child("Front", t);
            var place = Make<PlaceMeshToEnemyPosition>(parent: t);
            place.mesh = UnityHost.CreatePrefab("Stain");
            place.mesh.AddComponent<MeshRenderer>();
            // The death height is 0.5 and y_Offset is 1, so the stain is expected at (8, 1.5), and
            // its x rotation of 30 must survive randomRotation.
            place.y_Offset = 1;
            place.randomRotation = true;
            place.mesh.transform.rotation = Quaternion.Euler(30, 0, 0);
            var blood = UnityHost.CreatePrefab("Blood");
            blood.AddComponent<PlayBloodObjectsParticles>();
            // All three frames are the same mesh, so whichever frame is showing must equal frame.
            Make<MeshFilter>(parent: blood.transform).gameObject.AddComponent<AnimationObjectsScript>()._sequence = new[] { frame, frame, frame };
            Make<PlayOneAnimation>(parent: t).animatedObject = blood;
            var random = Make<RunOnDeathRandomAnim>(parent: t);
            random.deathMesh = Make<Animator>(parent: t).transform;
            random.AnimationsCount = 3;
            var color = Make<ChangeMaterialColor>(parent: t);
            color.allMaterials = new[] { material };
            color.finalColor = Color.red;
            var change = Make<ChangeMeshesInSec>(parent: t);
            change.mesh = Make<MeshRenderer>(parent: t).gameObject;
            change.newMesh = Make<MeshRenderer>(parent: t).gameObject;
            change.time = 0.5f;
            var explode = Make<ExplosionAnimation>(parent: t);
            explode.middlePoint = Child("Middle", t).transform;
            explode.materials = new Material[0];
        }, -12, 20, 0, 20, 40, 0);
        // One step, before any death: the gun mesh, the new pieces and the explosion must all
        // still be hidden.
        UnityHost.Step();
        var gunMesh = Played<GunDeathAnim>().GetComponentInChildren<MeshRenderer>();
        var pieces = Played<ChangeMeshesInSec>().newMesh.GetComponent<MeshRenderer>();
        Assert.False(gunMesh.enabled || pieces.enabled || explosion.GetComponentInChildren<MeshRenderer>().enabled);

        Assert.True(UnityHost.RunUntil(() => log.Contains("death 9"), 1));
        // Two more steps let the spawned clone's components start and act.
        UnityHost.Step();
        UnityHost.Step();
        // Both effect clones exist, but only the one rooted at "Death 9(Clone)" has its saw halves
        // active.
        Assert.Equal(2, Object.FindObjectsOfType<SawDeathAnim>().Length);
        foreach (var saw in Object.FindObjectsOfType<SawDeathAnim>())
            Assert.Equal(saw.transform.root.name == "Death 9(Clone)", saw.sawMesh01.activeSelf && saw.sawMesh02.activeSelf);
        Assert.NotEqual(Vector3.zero, camera.position);
        // At this point the fade image is red, with green at 0.
        Assert.Equal((1f, 0f), (image.color.r, image.color.g));
        Assert.True(gunMesh.enabled && Played<GilotinaDeathAnim>().slicedPlayerFront.activeSelf);
        var stain = Played<PlaceMeshToEnemyPosition>().mesh;
        Assert.True(stain.GetComponent<MeshRenderer>().enabled);
        Assert.Equal(new Vector3(8, 1.5f), stain.transform.position);
        Assert.Equal(30, stain.transform.eulerAngles.x, 3);
        Assert.Same(frame, Played<AnimationObjectsScript>().GetComponent<MeshFilter>().mesh);
        Assert.InRange(Played<RunOnDeathRandomAnim>().deathMesh.GetComponent<Animator>().GetInteger("Random"), 1, 3);
        Assert.True(explosion.GetComponentInChildren<MeshRenderer>().enabled);

        // After 0.6 s the shake has settled back to local zero, and the swap set to 0.5 s has
        // turned the new mesh on.
        UnityHost.Run(0.6f);
        Assert.True(camera.localPosition.magnitude < 1e-3f);
        Assert.True(pieces.enabled);
        UnityHost.Run(1.3f);
        // By now the material has reached red. The image's red and green are 0, and its alpha lies
        // between 0.1 and 0.5.
        Color red = material.GetColor("_Color");
        Assert.Equal((1f, 0f), (red.r, System.MathF.Round(red.g, 3)));
        Assert.Equal((0f, 0f), (image.color.r, image.color.g));
        Assert.InRange(image.color.a, 0.1f, 0.5f);
        NoScriptErrors();
    }

    [Fact]
    public void QuickReloadLastsForTheDrawnNumberOfDeathsAndSaveTimeToReloadReloadsUnlessWon()
    {
        // reloads records the argument of each onLevelReload. The second handler copies the latest
        // value into traps, and the setup reads it on every rebuild.
        var reloads = new List<bool>();
        EventManager.onLevelReload += reloads.Add;
        bool traps = true;
        EventManager.onLevelReload += quick => traps = quick;
        DeathCounter counter = null;
        SaveTimeToReload save = null;
        Sector(() =>
        {
            Effect(9, 0.5f);
            save = new GameObject("Save").AddComponent<SaveTimeToReload>();
            // After a reload that is not quick, the sector rebuilds without the traps, so they
            // cause no more deaths.
            if (!traps) return;
            Trap<DestroyEnemies>(1.5f).GetComponent<DestroyEnemies>().enemies = new GameObject[0];
            Trap<SawEnemy>(5).GetComponent<SawEnemy>().audioSource = new GameObject("Saw sound").AddComponent<AudioSource>();
            // The counter carries DontDestroy; this check stops a second DeathCounter from being
            // made when the sector rebuilds.
            if (counter != null) return;
            counter = new GameObject("Deaths").AddComponent<DeathCounter>();
            counter.gameObject.AddComponent<DontDestroy>();
            counter.minDeaths = 2;
            counter.maxDeaths = 3;
        }, -12, 20, 0, 20, 100, 0);
        // Quick reload is on as soon as the counter exists.
        Assert.True(DeathCounter.quickReload);
        UnityHost.Run(1.2f);
        // DestroyEnemies at 1.5 logs death 0 before the saw at 5 logs death 9.
        Assert.Equal(new[] { "death 0", "death 9" }, log.GetRange(0, 2));
        Assert.Equal(new[] { true }, reloads);
        Assert.True(counter);
        UnityHost.Run(1.2f);
        // After the second reload, which is not quick, the counter object is gone and quickReload
        // is off.
        Assert.Equal(new[] { true, false }, reloads);
        Assert.False(counter);
        Assert.False(DeathCounter.quickReload);

        // Once save is deactivated, no reload comes within 3.9 s, and one comes within the next
        // 0.2 s.
        save.gameObject.SetActive(false);
        UnityHost.Run(3.9f);
        Assert.Equal(2, reloads.Count);
        Assert.True(UnityHost.RunUntil(() => reloads.Count == 3, 0.2f));
        // With win set, deactivating save again brings no reload within 4.5 s.
        PlayerInfo.win = true;
        save.gameObject.SetActive(false);
        UnityHost.Run(4.5f);
        Assert.Equal(3, reloads.Count);
        NoScriptErrors();
    }
}
