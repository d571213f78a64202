/*
 * Plays level 1 through the host's text commands and checks the level script, the scene and the
 * saved settings. The constructor resets saved settings, restarts the host and clicks start then
 * btn1, so each test begins on a new copy of the level, with the throws script of touch kept in
 * level. Shoot is one pull from (0, 0) to (-100, -100) and a release there, Star names an active
 * star by colour, and ShootAStar spends one arrow on one star. Run, Find and Text come from
 * MenuTests.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static MenuTests;

// A level played through the host's commands: level 1 of the menu, its placeholder layout.
public class LevelTests
{
    readonly throws level;
    /// <summary>
    /// Read anew on every use, so it follows whichever arrow the level script holds now.
    /// </summary>
    arrowme Arrow => level.arrowme1;

    public LevelTests()
    {
        // Cleared before Start, so no rating or guide flag saved by an earlier test carries over.
        PlayerPrefs.DeleteAll();
        Host.Start();
        Run("click start", "click btn1");
        level = Find("touch").GetComponent<throws>();
    }

    static void Shoot() => Run("down 0 0", "drag -100 -100", "up -100 -100");

    /// <summary>
    /// With same false it picks a star of any other colour; First throws when none is left.
    /// </summary>
    static string Star(int colour, bool same = true) =>
        Engine.Active().First(go => go.tag == "stars" && (go.GetComponent<star>().num == colour) == same).name;

    // One arrow that hits one star of its colour, then the ground unless the level is won.
    void ShootAStar()
    {
        Shoot();
        Run("hit arrow " + Star(Arrow.colornum));
        // After the last star the level is gone, and the arrow with it, so no ground hit is sent.
        if (Find("arrow")) Run("hit arrow ground");
    }

    [Fact]
    public void AimPutsTheDotsOnTheCurveWithinItsLimits()
    {
        // A long steep pull is held at angle 80 and power 6; dot i+1 then sits at x = -620 + cos
        // 80° × 84i and y = -260 + sin 80° × 120i - 2.9i², so dot2 is near (-605.4, -144.7).
        Run("down 0 0", "drag -30 -400");
        Assert.Equal(80, level.angle1);
        Assert.Equal(6, level.beilv);
        for (int i = 0; i < 10; i++)
        {
            var dot = Find("dot" + (i + 1)).transform.localPosition;
            Assert.Equal(-620 + Mathf.Cos(80 * Mathf.PI / 180) * 14 * i * 6, dot.x, 3);
            Assert.Equal(-260 + Mathf.Sin(80 * Mathf.PI / 180) * 20 * i * 6 - 2.9f * i * i, dot.y, 3);
        }
        Run("drag -10 -10");
        Assert.Equal(45, level.angle1, 3);
        Assert.Equal(1, level.beilv);
        Run("drag -100 50");
        Assert.Equal(0, level.angle1);
        // Pulling forward removes the dots, and releasing there shoots nothing: eight arrows are
        // left and gravity stays off.
        Run("drag 50 -50");
        Assert.Null(Find("dot1"));
        Run("up 50 -50");
        Assert.Equal("left:8", Text("left"));
        Assert.Equal(0, Arrow.myrigid.gravityScale);
    }

    [Fact]
    public void ReleaseShootsAndTheNextColourComesUpWhenTheArrowEnds()
    {
        int next = level.nextArrowColor;
        Shoot();
        var body = Arrow.myrigid;
        // In flight gravity is scaled by 98; the x velocity has no gravity term, so after one
        // frame it still equals the value built from the 45 degree pull and the power.
        Assert.Equal(98, body.gravityScale);
        Assert.Equal(Mathf.Cos(Mathf.PI / 4) * 130 * level.beilv * 0.7f * Engine.step, body.velocity.x, 3);
        Assert.Equal("left:7", Text("left"));
        Assert.True(Find("sound5").GetComponent<AudioSource>().isPlaying);
        Assert.Null(Find("guide"));
        Assert.Equal(1, PlayerPrefs.GetInt("guideoff", 0));
        Run("down 0 0");
        Assert.Null(Find("dot1"));
        Run("hit arrow ground");
        Assert.Null(Find("arrow"));
        Assert.Equal(next, Arrow.colornum);
        // The next colour moves up, and bigammo shows the sprite named 2 followed by that colour.
        Assert.Equal("2" + next, Find("bigammo").GetComponent<Image>().sprite.name);
        Run("down 0 0", "up 0 0");
        Assert.Equal("left:7", Text("left"));
    }

    [Fact]
    public void FlyingArrowFacesItsVelocity()
    {
        Shoot();
        Run("frame 5");
        var velocity = Arrow.myrigid.velocity;
        Assert.Equal(Mathf.Atan(velocity.y / velocity.x) * 180 / Mathf.PI, Arrow.transform.localRotation.eulerAngles.z, 3);
    }

    [Fact]
    public void StarOfTheArrowsColourScoresAndAnyOtherEndsTheArrow()
    {
        Shoot();
        int colour = Arrow.colornum;
        string same = Star(colour);
        Run("hit arrow " + same);
        Assert.Null(Find(same));
        Assert.Equal("100", Text("points"));
        // A star of the arrow's colour is removed for 100 points, plays one of sound0 to sound4
        // and starts fire1 tinted by colour: 0 yellow, 1 red, 2 blue, 3 green.
        Assert.Contains(Enumerable.Range(0, 5), i => Find("sound" + i).GetComponent<AudioSource>().isPlaying);
        Assert.True(Find("fire1").GetComponent<Animation>().isPlaying);
        Assert.Equal(new[] { Color.yellow, Color.red, Color.blue, Color.green }[colour], Find("fire1").GetComponent<Image>().color);
        int next = level.nextArrowColor;
        string other = Star(colour, false);
        Run("hit arrow " + other);
        Assert.NotNull(Find(other));
        Assert.Null(Find("arrow"));
        Assert.Equal(next, Arrow.colornum);
        Run("click split");
        Shoot();
        int current = Arrow.colornum;
        // Split arrows that end vanish, while the main arrow flies on with its colour unchanged.
        Run("hit split1 " + Star(current, false), "hit split2 ground");
        Assert.Null(Find("split1"));
        Assert.Null(Find("split2"));
        Assert.NotNull(Find("arrow"));
        Assert.Equal(current, Arrow.colornum);
    }

    [Fact]
    public void CloudsFadeOneByOneAsStarsFall()
    {
        var clouds = new[] { 1, 2, 3, 4, 5 }.Select(i => Find("cloud" + i).GetComponent<Image>()).ToArray();
        for (int hits = 1; hits <= 5; hits++)
        {
            ShootAStar();
            // 6 stars and 5 clouds: cloud i fades once (i+1)/6 or fewer of the stars are left.
            Assert.Equal(Enumerable.Range(0, 5).Select(i => i >= 5 - hits ? 0f : 1f), clouds.Select(c => c.color.a));
        }
    }

    [Fact]
    public void HittingEveryStarWinsAndSavesTheBestRating()
    {
        Shoot();
        // One arrow is wasted first; then six stars give 600 star points and the arrows 500, and
        // the 1100 total meets the two-star mark of 1100 but not the 1600 for three.
        Run("hit arrow ground");
        for (int i = 0; i < 6; i++) ShootAStar();
        Assert.Null(Find("level1"));
        Assert.Equal(new[] { "600分", "500分", "1100分" }, new[] { "starpoints", "arrowpoints", "totalpoints" }.Select(Text));
        Assert.True(Find("star2").activeSelf);
        Assert.Null(Find("star3"));
        Assert.Equal(2, PlayerPrefs.GetInt("level1", 0));
        Find("winpanel").GetComponent<setpoints>().updateall(6, 0, 1600, 1100, 1);
        Assert.Null(Find("star2"));
        Assert.Equal(2, PlayerPrefs.GetInt("level1", 0));
        Run("click menu");
        Assert.Null(Find("winpanel"));
        // Back on the menu the page reads 1/2: 30 levels at 15 buttons a page.
        Assert.Equal("1/2", Text("page"));
    }

    [Fact]
    public void LastArrowEndingWithoutAWinLoses()
    {
        // Only the eighth ended arrow, the last of 8, brings up the lose panel.
        for (int i = 0; i < 8; i++)
        {
            Assert.Null(Find("losepanel"));
            Shoot();
            Run("hit arrow ground");
        }
        Assert.NotNull(Find("losepanel"));
        Assert.Null(Find("level1"));
        Run("click menu");
        Assert.Equal("1/2", Text("page"));
    }

    [Fact]
    public void ChangeSwapsTheColoursButNotOnTheLastArrow()
    {
        int current = Arrow.colornum, next = level.nextArrowColor;
        // Change swaps the current and next colours, and ammo then shows the colour that is now
        // current.
        Run("click change");
        Assert.Equal(next, Arrow.colornum);
        Assert.Equal(current, level.nextArrowColor);
        Assert.Equal("2" + next, Find("ammo").GetComponent<Image>().sprite.name);
        for (int i = 0; i < 7; i++) Run("down 0 0", "drag -100 -100", "up -100 -100", "hit arrow ground");
        current = Arrow.colornum;
        Run("click change");
        Assert.Equal(current, Arrow.colornum);
    }

    [Fact]
    public void PowerUpsChangeOneShotEachAndSpendTheSharedCount()
    {
        var count = Find("count").GetComponent<Text>();
        // A power-up takes one from the shared count of 3, hides the skills and shows sprite 41 on
        // bufficon.
        Run("click split");
        Assert.Equal("2", count.text);
        Assert.Null(Find("skills"));
        Assert.Equal("41", Find("bufficon").GetComponent<Image>().sprite.name);
        Shoot();
        var splits = new[] { 1, 2, 3 }.Select(i => Find("split" + i).GetComponent<arrowme>()).ToArray();
        Assert.All(splits, s => Assert.Equal(Arrow.colornum, s.colornum));
        Assert.True(Arrow.myrigid.velocity.x > splits[0].myrigid.velocity.x && splits[0].myrigid.velocity.x > splits[1].myrigid.velocity.x);
        Run("hit arrow ground");
        Assert.NotNull(Find("skills"));
        Run("click huge");
        Shoot();
        Assert.Equal(2, Arrow.transform.localScale.x);
        Run("hit arrow ground", "click super");
        Assert.Equal(1, Arrow.transform.localScale.x);
        Shoot();
        // super turns gravity off, and a star of another colour does not end that arrow.
        Assert.Equal(0, Arrow.myrigid.gravityScale);
        Run("hit arrow " + Star(Arrow.colornum, false));
        Assert.NotNull(Find("arrow"));
        Run("hit arrow ground", "click split");
        Assert.Equal("0", count.text);
        Assert.NotNull(Find("skills"));
        Assert.Null(Find("buff"));
    }

    [Fact]
    public void BalloonPushesAndPortalMovesTheArrow()
    {
        Shoot();
        float vy = Arrow.myrigid.velocity.y;
        Run("hit arrow balloon");
        // The balloon's push of 1000 less one frame of gravity at scale 98, times the step: (1000
        // - 961.38) × 0.02 ≈ 0.77 is added to vy.
        Assert.Equal(vy + (1000 - 9.81f * 98) * Engine.step, Arrow.myrigid.velocity.y, 3);
        Run("hit arrow hole1");
        var there = Find("hole2").transform.localPosition;
        // hole1 sends the arrow to within 2 units of hole2 and sets holebtn[1]; hitting hole2
        // while it is set leaves the arrow there, and leaving clears it.
        Assert.Equal(there.x, Arrow.transform.localPosition.x, 2.0);
        Assert.Equal(there.y, Arrow.transform.localPosition.y, 2.0);
        Assert.True(Arrow.holebtn[1]);
        Run("hit arrow hole2");
        Assert.Equal(there.x, Arrow.transform.localPosition.x, 2.0);
        Run("leave arrow hole2");
        Assert.False(Arrow.holebtn[1]);
    }
}
