// The host's part: builds each scene by build index with the game's data, in place of the scene and
// asset files, and sets the scripts' fields by name before Awake, as Unity's loader does.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Visitor i is paired by index with dishes[i], orderLines[i], receiveLines[i] and
    /// resultDishes[i]. Each of those tables has four rows in this same order, so adding or
    /// reordering a visitor means changing every table together.
    /// </summary>
    static readonly string[] visitorNames = { "Наклз", "Тейлз", "Доктор Эггман", "Дворник" };

    /// <summary>
    /// The first entry of each row is the dish name and the rest are its ingredients; dishes below
    /// splits the row at that point.
    /// </summary>
    static readonly string[][] recipes =
    {
        new[] { "Бодрый салат", "ягоды", "кофе", "огурец" },
        new[] { "Мятный десерт", "мята", "ягоды", "слизь" },
        new[] { "Болотный суп", "черви", "слизь", "мох" },
        new[] { "Рагу", "лук", "соя", "картошка" },
    };

    /// <summary>
    /// Each row becomes one Phrases asset in cookPhrases, in this order.
    /// </summary>
    static readonly string[][] cookLines =
    {
        new[] { "Чего желаешь сегодня?" },
        new[] { "Опять проголодался?" },
        new[] { "Только без роботов на моей кухне." },
        new[] { "Надеюсь, в этот раз всё будет как надо." },
    };

    /// <summary>
    /// One row per visitor, in visitorNames order; a row may hold several lines, each becoming one
    /// entry of that visitor's order Phrases.
    /// </summary>
    static readonly string[][] orderLines =
    {
        new[] { "В Уганде жарко, братан.", "Сделай мне что-нибудь бодрящее и свежее!" },
        new[] { "Я только что с полётов, хочу чего-нибудь сладкого." },
        new[] { "Мои роботы вечно голодны.", "Приготовь что-нибудь мерзкое." },
        new[] { "Прошлый суп был пересолен.", "Дай простой сытной еды." },
    };

    // Bad, Neutral, Good.
    static readonly string[][] receiveLines =
    {
        new[] { "Фу! Это не тот вкус, братан.", "Съедобно. Но не по-угандийски.", "Вот это вкус! Уважаю!" },
        new[] { "Ой... это точно еда?", "Вкусно, но чего-то не хватает.", "Объедение! Спасибо!" },
        new[] { "Слишком прилично! Где гадость?", "Сносно. Почти мерзко.", "Восхитительно отвратительно!" },
        new[] { "Опять ошибка! Я так и знал.", "Ну, сойдёт.", "Наконец-то! Без ошибок!" },
    };

    // Name and description for Bad, Neutral, Good.
    static readonly string[][] results =
    {
        new[] { "Вялый салат", "Огурец без ягод и кофе.", "Бодрый салат", "Почти как надо.", "Угандийский салат", "Ягоды, кофе и огурец." },
        new[] { "Липкая каша", "Слизь и ничего больше.", "Мятный десерт", "Сладко, но мало мяты.", "Летний десерт", "Мята, ягоды и слизь." },
        new[] { "Чистый бульон", "Ни одной гадости.", "Болотный суп", "Черви и слизь.", "Суп злодея", "Черви, слизь и мох." },
        new[] { "Пустая тарелка", "Всё опять не то.", "Рагу", "Лук и картошка.", "Сытное рагу", "Лук, соя и картошка." },
    };

    /// <summary>
    /// Four clips, speech1 to speech4, each 0.1 s long; every scene with talk hands this one asset
    /// to its AudioManager.
    /// </summary>
    static readonly LetterSounds letters = Asset<LetterSounds>(l => l.sounds = Enumerable.Range(1, 4).Select(i => Clip("speech" + i, 0.1f)).ToList());

    /// <summary>
    /// Static readonly fields are initialized in textual order. ingredients, visitors and the Order
    /// and Forest scenes read this list, so it must stay above them.
    /// </summary>
    static readonly List<Dish> dishes = recipes.Select(r => Asset<Dish>(d =>
    {
        d.dishName = r[0];
        d.ingredientList = r.Skip(1).ToList();
        // Each ingredient's image is a sprite named after the ingredient itself.
        d.ingredientImages = r.Skip(1).Select(Sprite).ToList();
    })).ToList();

    /// <summary>
    /// Engine.Prefab takes the object out of the scene list, so Engine.Reset on a later Start
    /// leaves it, and the other prefabs, usable.
    /// </summary>
    static readonly GameObject slotButton = Engine.Prefab(Make("SlotButton", typeof(Image)));

    /// <summary>
    /// Two ingredient names occur in two recipes each, so Distinct turns the 12 names into 10
    /// ingredient prefabs.
    /// </summary>
    static readonly List<Ingredient> ingredients = dishes.SelectMany(d => d.ingredientList).Distinct().Select(name =>
    {
        var go = Engine.Prefab(Make(name, typeof(SpriteRenderer)));
        // A trigger collider makes the player's walk-over raise OnTriggerEnter2D on both objects
        // instead of a collision.
        go.AddComponent<Collider2D>().isTrigger = true;
        return Add<Ingredient>(go, "itemName", name, "pickUpClip", Clip("pickup", 0.3f), "slotButton", slotButton);
    }).ToList();

    /// <summary>
    /// Only the first visitor carries an audio clip: a 30-second one played at pitch 1.5.
    /// </summary>
    static readonly GameObject[] visitors = visitorNames.Select((name, i) =>
    {
        var go = Engine.Prefab(Make(name, typeof(AudioSource)));
        Add<Visitor>(go, "visitorName", name, "dish", dishes[i], "orderPhrases", Lines(orderLines[i]), "receivePhrases", Lines(receiveLines[i]));
        if (i == 0)
        {
            go.GetComponent<AudioSource>().clip = Clip("music", 30);
            go.GetComponent<AudioSource>().pitch = 1.5f;
        }
        return go;
    }).ToArray();

    static readonly Phrases[] cookPhrases = cookLines.Select(Lines).ToArray();

    /// <summary>
    /// For each visitor, three ResultDish assets in the order Bad, Neutral, Good. Entry i takes
    /// columns 2i and 2i+1, so Good (i = 2) uses r[4] and r[5]. Each sprite is named after the
    /// result dish.
    /// </summary>
    static readonly List<ResultDish>[] resultDishes = results.Select(r => Enumerable.Range(0, 3).Select(i => Asset<ResultDish>(d =>
    {
        d.dishName = r[2 * i];
        d.description = r[2 * i + 1];
        d.sprite = Sprite(d.dishName);
    })).ToList()).ToArray();

    /// <summary>The builder that the host registers with SceneManager.</summary>
    public static void Build(int index)
    {
        // An index outside 0 to 4 builds nothing; the load still logs and awakens an empty scene.
        switch (index)
        {
            case 0: Menu(); break;
            case 1: Order(); break;
            case 2: Forest(); break;
            case 3: Receive(); break;
            case 4: Credits(); break;
        }
    }

    static void Menu()
    {
        // Several managers share one object so the GetComponent calls below find the methods the
        // buttons call.
        var manager = Make("GameManager", typeof(GameManager), typeof(LevelChanger), typeof(UIManager), typeof(SceneChanger));
        Add<AudioManager>(Make("AudioManager"), "letterSounds", letters);
        StandingPlayer();
        var panel = Hidden(Make("ControlsMenu"));
        Label("ControlsText", panel, "Стрелки или WASD: ходить. Пробел: дальше.");
        var controls = Add<ControlsMenuManager>(Make("ControlsMenuManager"), "controlsMenu", panel);
        // The three menu buttons stand at x = 4, at heights 2, 0 and -2.
        SpriteButton("Play", manager.GetComponent<GameManager>().ChangeLevel, 2);
        SpriteButton("Controls", controls.SwitchVisibility, 0);
        SpriteButton("Exit", manager.GetComponent<SceneChanger>().Exit, -2);
    }

    static void Order()
    {
        // Storage starts with an empty list of collected items.
        Add<Storage>(Make("Storage"), "collectedItems", new List<string>());
        var manager = Make("GameManager", typeof(GameManager), typeof(UIManager));
        Make("StorageManager", typeof(StorageManager));
        var shown = Hidden(Make("ShowedIngredients"));
        // Three image slots for a dish's ingredients, all under the hidden ShowedIngredients
        // panel.
        var images = Enumerable.Range(1, 3).Select(i => Make("Ingredient" + i, typeof(Image), shown).GetComponent<Image>()).ToArray();
        var ingredientsController = Add<IngredientsController>(Make("IngredientsController"), "dishes", dishes, "ingredientImages", images);
        // Scene 1 passes the ingredients controller and the ingredient panel but no dish tab; its
        // Next button loads the forest.
        Talk(ingredientsController, manager.GetComponent<UIManager>().LoadForestScene, shown, null);
    }

    static void Receive()
    {
        var manager = Make("GameManager", typeof(GameManager), typeof(LevelChanger));
        Make("DeliveryChecker", typeof(DeliveryChecker));
        var tab = Hidden(Make("DishTab"));
        // The four result lists go in visitorNames order, so index 0 belongs to the first visitor.
        Add<DishTabManager>(Make("DishTabManager"), "dishName", Label("DishName", tab), "description", Label("Description", tab),
            "dishImage", Make("DishImage", typeof(Image), tab).GetComponent<Image>(), "knucklesResultDishes", resultDishes[0],
            "tailsResultDishes", resultDishes[1], "eggmanResultDishes", resultDishes[2], "janitorResultDishes", resultDishes[3]);
        // Scene 3 has no ingredients controller or ingredient panel, only the dish tab; Next calls
        // SetNextLevel.
        Talk(null, manager.GetComponent<LevelChanger>().SetNextLevel, null, tab);
    }

    /// <summary>What scenes 1 and 3 share: the visitor, the cook, the bubbles and the talk.</summary>
    static void Talk(IngredientsController ingredientsController, UnityAction next, GameObject shown, GameObject dishTab)
    {
        Add<AudioManager>(Make("AudioManager"), "letterSounds", letters);
        // The visitor stands at (3, 0) and the cook at (-3, 0), facing each other.
        Add<VisitorSpawner>(Make("VisitorSpawner"), "visitorPrefabs", visitors, "visitorPos", Make("VisitorPos", 3, 0).transform);
        var cook = Make("Cook", -3, 0, typeof(AudioSource));
        // In scene 3 the ingredients field is null, since Receive passes no controller.
        Add<Cook>(cook, "cookName", "Кот Биг", "phrasesArray", cookPhrases, "ingredients", ingredientsController);
        Add<RecipeContainer>(cook, "dishes", dishes);
        var cookBubble = Hidden(Make("CookBubble"));
        var visitorBubble = Hidden(Make("VisitorBubble"));
        // The Next button starts hidden.
        Add<DialogueManager>(Make("DialogueManager"), "visitorsSpeechBubble", visitorBubble, "visitorsText", Label("VisitorText", visitorBubble),
            "cooksSpeechBubble", cookBubble, "cooksText", Label("CookText", cookBubble), "nextSceneButton", Hidden(Button("Next", next)),
            "showedIngredients", shown, "dishTab", dishTab);
    }

    static void Forest()
    {
        var player = Make("Player", typeof(Player), typeof(Rigidbody2D), typeof(Collider2D), typeof(SpriteRenderer), typeof(Animator), typeof(AudioSource));
        player.tag = "Player";
        Add<PlayerController>(player, "speed", 5f, "animator", player.GetComponent<Animator>(), "anfas", Sprite("anfas"), "back", Sprite("back"),
            "right", Sprite("right"), "left", Sprite("left"), "stepsClips", new[] { Clip("step1", 0.4f), Clip("step2", 0.4f) },
            "stepsAudio", player.GetComponent<AudioSource>());
        // Eight inventory slots in a row at y = -8: Slot1 sits at x = -4 and Slot8 at x = 3.
        Add<Inventory>(player, "isFool", new bool[8], "itemList", new List<string>(),
            "slots", Enumerable.Range(1, 8).Select(i => Make("Slot" + i, i - 5, -8)).ToArray());
        Make("PlayerAudioSource", typeof(AudioSource)).tag = "PlayerAudioSource";
        var camera = Make("Camera", typeof(Camera));
        camera.transform.position = new Vector3(0, 0, -10);
        Add<CameraController>(camera, "leftLimit", -20f, "rightLimit", 20f, "upLimit", 12f, "downLimit", -12f);
        var points = new[] { (-6, 4), (0, 4), (6, 4), (-6, -4), (0, -4), (6, -4), (-12, 0), (12, 0) };
        // ToList hands SpawnPoint its own copy, so changes it makes to its item list leave the
        // shared static list intact.
        Add<SpawnPoint>(Make("SpawnPoint"), "itemList", ingredients.ToList(), "recepieItemsList", new List<string>(),
            "spawnPointsList", points.Select((p, i) => Make("Point" + (i + 1), p.Item1, p.Item2)).ToList());
        var changer = Make("SceneChanger", typeof(SceneChanger)).GetComponent<SceneChanger>();
        var endPanel = Hidden(Make("EndPanel"));
        // The end panel's only button loads scene 3, the Receive scene.
        Button("End", () => changer.ChangeScene(3), endPanel);
        var timer = Make("Timer", typeof(Image));
        Add<CoroutineTimer>(timer, "time", 60f, "timerImage", timer.GetComponent<Image>(), "timerText", Label("TimerText", timer),
            "TargetObj", player, "endPanel", endPanel, "audioClip", Clip("warning", 5));
        // Stop has a collider but no Rigidbody2D. Pairs need at least one body, so only the
        // player, which has one, can touch it.
        Make("Stop", 18, 10, typeof(StopButtonScript), typeof(Collider2D));
    }

    static void Credits()
    {
        Add<AudioManager>(Make("AudioManager"), "letterSounds", letters);
        StandingPlayer();
        var cookBubble = Hidden(Make("CookBubble"));
        var playerBubble = Hidden(Make("PlayerBubble"));
        Add<CreditsManager>(Make("CreditsManager"), "cookSpeechBubble", cookBubble, "playerSpeechBubble", playerBubble,
            "cookText", Label("CookText", cookBubble), "playerText", Label("PlayerText", playerBubble),
            "cookPhrases", Lines("Все гости накормлены!", "Ты отлично бегал по лесу.", "До встречи на кухне!"),
            "playerPhrases", Lines("Это было весело!", "Лес большой, а ягод мало."));
        var ui = Make("UIManager", typeof(UIManager)).GetComponent<UIManager>();
        Button("Menu", ui.LoadMenuScene);
        Button("Exit", ui.Quit);
    }

    /// <summary>The player standing on the ground, and the cook, in scenes 0 and 4.</summary>
    static void StandingPlayer()
    {
        // The player's box is 1 by 2 around (-5, 0), spanning y = -1 to 1.
        var player = Make("Player", -5, 0, typeof(AudioSource), typeof(SpriteRenderer), typeof(Animator), typeof(Rigidbody2D),
            typeof(Collider2D), typeof(PlayerMove), typeof(PlayerAnim));
        player.GetComponent<Collider2D>().size = new Vector2(1, 2);
        Add<PlayerSound>(player, "footsteps", Clip("footsteps", 0.5f));
        // The ground box spans y = -1.9 to -0.9. The vertical gap is |0 - (-1.4)| = 1.4, below (2
        // + 1) / 2 = 1.5, so the boxes overlap from the first physics step. That step sends
        // OnCollisionEnter2D, and PlayerMove sets isGrounded.
        var ground = Make("Ground", 0, -1.4f, typeof(Collider2D));
        ground.tag = "Ground";
        ground.GetComponent<Collider2D>().size = new Vector2(20, 1);
        Make("Cook", 5, 0, typeof(AudioSource));
    }

    static GameObject Make(string name, params System.Type[] components) => Make(name, 0, 0, components);

    static GameObject Make(string name, System.Type component, GameObject parent)
    {
        var go = Make(name, component);
        go.transform.parent = parent.transform;
        return go;
    }

    /// <summary>
    /// The component types are known only at run time, so AddComponent&lt;T&gt; is built for each
    /// type through reflection.
    /// </summary>
    static GameObject Make(string name, float x, float y, params System.Type[] components)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        foreach (var type in components)
            typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
        return go;
    }

    /// <summary>Adds a component and sets its fields, private ones too, by name.</summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        var component = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(component, fields[i + 1]);
        return component;
    }

    static GameObject Hidden(GameObject go)
    {
        // An inactive object is not live to the engine: its scripts are neither awoken, started
        // nor updated until something activates it.
        go.SetActive(false);
        return go;
    }

    static Text Label(string name, GameObject parent, string text = null)
    {
        var label = Make(name, typeof(Text), parent).GetComponent<Text>();
        // Setting text here logs nothing, because Engine.Log is silenced while a scene is being
        // built.
        label.text = text;
        return label;
    }

    static GameObject Button(string name, UnityAction onClick, GameObject parent = null)
    {
        var go = Make(name, typeof(Button));
        // With no parent the button stays at the top level.
        go.transform.parent = parent?.transform;
        go.GetComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static void SpriteButton(string name, UnityAction onClick, float y)
    {
        var go = Button(name, onClick);
        go.transform.position = new Vector3(4, y, 0);
        go.AddComponent<SpriteRenderer>();
        go.AddComponent<Collider2D>();
        // The hover sprites are named after the button with " on" or " off" appended.
        Add<ActiveButtonScript>(go, "on", Sprite(name + " on"), "off", Sprite(name + " off"));
    }

    static T Asset<T>(System.Action<T> fill) where T : ScriptableObject, new()
    {
        var asset = ScriptableObject.CreateInstance<T>();
        fill(asset);
        return asset;
    }

    static Phrases Lines(params string[] lines) => Asset<Phrases>(p => p.phrases = lines.ToList());

    /// <summary>
    /// length is in seconds; the engine's AudioSource uses it to decide when isPlaying turns false.
    /// </summary>
    static AudioClip Clip(string name, float length) => new AudioClip { name = name, length = length };

    static Sprite Sprite(string name) => new Sprite { name = name };
}
