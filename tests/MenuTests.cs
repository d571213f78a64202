/*
 * Tests that drive the game scene through Host: each test starts the scene with Host.Start, sends
 * text commands such as "click start" through Run, and then checks scene objects by name, their
 * labels, sprites and alpha, and keys saved in PlayerPrefs. Parallel runs are turned off for the
 * assembly because the tests share one scene and one PlayerPrefs store.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The title, story and menu, driven by the host's commands on the scene it builds.
public class MenuTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test begins with no saved keys; keys set
    /// afterwards, before Host.Start, are what the started scene sees.
    /// </summary>
    public MenuTests() => PlayerPrefs.DeleteAll();

    /// <summary>
    /// Commands run in the given order, so each one acts on the scene left by the ones before it.
    /// </summary>
    internal static void Run(params string[] lines)
    {
        foreach (var line in lines) Host.Run(line);
    }

    internal static GameObject Find(string name) => GameObject.Find(name);
    internal static string Text(string name) => Find(name).GetComponent<Text>().text;
    /// <summary>
    /// Reads the sprite name from the child's Image; this throws if the child has no Image or no
    /// sprite.
    /// </summary>
    static string Sprite(Transform t) => t.GetComponent<Image>().sprite.name;

    [Fact]
    public void StartOpensTheMenuAndTheStoryTheFirstTime()
    {
        Host.Start();
        Run("click start");
        Assert.Null(Find("start"));
        Assert.Equal("1/2", Text("page"));
        Assert.NotNull(Find("storypad"));
        // With level15 saved as 1, the next start opens the menu on page 2 instead of page 1.
        PlayerPrefs.SetInt("level15", 1);
        Host.Start();
        Run("click start");
        Assert.Equal("2/2", Text("page"));
    }

    [Fact]
    public void StoryFadesInFourPicturesThenClosesForGood()
    {
        Host.Start();
        Run("click start");
        // The four images are gathered before any click, and each click on the story raises the
        // next one's alpha from 0 to 1.
        var pictures = new[] { 1, 2, 3, 4 }.Select(i => Find("picture" + i).GetComponent<Image>()).ToArray();
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(0, pictures[i].color.a);
            Run("click story");
            Assert.Equal(1, pictures[i].color.a);
        }
        // A fifth click closes the story and saves story as 1, so a later start skips it.
        Run("click story");
        Assert.Null(Find("storypad"));
        Assert.Equal(1, PlayerPrefs.GetInt("story", 0));
        Host.Start();
        Run("click start");
        Assert.Null(Find("storypad"));
    }

    [Fact]
    public void SecondPageShowsLevels16To30WithTheirStars()
    {
        PlayerPrefs.SetInt("level17", 2);
        Host.Start();
        Run("click start", "click next");
        Assert.Equal("2/2", Text("page"));
        Assert.Null(Find("next"));
        Assert.NotNull(Find("prev"));
        Transform first = Find("btn1").transform, second = Find("btn2").transform, last = Find("btn15").transform;
        Assert.Equal(new[] { "51", "56", "53", "50" }, new[] { Sprite(first.GetChild(0)), Sprite(first.GetChild(1)), Sprite(last.GetChild(0)), Sprite(last.GetChild(1)) });
        // Only btn2, which is level 17 with 2 saved, shows children 2 and 3.
        Assert.Equal(new[] { false, false, false }, new[] { 2, 3, 4 }.Select(i => first.GetChild(i).gameObject.activeSelf));
        Assert.Equal(new[] { true, true, false }, new[] { 2, 3, 4 }.Select(i => second.GetChild(i).gameObject.activeSelf));
        Run("click prev");
        Assert.Equal("1/2", Text("page"));
        // The same btn2 object stands for level 2 on page 1, which has nothing saved, so its child
        // 2 turns off.
        Assert.False(second.GetChild(2).gameObject.activeSelf);
    }

    [Fact]
    public void LevelButtonOpensItsLevelAndPauseLeadsBackToTheMenu()
    {
        Host.Start();
        Run("click start", "click next", "click btn3");
        // The third button on page 2 opens level 18, which is 15 plus 3.
        Assert.Equal(18, Find("touch").GetComponent<throws>().mylevel);
        Assert.Equal("left:8", Text("left"));
        Assert.Null(Find("choosep"));
        Run("click pause");
        Assert.NotNull(Find("pausep"));
        Run("click back");
        Assert.Null(Find("pausep"));
        Run("click pause", "click menu");
        Assert.Null(Find("pausep"));
        Assert.Null(Find("level18"));
        Assert.Equal("2/2", Text("page"));
    }

    [Fact]
    public void ClosedGuideStaysHiddenAtTheNextStart()
    {
        Host.Start();
        Run("click start", "click btn1");
        Run("click guide");
        Assert.Null(Find("guide"));
        Host.Start();
        Run("click start", "click btn1");
        Assert.Null(Find("guide"));
        Assert.NotNull(Find("level1"));
    }

    [Fact]
    public void SoundsZeroToFourRotateOverFiveSources()
    {
        Host.Start();
        var sound = Find("soundl").GetComponent<soundl>();
        // Reports which of the seven sources, sound0 to sound6, is playing.
        bool[] Playing() => Enumerable.Range(0, 7).Select(i => Find("sound" + i).GetComponent<AudioSource>().isPlaying).ToArray();
        sound.playsound(0);
        // Sound 0 plays on the second source, not the first.
        Assert.Equal(new[] { false, true, false, false, false, false, false }, Playing());
        for (int i = 1; i < 5; i++) sound.playsound(i);
        Assert.Equal(new[] { true, true, true, true, true, false, false }, Playing());
        sound.playsound(6);
        Assert.Equal(new[] { true, true, true, true, true, false, true }, Playing());
        sound.playsound(5);
        Assert.True(Playing()[5]);
    }
}
