/*
 * Checks GunHina's power. The seed from the changing brick box sets timeScale to 0 and opens the
 * form-change panel. While the panel is open, GunHina replaces the player in the same spot. A
 * later Z resumes play. GunHina's bullets kill the first enemy that is alive, pass through ghosts,
 * break brick boxes and expire after a time. The Bullet property finds the first live bullet clone
 * by name, or null if there is none.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PowerTests
{
    static GameObject Bullet => Engine.Live.FirstOrDefault(o => o.name == "Bullet(Clone)");

    [Fact]
    public void SeedPausesForThePanelUntilZThenGunHinaTakesThePlayersPlace()
    {
        Play.Start();
        Play.Player.transform.position = new Vector3(9, -2);
        // The player jumps under the changing brick box at x 9 to release the seed, then is moved
        // onto the seed.
        Play.Keys("Z x30");
        Play.Keys("x5");
        var seed = Play.Find("PowerSeed(Clone)");
        var old = Play.Player;
        old.transform.position = seed.transform.position;
        Play.Keys("");
        var place = old.transform.position;
        Assert.Equal(0, Time.timeScale);
        // With time paused, MainCanvas is gone and the panel shows GunHina's name and image.
        Assert.Null(Play.Find("MainCanvas"));
        Assert.Equal("GunHina", Play.Find("Name").GetComponent<TMPro.TextMeshProUGUI>().text);
        Assert.Equal("GunHina", Play.Find("CharactorImage").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Play.Keys("Z");
        Play.Keys("x40");
        Assert.Equal(0, Time.timeScale); // Z before the lines had turned
        Assert.Equal(10f, Play.Find("UpLine").transform.localEulerAngles.z, 3);
        Assert.Equal(10f, Play.Find("UnderLine").transform.localEulerAngles.z, 3);
        var gunHina = Play.Player;
        Assert.IsType<GunHinaController>(gunHina);
        // GunHina stands where the old player took the seed, and both the player and the seed are
        // destroyed.
        Assert.Equal(place, gunHina.transform.position);
        Assert.True(old == null && seed == null);
        Play.Keys("Z");
        // This second Z sets timeScale back to 1, removes the panel and brings back MainCanvas.
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Play.Find("FormChangePanel"));
        Assert.NotNull(Play.Find("MainCanvas"));
    }

    [Fact]
    public void BulletKillsTheFirstLiveEnemyAndPassesGhosts()
    {
        Play.Start();
        var enemy = Play.Find("Arnyang2").GetComponent<Enemy>();
        Play.BecomeGunHina(40);
        Play.Keys("LeftArrow");
        Play.Keys("X");
        for (int i = 0; i < 60 && enemy.HP > 0; i++) Play.Keys("");
        // The first bullet sets the enemy's HP to 0, and is gone one frame later.
        Assert.Equal(0, enemy.HP);
        Play.Keys("");
        Assert.Null(Bullet);
        Play.Keys("X");
        Play.Keys("x20");
        Assert.True(Bullet.transform.position.x < enemy.transform.position.x - 1); // through the dying ghost
        Play.Keys("x10");
        Assert.True(enemy == null);
    }

    [Fact]
    public void BulletBreaksABrickBox()
    {
        Play.Start();
        var brick = Play.Find("BrickBox2");
        Play.BecomeGunHina(17);
        Play.Keys("X");
        Play.Keys("x20");
        Assert.False(brick.activeSelf);
        Assert.Null(Bullet);
    }

    [Fact]
    public void BulletFiredLeftFliesLeftAndIsGoneAfterFiveSeconds()
    {
        Play.Start();
        var player = Play.BecomeGunHina(10);
        Play.Keys("LeftArrow");
        Play.Keys("X");
        var bullet = Bullet;
        // A bullet fired to the left appears 0.5 left of GunHina at x 10 and flies at 12 units per
        // second, so 0.2 seconds later it is 2.4 further left.
        Assert.Equal(9.5f, bullet.transform.position.x, 1);
        Play.Keys("x10");
        Assert.True(bullet.GetComponent<SpriteRenderer>().flipX);
        Assert.Equal(9.5f - 12 * 0.2f, bullet.transform.position.x, 1);
        Play.Keys("x245");
        // These frames add up to more than five seconds at 0.02 per frame, so the bullet has been
        // destroyed.
        Assert.True(bullet == null);
    }
}
