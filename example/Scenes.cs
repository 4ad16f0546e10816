// The host's part that the Unity editor would hold: the four scenes and the prefabs, built in code.
// Art is blank placeholders: named sprites and clips, no image or sound files.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

// A UI button: a press runs onClick within the frame, as Unity's event system does.
public class Button : MonoBehaviour
{
    /// <summary>
    /// Set by MakeButton and called from Update once for each press.
    /// </summary>
    public Action onClick;
    public bool pressed;

    void Update()
    {
        if (pressed)
        {
            // The flag is cleared before onClick runs, so one press fires once, even if onClick
            // throws or loads a scene.
            pressed = false;
            onClick();
        }
    }
}

public static class Scenes
{
    static readonly string[] soundNames = { "BGMusic", "Click", "Bell", "Timer", "NewAlert", "Bark1", "Bark2", "Bark3", "Bark4", "Bark5" };

    public static void Register()
    {
        // Each entry only stores a builder; nothing is made until a load of that name reaches a
        // frame.
        Add("MenuScene", MenuScene);
        Add("LoadingScreen", () => Make("Loader").AddComponent<LoaderCallback>());
        Add("HowToPlayScene", HowToPlayScene);
        Add("MainScene", MainScene);
        // Built inside MakeAsset, so the GameAssets object and its Dog prefab stay out of every
        // scene: they get no Awake, Start or Update, and no load destroys them;
        // Resources.Load("GameAssets") hands this object back.
        Host.AddResource("GameAssets", Host.MakeAsset(GameAssetsPrefab));
    }

    static void Add(string name, Action build)
    {
        Host.AddScene(name, () =>
        {
            // Prints the scene name as the scene is built, so the console shows each load.
            Console.WriteLine("scene " + name);
            build();
        });
    }

