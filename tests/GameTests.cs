using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes as the example builds them, with the commands a player types.</summary>
public class GameTests
{
    static void Play(params string[] commands)
    {
        foreach (string command in commands) Host.Do(command);
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;
    static bool Shown(string name) => GameObject.Find(name) != null;
    /// <summary>
    /// Throws a NullReferenceException when the object is not found, so call it only on objects the
    /// test expects to exist.
    /// </summary>
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;
    /// <summary>How many lines since the last scene load hold this text.</summary>
    static int Logged(string part) => Engine.log.Skip(Engine.log.FindLastIndex(line => line.Contains(" loaded"))).Count(line => line.Contains(part));
    static Transform Where(string name) => GameObject.Find(name).transform;

    /// <summary>The forest after the order scene of level 1 (Наклз: ягоды, кофе, огурец).</summary>
    static void Forest()
    {
        Host.Start(1);
        Play("wait 0.1");
        SceneManager.LoadScene(2);
        Play("wait 0.1");
    }

    /// <summary>The receive scene of a level, after these ingredients were collected.</summary>
    static void Receive(int level, params string[] collected)
    {
        Host.Start(1);
        Play("wait 0.1");
        // The level and items are set before loading scene 3, so the receive scene finds them when
        // it starts.
        Storage.Instance.GameLevel = level;
        Storage.Instance.collectedItems.AddRange(collected);
        SceneManager.LoadScene(3);
        Play("wait 0.1");
    }

    [Fact]
    public void PlayStartsLevelOneAndTheMenuFromTheCreditsResetsTheLevel()
    {
        Host.Start(1);
        // Level 4 is set first so the reset to 1 made by the Menu button is visible.
        Storage.Instance.GameLevel = 4;
        SceneManager.LoadScene(4);
        Play("wait 0.1", "click Menu");
        Assert.Equal(0, Scene);
        Assert.Equal(1, Storage.Instance.GameLevel);
        Play("click Play", "wait 0.1");
        Assert.Equal(1, Scene);
        Assert.Equal(1, Logged("Наклз(Clone) appears"));
    }

    [Fact]
    public void ControlsButtonTogglesThePanelAndSpeaksUnlessAPhraseIsPlaying()
    {
        Host.Start(0);
        Play("click Controls");
        Assert.True(Shown("ControlsMenu"));
        Assert.Equal(1, Logged("Player plays speech"));
        // At this point the first phrase is still playing, so this click only hides the panel.
        Play("wait 1", "click Controls");
        Assert.False(Shown("ControlsMenu"));
        Play("click Controls", "wait 1.4");
        Assert.True(Shown("ControlsMenu"));
        Assert.False(GameObject.Find("Player").GetComponent<AudioSource>().isPlaying);
        // The total of two means the four clicks after the first start exactly one more speech.
        Play("click Controls", "click Controls");
        Assert.Equal(2, Logged("Player plays speech"));
    }

    [Fact]
    public void SpriteButtonsReactToThePointer()
    {
        Host.Start(0);
        Play("wait 0.1");
        var sprite = GameObject.Find("Play").GetComponent<SpriteRenderer>();
        Assert.Equal("Play off", sprite.sprite.name);
        Play("hover Play");
        Assert.Equal("Play on", sprite.sprite.name);
        Forest();
        Play("click Stop");
        // The log line ends in "] Click", and exactly one is logged for the Stop sprite button.
        Assert.Equal(1, Logged("] Click"));
    }

    [Fact]
    public void ExitQuitsFromTheMenuAndTheCredits()
    {
        Host.Start(0);
        Play("click Exit");
        Assert.True(Application.quitting);
        Host.Start(4);
        Play("click Exit");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void OrderTalkEndsWithTheErrandTheIngredientsAndTheNextButton()
    {
        Host.Start(0);
        Play("click Play", "wait 1.1");
        Assert.Equal(1, Logged("Наклз(Clone) appears"));
        Assert.Equal("Здарова, Наклз! Как тур по Уганде?", Text("CookText"));
        // With the earlier 1.1, this makes 3.1 seconds before the first space, long enough for the
        // cook's first phrase to finish.
        Play("wait 2", "space");
        Assert.Equal("В Уганде жарко, братан.", Text("VisitorText"));
        Play("wait 2.1", "space");
        Assert.Equal("Чего желаешь сегодня?", Text("CookText"));
        Play("wait 2.1", "space", "wait 2.1", "space");
        Assert.Equal("Ни слова более! Соник, принеси мне ягоды, кофе и огурец.", Text("CookText"));
        Assert.Equal("кофе", GameObject.Find("Ingredient2").GetComponent<Image>().sprite.name);
        Assert.True(Shown("Next"));
        // Five seconds later the ingredient display is gone, while the Next button stays.
        Play("wait 5");
        Assert.False(Shown("ShowedIngredients"));
        Play("click Next");
        Assert.Equal(2, Scene);

        // Тейлз has one line, so the talk ends on his turn: the errand is still the cook's.
        Storage.Instance.GameLevel = 2;
        SceneManager.LoadScene(1);
        Play("wait 1.1", "wait 2", "space", "wait 2.1", "space", "wait 2.1", "space");
        Assert.Equal("Один момент! Соник, тащи мяту, ягоды и слизь.", Text("CookText"));
        Assert.False(Shown("VisitorBubble"));
        Assert.Equal(3, Logged("Cook plays speech"));
    }

    [Fact]
    public void StorageIsKeptAndTakesTheNextVisitorsDish()
    {
        Host.Start(1);
        var storage = Storage.Instance;
        storage.collectedItems.Add("мох");
        storage.GameLevel = 2;
        SceneManager.LoadScene(1);
        Play("wait 0.1");
        // The kept Storage survives the reload, and the Storage that the new scene brings is the
        // one destroyed, logged exactly once.
        Assert.Same(storage, Storage.Instance);
        Assert.Equal(1, Logged("Storage destroyed"));
        // The reload empties the collected items, and the list now comes from the level 2
        // visitor's dish.
        Assert.Empty(storage.collectedItems);
        Assert.Equal(new[] { "мята", "ягоды", "слизь" }, storage.GiveIngredientList());
    }

    [Fact]
    public void ForestPutsTheOrderedIngredientsOnSpawnPointsAndFillsTheRest()
    {
        Forest();
        // Eight clones: the three ordered ingredients plus the filler spawned on the remaining
        // points.
        Assert.Equal(8, Logged("(Clone) appears"));
        Assert.All(new[] { "ягоды", "кофе", "огурец" }, name => Assert.True(Shown(name + "(Clone)")));
    }

    [Fact]
    public void PlayerWalksWithAnimationAndStepsUntilTheTimeIsUp()
    {
        Forest();
        Play("move 1 0 1");
        float x = Where("Player").position.x;
        // One second of moving right covers between 4.8 and 5 units.
        Assert.InRange(x, 4.8f, 5);
        Assert.Equal(1, Logged("Player AnimationNum = 3"));
        Assert.True(Logged("Player plays step") > 1);
        // The camera follows to the right but stays behind the player.
        Assert.InRange(Where("Camera").position.x, 0.1f, x);
        Play("wait 60");
        x = Where("Player").position.x;
        Play("move -1 0 1");
        // Once 60 more seconds have passed the time is up, so a move command leaves x unchanged.
        Assert.Equal(x, Where("Player").position.x);
    }

    [Fact]
    public void CameraStaysInsideItsLimits()
    {
        Forest();
        Play("move 1 1 10");
        // The expected x is 20 − 5·16/9 ≈ 11.11 and y is 12 − 5 = 7, both checked to two decimals
        // after ten seconds of moving up and right.
        Assert.Equal(20 - 5 * 16f / 9, Where("Camera").position.x, 2);
        Assert.Equal(12 - 5, Where("Camera").position.y, 2);
    }

    [Fact]
    public void WalkingIntoAnIngredientPutsItIntoTheInventory()
    {
        Forest();
        string name = Engine.log.Single(line => line.EndsWith("appears at (0, 4)")).Split(' ')[1].Replace("(Clone)", "");
        Play("move 0 1 1");
        Assert.Equal(new[] { name }, Storage.Instance.collectedItems);
        Assert.True(GameObject.Find("Player").GetComponent<Inventory>().isFool[0]);
        // The first slot button appears at (-4, -8).
        Assert.Equal(1, Logged("SlotButton(Clone) appears at (-4, -8)"));
        Assert.Equal(1, Logged("PlayerAudioSource plays pickup"));
        Assert.Equal(1, Logged(name + "(Clone) destroyed"));
    }

    [Fact]
    public void FullInventoryRecordsNothingButTheIngredientStillGoes()
    {
        Forest();
        var inventory = GameObject.Find("Player").GetComponent<Inventory>();
        // Marks all eight slots taken before the walk.
        for (int i = 0; i < 8; i++) inventory.isFool[i] = true;
        Play("move 0 1 1");
        Assert.Empty(Storage.Instance.collectedItems);
        Assert.Equal(0, Logged("SlotButton(Clone) appears"));
        // The touched ingredient is still destroyed even though nothing is recorded.
        Assert.Equal(1, Logged("(Clone) destroyed"));
    }

    [Fact]
    public void TimerCountsDownWarnsInTheLast35SecondsAndOpensTheEndPanel()
    {
        Forest();
        // The timer shows 59 right after the forest loads.
        Assert.Equal("00 : 59", Text("TimerText"));
        Play("wait 24.8");
        Assert.Equal(0, Logged("plays warning"));
        // The first warning falls between 24.8 and 25.2 seconds, so warnings begin when about 35
        // seconds remain.
        Play("wait 0.4");
        Assert.Equal(1, Logged("plays warning"));
        Play("wait 10");
        // Ten more seconds bring the count to three.
        Assert.Equal(3, Logged("plays warning"));
        Assert.False(Shown("EndPanel"));
        Play("wait 25");
        // After 60.2 seconds in total the timer reads zero, and the End button becomes usable.
        Assert.Equal("00 : 00", Text("TimerText"));
        Play("click End");
        Assert.Equal(3, Scene);
    }

    [Fact]
    public void GradingFillsTheDishTabWithTheVisitorsResultDish()
    {
        Receive(1, "огурец", "кофе", "ягоды");
        Assert.Equal(Result.Good, DeliveryChecker.Instance.Assessment);
        Assert.Equal(1, Logged("DishName: Угандийский салат"));
    }

    [Fact]
    public void GradesCountEachDishIngredientOnce()
    {
        // Worms appear twice here, yet only one matching ingredient counts, so the grade stays
        // Bad.
        Receive(3, "черви", "черви", "лук");
        Assert.Equal(Result.Bad, DeliveryChecker.Instance.Assessment);
        Assert.Equal(1, Logged("DishName: Чистый бульон"));
        // Calling Receive again restarts the game from scene 1. One worm and moss twice give
        // Neutral.
        Receive(3, "черви", "мох", "мох");
        Assert.Equal(Result.Neutral, DeliveryChecker.Instance.Assessment);
    }

    [Fact]
    public void ReceiveTalkGivesTheReactionAndTheCommentForTheGrade()
    {
        // Only two of level 1's three ordered ingredients are delivered.
        Receive(1, "ягоды", "кофе");
        Play("wait 1");
        Assert.Equal("Bon appetit, Наклз!", Text("CookText"));
        Assert.True(Shown("DishTab"));
        Play("wait 2.1", "space");
        Assert.Equal("Съедобно. Но не по-угандийски.", Text("VisitorText"));
        Play("wait 2.1", "space");
        Assert.Equal("Ты мог бы и лучше, Соник.", Text("CookText"));
        Assert.False(Shown("DishTab"));
        Assert.Equal(1, Logged("Наклз(Clone) plays music"));
        Assert.True(Shown("Next"));
    }

    [Fact]
    public void NextBringsTheNextLevelsVisitor()
    {
        Receive(1);
        // 3.1 seconds lets the reaction finish before the first space, and 2.1 covers the
        // visitor's comment.
        Play("wait 3.1", "space", "wait 2.1", "space", "click Next", "wait 0.1");
        Assert.Equal(1, Scene);
        Assert.Equal(2, Storage.Instance.GameLevel);
        Assert.Equal(1, Logged("Тейлз(Clone) appears"));
    }

    [Fact]
    public void NextAfterLevelFourLoadsTheCredits()
    {
        Receive(4);
        Play("wait 3.1", "space", "wait 2.1", "space", "click Next");
        Assert.Equal(4, Scene);
        // The level stays at 4 when the credits load.
        Assert.Equal(4, Storage.Instance.GameLevel);
    }

    [Fact]
    public void CreditsAlternateLinesUntilTheSideWhoseTurnItIsRunsOut()
    {
        Host.Start(4);
        Play("wait 2.1");
        Assert.Equal("Все гости накормлены!", Text("CookText"));
        Play("wait 2.1", "space");
        Assert.Equal("Это было весело!", Text("PlayerText"));
        // Only the side whose turn it is keeps its bubble.
        Assert.False(Shown("CookBubble"));
        Play("wait 2.1", "space", "wait 2.1", "space", "wait 2.1", "space");
        Assert.Equal("До встречи на кухне!", Text("CookText"));
        // After the cook's last line the bubble is still shown 1.1 seconds later, and both bubbles
        // are gone 0.1 seconds after that.
        Play("wait 2.1", "space", "wait 1.1");
        Assert.True(Shown("CookBubble"));
        Play("wait 0.1");
        Assert.False(Shown("CookBubble"));
        Assert.False(Shown("PlayerBubble"));
    }

    [Fact]
    public void SpaceIsIgnoredWhileAPhrasePlays()
    {
        Host.Start(1);
        // At 1.1 seconds the cook's first phrase is still playing, so this space brings no reply.
        Play("wait 1.1", "space");
        Assert.False(Shown("VisitorBubble"));
        Play("wait 2", "space");
        Assert.True(Shown("VisitorBubble"));
        Host.Start(4);
        Play("wait 2.1", "space");
        Assert.False(Shown("PlayerBubble"));
    }

    [Fact]
    public void SpaceAfterTheEndOfTheTalkGivesNoMoreLines()
    {
        Host.Start(1);
        // The fifth space comes after the talk has ended and shows no visitor bubble.
        Play("wait 3.1", "space", "wait 2.1", "space", "wait 2.1", "space", "wait 2.1", "space", "wait 2.1", "space");
        Assert.False(Shown("VisitorBubble"));
    }

    [Fact]
    public void StandingPlayerIsGroundedAndJumpsWhenTheGroundGoes()
    {
        Host.Start(0);
        Play("wait 0.1");
        var move = GameObject.Find("Player").GetComponent<PlayerMove>();
        Assert.True(move.isGrounded);
        // The footsteps sound plays once at the player's start position, (-5, 0).
        Assert.Equal(1, Logged("footsteps plays at (-5, 0)"));
        // Hiding the ground takes away what the player stands on, so within 0.1 seconds the player
        // is no longer grounded and jumping is logged.
        GameObject.Find("Ground").SetActive(false);
        Play("wait 0.1");
        Assert.False(move.isGrounded);
        Assert.Equal(1, Logged("Player isJumping = True"));
    }

    [Fact]
    public void EveryFifthFragmentMakesAnExperiencePoint()
    {
        Host.Start(0);
        var tracker = new GameObject("Experience").AddComponent<ExperienceTracker>();
        // expPointCount is a private instance field, so the test reads it by reflection.
        var points = typeof(ExperienceTracker).GetField("expPointCount", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 4; i++) tracker.AddFragment();
        // GetValue returns a boxed int. Assert.Equal compares it with the boxed 0 through Equals,
        // so the value is compared, not the reference.
        Assert.Equal(0, points.GetValue(tracker));
        tracker.AddFragment();
        Assert.Equal(1, points.GetValue(tracker));
        tracker.SpendExpPoint();
        Assert.Equal(0, points.GetValue(tracker));
    }
}
