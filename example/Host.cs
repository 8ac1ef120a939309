/*
 * Drives the game from a console: Main calls Setup once, then passes each typed line to Execute
 * until input ends or the game quits. Execute turns a line into changes of the Input state or a
 * direct button call, and Run advances PlayerLoop by whole fixed frames, so every click, move or
 * key lasts at least one frame. The scene builders Menu, Intro, Farm and Dinner are stored by
 * build index in SceneManager.scenes; they create objects with Make, Hidden, Box and Button and
 * fill the scripts' fields. The static quit flag is shared: Application.quitting sets it, and both
 * the read loop and Run stop on it.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays the engine's part. It registers the project's layers, sets up each scene that the scripts load
/// with the values the inspector would hold, loads the main menu, then runs frames of 1/60 s from typed input lines.
/// </summary>
public static class Host
{
    /// <summary>
    /// Run rounds every duration to a whole number of these steps, so "wait 0.5" runs 30 frames.
    /// </summary>
    public const float frame = 1f / 60;

    /// <summary>
    /// Set only by Quit. Run checks it before each frame, so the rest of a wait is skipped once the
    /// game quits.
    /// </summary>
    static bool quit;

    public static void Main()
    {
        Setup();
        string line;
        // Ends on end of input, where ReadLine gives null, or as soon as a frame has set quit.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    /// <summary>
    /// Registers the layers and the scenes, puts the mouse at the screen's centre and loads the main menu.
    /// </summary>
    public static void Setup()
    {
        // These names must be registered before any scene is built, because Make turns a layer
        // name into a number with NameToLayer when it creates the object.
        LayerMask.layerNames[8] = Common.Game;
        LayerMask.layerNames[9] = Common.Ground;
        LayerMask.layerNames[10] = Common.Plane;
        // Each build index maps to a builder method; LoadScene(0) below therefore runs Menu.
        SceneManager.scenes[0] = Menu;
        SceneManager.scenes[1] = Intro;
        SceneManager.scenes[2] = Farm;
        SceneManager.scenes[3] = Dinner;
        // quit is cleared after subscribing, since Run would skip every frame while it is still
        // set.
        Application.quitting += Quit;
        quit = false;
        Input.mousePosition = new Vector3(640, 360, 0);
        SceneManager.LoadScene(0);
        // Runs two frames after loading, so the menu has been through frames before the first
        // input line is read.
        Run(2 * frame);
    }

    static void Quit()
    {
        quit = true;
    }

    /// <summary>
    /// One input line: wait SECONDS, press NAME, click NAME or click X Y, move NAME or move X Y, key KEY [SECONDS].
    /// </summary>
    public static void Execute(string line)
    {
        // Runs of spaces collapse and a blank line does nothing; object names are single words,
        // because only word[1] is taken as the name.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (word.Length == 0)
        {
            return;
        }
        switch (word[0])
        {
            case "wait":
                // A missing number throws IndexOutOfRangeException and a malformed one
                // FormatException; neither is caught here, so Main ends.
                Run(Seconds(word[1]));
                break;
            case "press":
                GameObject shown = GameObject.Find(word[1]);
                // The click handlers run at once, inside this call, with no frame in between;
                // their effects show over the frames that the next line runs.
                if (shown != null && shown.GetComponent<Button>() != null)
                {
                    shown.GetComponent<Button>().onClick.Invoke();
                }
                else
                {
                    Console.WriteLine("No shown button " + word[1] + ".");
                }
                break;
            case "click":
                // The mouse moves first, then Mouse0 is held for exactly one frame and released,
                // so scripts see the press in a single frame.
                Point(word);
                Input.SetKey(KeyCode.Mouse0, true);
                Run(frame);
                Input.SetKey(KeyCode.Mouse0, false);
                break;
            case "move":
                Point(word);
                // One frame lets scripts that read mousePosition, such as cursor or hover logic,
                // see the new point.
                Run(frame);
                break;
            case "key":
                // Enum.Parse is case-sensitive and throws ArgumentException on a name that is not
                // a KeyCode.
                KeyCode key = Enum.Parse<KeyCode>(word[1]);
                Input.SetKey(key, true);
                // "key W 2" holds the key for 120 frames; without a duration it is held for one
                // frame.
                Run(word.Length > 2 ? Seconds(word[2]) : frame);
                Input.SetKey(key, false);
                break;
            default:
                Console.WriteLine("Unknown input: " + line);
                break;
        }
    }

    static float Seconds(string number)
    {
        // Invariant culture, so "0.5" parses with a dot on any machine locale.
        return float.Parse(number, CultureInfo.InvariantCulture);
    }

    static void Run(float seconds)
    {
        // A zero or negative duration still runs one frame; 1 second gives 60 frames.
        for (int count = Math.Max(1, (int)Math.Round(seconds / frame)); count > 0 && !quit; count--)
        {
            PlayerLoop.Frame(frame);
        }
    }

    /// <summary>
    /// Puts the mouse on a screen point, or on the named object's collider centre as the main camera sees it.
    /// </summary>
    static void Point(string[] word)
    {
        // Exactly three words means screen coordinates, so "move 100 200" sets the point while
        // "move 100" looks for an object named 100.
        if (word.Length == 3)
        {
            Input.mousePosition = new Vector3(Seconds(word[1]), Seconds(word[2]), 0);
            return;
        }
        GameObject target = GameObject.Find(word[1]);
        if (target == null)
        {
            Console.WriteLine("No shown object " + word[1] + ".");
            return;
        }
        // The aim is the collider's centre: a character standing at y 0 with a 1.8 box is aimed at
        // 0.9 above its feet. An object without a BoxCollider is aimed at its position.
        BoxCollider box = target.GetComponent<BoxCollider>();
        Camera view = Camera.main;
        Vector3 point = view.WorldToViewportPoint(target.transform.position + (box != null ? box.center : Vector3.zero));
        // Viewport coordinates run from 0 to 1 and are scaled to pixels; this needs Camera.main,
        // which the camera built in Farm provides through its MainCamera tag.
        Input.mousePosition = new Vector3(point.x * view.pixelWidth, point.y * view.pixelHeight, 0);
    }

    static GameObject Make(string name, Vector3 position, string layer = null)
    {
        GameObject made = new GameObject(name);
        made.transform.position = position;
        if (layer != null)
        {
            // The name must already be registered in Setup.
            made.layer = LayerMask.NameToLayer(layer);
        }
        return made;
    }

    static GameObject Hidden(string name, GameObject parent = null)
    {
        GameObject hidden = Make(name, Vector3.zero);
        // Made inactive, so a script shows it later by activating it; children added to it stay
        // hidden with it.
        hidden.SetActive(false);
        hidden.transform.parent = parent != null ? parent.transform : null;
        return hidden;
    }

    /// <summary>
    /// A box collider standing on the object's position.
    /// </summary>
    static BoxCollider Box(GameObject gameObject, float width, float height, float depth)
    {
        BoxCollider box = gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, depth);
        // Half the height up puts the box's bottom on the object's position, e.g. height 1.8 gives
        // centre 0.9.
        box.center = new Vector3(0, height / 2, 0);
        return box;
    }

    static Button Button(string name, UnityEngine.Events.UnityAction onClick, GameObject parent = null)
    {
        GameObject made = Make(name, Vector3.zero);
        made.transform.parent = parent != null ? parent.transform : null;
        Button button = made.AddComponent<Button>();
        // The handler is the script's own method, so a "press" line calls it directly.
        button.onClick.AddListener(onClick);
        return button;
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static Texture2D Texture(string name)
    {
        return new Texture2D { name = name };
    }

    static Sound Sound(string name, bool loop)
    {
        return new Sound { name = name, clip = Clip(name), volume = 1, pitch = 1, loop = loop };
    }

    /// <summary>
    /// A conversation whose remarks alternate between the farmer and the other side.
    /// </summary>
    static Dialogue Dialogue(bool farmerFirst, params string[] remarks)
    {
        Conversation[] conversation = new Conversation[remarks.Length];
        for (int index = 0; index < remarks.Length; index++)
        {
            // Parsed as (index % 2 == 0) == farmerFirst: with farmerFirst false, remark 0 belongs
            // to the other side and remark 1 to the farmer.
            conversation[index] = new Conversation { farmer = index % 2 == 0 == farmerFirst, remark = remarks[index] };
        }
        return new Dialogue { conversation = conversation };
    }

    static void Menu()
    {
        // Each Sound's name and clip name are the same string.
        Make("AudioManager", Vector3.zero).AddComponent<AudioManager>().sounds = new[]
        {
            Sound("Ambient Loop", true), Sound("Heartland Theme", true), Sound("Marching", false), Sound("Knocking", false),
        };
        MenuScript menu = Make("Menu", Vector3.zero).AddComponent<MenuScript>();
        menu.Play = Button("Play", menu.OnBtnPlay);
        menu.Credits = Button("Credits", menu.OnBtnCredits);
        menu.Quit = Button("Quit", menu.OnBtnQuit);
        menu.CreditsPanel = Hidden("CreditsPanel");
        // Back is a child of the hidden CreditsPanel, so it shows and hides with that panel.
        menu.Back = Button("Back", menu.OnBack, menu.CreditsPanel);
    }

    static void Intro()
    {
        IntroUIController intro = Make("Intro", Vector3.zero).AddComponent<IntroUIController>();
        intro.Parent = Hidden("LetterPanel");
        GameObject letter = Make("Letter", Vector3.zero);
        // The letter sits under LetterPanel and is hidden until that panel is activated.
        letter.transform.parent = intro.Parent.transform;
        intro.Letter = letter.AddComponent<Image>();
        intro.LetterAnim = letter.AddComponent<Animator>();
    }

    static void Dinner()
    {
        Make("Dinner", Vector3.zero).AddComponent<DinnerScript>().BlackScreen = Hidden("BlackScreen");
    }

    /// <summary>
    /// A family member, or the hero, standing on the ground with its animator's events and its sounds.
    /// </summary>
    static T Character<T>(string name, float x, float z) where T : FamilyClan, new()
    {
        // Every character is on the Game layer and stands on the ground at y 0.
        GameObject body = Make(name, new Vector3(x, 0, z), Common.Game);
        Box(body, 0.8f, 1.8f, 0.8f);
        T member = body.AddComponent<T>();
        member.name = name;
        member.goalGenus = GoalClan.GoalGenus.family;
        member.mySpeed = 3;
        member.rotationWalk = 0.3f;
        member.rotationDialogue = 0.5f;
        member.walkBegin = 30;
        member.myAnimator = body.AddComponent<Animator>();
        // These fire while the named animator bool is true: Footstep every 0.5 s of walking,
        // PlayWork and PlayRecreational every 3 s; the clock resets whenever the bool turns false.
        member.myAnimator.AddEvent(Common.IsWalking, "Footstep", 0.5f);
        member.myAnimator.AddEvent(Common.IsWorking, "PlayWork", 3);
        member.myAnimator.AddEvent(Common.IsRecreational, "PlayRecreational", 3);
        CharacterAudio audio = body.AddComponent<CharacterAudio>();
        audio.Footsteps = new[] { Clip("Footstep L"), Clip("Footstep R") };
        audio.WorkSound = Clip("Work");
        audio.RecSound = Clip("Whistle");
        audio.Source = body.AddComponent<AudioSource>();
        body.AddComponent<CharacterFootsteps>();
        return member;
    }

    static ChoreController Chore(string name, float x, float z)
    {
        GameObject place = Make(name, new Vector3(x, 0, z), Common.Game);
        Box(place, 1.2f, 0.6f, 1.2f);
        ChoreController chore = place.AddComponent<ChoreController>();
        chore.goalGenus = GoalClan.GoalGenus.census;
        return chore;
    }

    static GameManager.Schedule Plan(FamilyClan person, ChoreController chore, float time)
    {
        return new GameManager.Schedule { person = person, chore = chore, time = time };
    }

    static void Farm()
    {
        GameObject ground = Make("Ground", new Vector3(0, -1, 0), Common.Ground);
        Box(ground, 60, 1, 60);
        ground.AddComponent<GoalClan>().goalGenus = GoalClan.GoalGenus.ground;
        Box(Make("Plane", new Vector3(0, -1, 0), Common.Plane), 200, 1, 200);

        HeroController hero = Character<HeroController>("Farmer", 0, -2);
        FamilyClan caroline = Character<FamilyClan>("Caroline", 0, 3);
        FamilyClan mike = Character<FamilyClan>("Mike", 6, 1);
        FamilyClan emily = Character<FamilyClan>("Emily", -6, 1);
        FamilyClan walter = Character<FamilyClan>("Walter", 4, -6);
        walter.decaroline = true;
        hero.caroline = caroline;

        caroline.dialogue1.Add(Dialogue(true, "Morning, Caroline.", "The hens are restless today."));
        caroline.dialogue2.Add(Dialogue(false, "Supper will be early tonight.", "I'll be home at the bell."));
        mike.dialogue1.Add(Dialogue(true, "How is the barn, Mike?", "The roof still leaks."));
        mike.dialogue2.Add(Dialogue(false, "I fixed the roof.", "Good work, son."));
        emily.dialogue1.Add(Dialogue(false, "Look, the first beans!", "We'll have a fine harvest."));
        emily.dialogue2.Add(Dialogue(true, "Resting, Emily?", "Just for a moment."));
        walter.dialogue1.Add(Dialogue(false, "Eh? Speak up, boy.", "Need a hand with the wood, Dad?"));
        walter.dialogue2.Add(Dialogue(false, "Those planes get louder every day.", "Pay them no mind."));

        ChoreController garden = Chore("Garden", -3, 5);
        ChoreController barn = Chore("Barn", 10, 4);
        ChoreController field = Chore("Field", -9, -4);
        ChoreController woodpile = Chore("Woodpile", 8, -7);
        ChoreController pond = Chore("Pond", -7, 6);
        ChoreController bench = Chore("Bench", 6, 6);
        caroline.myChores = new GoalClan[] { garden };
        caroline.myRecreationals = new GoalClan[] { pond };
        mike.myChores = new GoalClan[] { barn };
        mike.myRecreationals = new GoalClan[] { bench };
        emily.myChores = new GoalClan[] { field };
        emily.myRecreationals = new GoalClan[] { pond };
        walter.myChores = new GoalClan[] { woodpile };
        walter.myRecreationals = new GoalClan[] { bench };

        GameObject houseBody = Make("House", new Vector3(0, 0, 9), Common.Game);
        Box(houseBody, 4, 3, 3);
        HouseController house = houseBody.AddComponent<HouseController>();
        house.goalGenus = GoalClan.GoalGenus.invalid;
        house.access = Make("Door", new Vector3(0, 0, 7));
        GameObject porch = Make("Porch", new Vector3(0, 0, 8));
        porch.tag = Common.Zoom;
        // The trigger spans x from -4 to 4, y from 0 to 4 and z from 5.5 to 10.5, covering the
        // door and the front of the house at z 9.
        Box(porch, 8, 4, 5).isTrigger = true;

        GameObject scarecrow = Make("Scarecrow", new Vector3(-5, 0, -5), Common.Game);
        Box(scarecrow, 0.8f, 2, 0.8f);
        SentimentClan sentiment = scarecrow.AddComponent<SentimentClan>();
        sentiment.goalGenus = GoalClan.GoalGenus.sentiment;
        sentiment.dialogue1.Add(Dialogue(true, "Still standing guard, old friend?", "(The crows keep their distance.)"));
        sentiment.dialogue1.Add(Dialogue(true, "Grandfather made this one.", "(Its straw hat has seen many summers.)"));

        GameObject managerBody = Make("GameManager", Vector3.zero);
        managerBody.AddComponent<AudioSource>();
        GameManager manager = managerBody.AddComponent<GameManager>();
        manager.bell = Clip("Bell");
        manager.door = Clip("Door");
        // Each Plan pairs a person with a chore and a time; within each phase the times are listed
        // in ascending order.
        manager.phase1 = new[] { Plan(emily, field, 3), Plan(mike, barn, 5), Plan(walter, woodpile, 7), Plan(caroline, garden, 18) };
        manager.phase2 = new[] { Plan(emily, pond, 10), Plan(mike, bench, 15), Plan(caroline, pond, 20), Plan(walter, bench, 30) };
        manager.phase3 = new[] { Plan(walter, house, 2), Plan(emily, field, 4), Plan(mike, barn, 6), Plan(caroline, garden, 8) };

        GameObject view = Make("Main Camera", new Vector3(0, 10, -10));
        // Camera.main finds the camera by this tag, and Point needs it.
        view.tag = "MainCamera";
        // A 45 degree turn about x maps forward (0, 0, 1) to (0, -0.71, 0.71), so from (0, 10,
        // -10) the camera looks straight at the origin.
        view.transform.rotation = Quaternion.Euler(45, 0, 0);
        view.AddComponent<Camera>().orthographicSize = 8;
        ViewController viewController = view.AddComponent<ViewController>();
        viewController.hero = hero.gameObject;
        viewController.boundary = 3;
        viewController.zoomMx = 8;
        viewController.zoomMn = 5;
        viewController.zoomDuration = 3;

        MouseController mouse = Make("Mouse", Vector3.zero).AddComponent<MouseController>();
        mouse.cursorGround = Texture("Ground cursor");
        mouse.cursorFamily = Texture("Family cursor");
        mouse.cursorSentiment = Texture("Sentiment cursor");
        mouse.cursorInvalid = Texture("Invalid cursor");
        // Placed at y -10, below the ground, whose box is centred at y -1.
        mouse.particleGround = Make("ParticleFlash", new Vector3(0, -10, 0));

        GameObject card = Make("NameCard", Vector3.zero);
        card.AddComponent<TextMesh>();
        card.AddComponent<NameController>();

        DialogueChief chief = Make("DialogueChief", Vector3.zero).AddComponent<DialogueChief>();
        chief.shade = new Color(1, 1, 1, 1);
        chief.fadeTime = 1;
        chief.suspendTime = 2;
        chief.bubbleL = new Vector3(-1.5f, 2.5f, 0);
        chief.bubbleR = new Vector3(1.5f, 2.5f, 0);
        // Bubble takes a SentimentClan agent, and the hero and Caroline are passed as such.
        chief.bubbleFm = Bubble("FarmerBubble", hero);
        chief.bubbleSm = Bubble("PartnerBubble", caroline);

        PauseMenu pause = Make("Pause", Vector3.zero).AddComponent<PauseMenu>();
        pause.PauseUI = Hidden("PauseUI");
        // Both buttons are children of PauseUI and appear only when the pause panel is active.
        Button("Resume", pause.ToggleMenu, pause.PauseUI);
        Button("Menu", pause.ReturntoMenu, pause.PauseUI);

        GameObject airplane = Make("Airplane", new Vector3(-30, 12, 4));
        // A 90 degree turn about y maps forward to (1, 0, 0), so the airplane faces +x from x -30.
        airplane.transform.rotation = Quaternion.Euler(0, 90, 0);
        airplane.AddComponent<Rigidbody>();
        airplane.AddComponent<AirplaneController>().speed = 40;

        GameObject wheel = Make("Wheel", new Vector3(12, 0.5f, -8));
        wheel.AddComponent<Rigidbody>();
        ExampleWheelController wheelController = wheel.AddComponent<ExampleWheelController>();
        wheelController.acceleration = 20;
        wheelController.motionVectorRenderer = wheel.AddComponent<Renderer>();
    }

    static DialogueController Bubble(string name, SentimentClan agent)
    {
        GameObject bubble = Make(name, Vector3.zero);
        bubble.AddComponent<TextMesh>();
        DialogueController controller = bubble.AddComponent<DialogueController>();
        controller.agent = agent;
        return controller;
    }
}