    static void MenuScene()
    {
        MainCamera();
        AudioManager audio = Make("AudioManager").AddComponent<AudioManager>();
        audio.mixerGroup = new AudioMixerGroup { name = "Master" };
        // Each sound gets a blank clip of its own name, and only BGMusic loops.
        audio.sounds = soundNames.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, loop = n == "BGMusic" }).ToArray();
        MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
        // The buttons are children of MenuManager, named so that the press command can find them.
        MakeButton("Play", menu.transform, () => menu.LoadLevel("MainScene"));
        MakeButton("HowToPlay", menu.transform, () => menu.LoadLevel("HowToPlayScene"));
        MakeButton("Quit", menu.transform, menu.QuitGame);
    }

    static void HowToPlayScene()
    {
        MenuManager menu = Make("MenuManager").AddComponent<MenuManager>();
        MakeButton("Back", menu.transform, () => menu.LoadLevel("MenuScene"));
    }

    static void MainScene()
    {
        MainCamera();
        Make("AttributeManager").AddComponent<AttributeManager>();
        Make("GameManager").AddComponent<GameManager>();

        // Spawn points are children of DogManager at the origin, three units apart: SpawnPoint7
        // sits at x = 7 % 6 * 3 - 8 = -5 and y = 7 / 6 * 3 - 5 = -2, and the grid spans x -8 to 7
        // and y -5 to 4.
        DogManager dogs = Make("DogManager").AddComponent<DogManager>();
        dogs.dogContainer = Make("Dogs");
        // A 6 by 4 grid: the rules can reach 21 dogs, and a free point must remain.
        dogs.spawnPoints = Enumerable.Range(0, 24).Select(i => Make("SpawnPoint" + i, dogs.transform, i % 6 * 3 - 8, i / 6 * 3 - 5).transform).ToArray();

        // Made before RequestManager, so RequestController subscribes before the dialog is hidden.
        GameObject dialog = Make("RequestDialog");
        // One dialog object carries the controller and the Canvas, with the texts, pictures and
        // response buttons below it; RequestManager and ClickManager are given the same object.
        RequestController request = dialog.AddComponent<RequestController>();
        request.nameText = Make("Name", dialog.transform).AddComponent<TextMeshProUGUI>();
        request.speechText = Make("Speech", dialog.transform).AddComponent<TextMeshProUGUI>();
        request.requestSprite = Make("Visitor", dialog.transform).AddComponent<SpriteRenderer>();
        // requestDogPic holds the GameObject, which has its own SpriteRenderer, rather than the
        // renderer itself.
        request.requestDogPic = Make("DogPicture", dialog.transform);
        request.requestDogPic.AddComponent<SpriteRenderer>();
        request.responseBtnContainer = Make("Responses", dialog.transform);

        RequestManager requests = Make("RequestManager").AddComponent<RequestManager>();
        requests.requestContainer = dialog;
        requests.requestCanvas = dialog.AddComponent<Canvas>();
        requests.personSprite = request.requestSprite;
        requests.searchTimerBG = Make("SearchTimerBG");
        // The show command prints this Image's fill under SearchTimerBG/SearchTimer.
        requests.searchTimerValue = Make("SearchTimer", requests.searchTimerBG.transform);
        requests.searchTimerValue.AddComponent<Image>();
        requests.searchTimerValue.AddComponent<SearchTimer>();
        // Both answers are buttons under Responses; each passes the answer to the controller first
        // and plays Click after.
        MakeButton("Accept", request.responseBtnContainer.transform, () =>
        {
            request.OnPositiveResponse();
            requests.playSound("Click");
        });
        MakeButton("Decline", request.responseBtnContainer.transform, () =>
        {
            request.OnNegativeResponse();
            requests.playSound("Click");
        });

        Make("ClickManager").AddComponent<ClickManager>().requestContainer = dialog;
        AlertManager alerts = Make("AlertManager").AddComponent<AlertManager>();
        alerts.alertText = Make("Alert", alerts.transform).AddComponent<TextMeshProUGUI>();

        PopulateStats stats = Make("Stats").AddComponent<PopulateStats>();
        stats.availableCount = Make("Available", stats.transform).AddComponent<TextMeshProUGUI>();
        stats.rehomedCount = Make("Rehomed", stats.transform).AddComponent<TextMeshProUGUI>();
        stats.failedCount = Make("Failed", stats.transform).AddComponent<TextMeshProUGUI>();

        GameObject ratingBar = Make("RatingBar");
        ratingBar.AddComponent<Image>();
        ratingBar.AddComponent<RatingBar>();

        GameOverScreen gameOver = Make("GameOver").AddComponent<GameOverScreen>();
        // GameOverScreen gets both screens, each a child object holding a fixed text.
        gameOver.victoryScreen = Screen("Victory", gameOver.transform, "Victory! 50 dogs have new homes.");
        gameOver.failureScreen = Screen("Failure", gameOver.transform, "Game over: 19 dogs are waiting.");
    }

    static GameObject GameAssetsPrefab()
    {
        GameAssets assets = Make("GameAssets").AddComponent<GameAssets>();
        assets.dogPrefab = DogPrefab();
        // Four breeds, each pairing a sprite with an override controller named after the breed,
        // such as PugAnimation.
        assets.dogSprites = new[] { "Beagle", "Collie", "Pug", "Terrier" }.Select(n => new DogSprite { defaultSprite = new Sprite { name = n }, animOverride = new AnimatorOverrideController { name = n + "Animation" } }).ToArray();
        assets.peopleSprites = new[] { "Visitor1", "Visitor2", "Visitor3" }.Select(n => new Sprite { name = n }).ToArray();
        return assets.gameObject;
    }

    static GameObject DogPrefab()
    {
        GameObject dog = Make("Dog");
        // The tags Dog and AdoptBtn appear in the show command's collider lines.
        dog.tag = "Dog";
        dog.AddComponent<SpriteRenderer>();
        dog.AddComponent<Animator>();
        dog.AddComponent<BoxCollider2D>();
        DogController controller = dog.AddComponent<DogController>();
        // In the prefab the dog is at the origin, so the info panel sits at (0, 1) and moves with
        // each copy.
        controller.infoPanel = Make("InfoPanel", dog.transform, 0, 1);
        controller.nameText = Make("Name", controller.infoPanel.transform).AddComponent<TextMeshPro>();
        controller.ageText = Make("Age", controller.infoPanel.transform).AddComponent<TextMeshPro>();
        controller.attributeText = Make("Attributes", controller.infoPanel.transform).AddComponent<TextMeshPro>();
        // Two levels below the dog, clear of the dog's own collider.
        controller.adoptBtn = Make("AdoptBtn", Make("Canvas", dog.transform).transform, 0, -1);
        controller.adoptBtn.tag = "AdoptBtn";
        // Centred one unit below the dog, this 1 by 0.5 box spans y -1.25 to -0.75, clear of the
        // dog's default 1 by 1 box at -0.5 to 0.5, so a raycast at the button finds the button
        // rather than the dog.
        controller.adoptBtn.AddComponent<BoxCollider2D>().size = new Vector2(1f, 0.5f);
        return dog;
    }

    static void MainCamera()
    {
        GameObject camera = Make("Main Camera");
        // Camera.main finds the camera by this tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
    }

    static GameObject Screen(string name, Transform parent, string text)
    {
        GameObject screen = Make(name, parent);
        Make("Text", screen.transform).AddComponent<TextMeshProUGUI>().text = text;
        return screen;
    }

    static void MakeButton(string name, Transform parent, Action onClick)
    {
        // The name doubles as the handle for the press command.
        Make(name, parent).AddComponent<Button>().onClick = onClick;
    }

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0)
    {
        // Each new GameObject joins the live list unless a prefab asset is being built.
        var obj = new GameObject(name);
        obj.transform.SetParent(parent);
        // Placed at the parent's world position plus (x, y), or at (x, y) for a root; the position
        // setter then stores the offset from the parent.
        obj.transform.position = (parent is null ? new Vector3() : parent.position) + new Vector3(x, y, 0);
        return obj;
    }
}
