// The build list, each scene built in code as the Unity scene holds it: the objects that the scripts'
// fields point at, their tags, names and inspector values, and blank placeholders for the art.
using System;
using System.Linq;
using SuperBlur;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

public static class Scenes
{
    /// <summary>
    /// Opponents go on this layer. Each teammate's sensor uses the mask 1 &lt;&lt; 8 = 256, which
    /// the physics queries test against 1 &lt;&lt; layer.
    /// </summary>
    public const int OpponentLayer = 8;

    /// <summary>
    /// The build order sets the indices: Login 0, MainMenu 1, Loading 2, Rio 3, Riolloween 4. Host
    /// starts at 0 unless a scene is named. Match builds both of the last two scenes, so they
    /// differ only in name.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes.Add(("Login", Login));
        Engine.Scenes.Add(("MainMenu", MainMenu));
        Engine.Scenes.Add(("Loading", Loading));
        Engine.Scenes.Add(("Rio", Match));
        Engine.Scenes.Add(("Riolloween", Match));
    }

    /// <summary>
    /// The GameObject constructor adds the given component types. Without a parent the object stays
    /// at the root.
    /// </summary>
    static GameObject Go(string name, Component parent = null, string tag = "Untagged", params Type[] components)
    {
        var go = new GameObject(name, components) { tag = tag };
        go.transform.parent = parent ? parent.transform : null;
        return go;
    }

    static GameObject Go(string name, GameObject parent, string tag = "Untagged") => Go(name, parent.transform, tag);

    static GameObject Ui(string name, Component parent, string tag = "Untagged") => Go(name, parent, tag, typeof(RectTransform));

    static GameObject Ui(string name, GameObject parent, string tag = "Untagged") => Ui(name, parent.transform, tag);

    static T Ui<T>(string name, Component parent, string tag = "Untagged") where T : Component => Ui(name, parent, tag).AddComponent<T>();

    static T Ui<T>(string name, GameObject parent, string tag = "Untagged") where T : Component => Ui<T>(name, parent.transform, tag);

    /// <summary>
    /// A disabled canvas stays in the scene, but the host's show command leaves it out.
    /// </summary>
    static Canvas Canvas(string name, bool enabled = true, Component parent = null)
    {
        var canvas = Ui<Canvas>(name, parent);
        canvas.enabled = enabled;
        return canvas;
    }

    /// <summary>
    /// Makes a named placeholder asset with no content, for art or sound.
    /// </summary>
    static T Blank<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    /// <summary>
    /// Makes the UI elements that a script's fields name, each called after its field, under the
    /// object that each group of the layout names before its colon: "Canvas: field field; …".
    /// </summary>
    static void Wire(Component script, string layout)
    {
        // Groups are handled in order, so a later group can hang elements under one that an
        // earlier group made: mainMenu is made under Settings, then gets its own texts.
        foreach (var group in layout.Split(';'))
        {
            var parts = group.Split(':');
            // Takes the last object with that name in Engine.Objects, so a name used twice
            // resolves to the later entry in that list.
            var parent = Engine.Objects.Last(o => o.name == parts[0].Trim()).transform;
            foreach (var name in parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Only public fields are looked up, so every name in a layout must be one of the
                // script's public fields.
                var field = script.GetType().GetField(name);
                var go = Ui(name, parent);
                // A GameObject field gets the element itself. Any other field gets a new component
                // of the field's type on that element, for example a Text for a Text field.
                field.SetValue(script, field.FieldType == typeof(GameObject) ? go : go.AddComponent(field.FieldType));
            }
        }
    }

    static void Button(GameObject go, Action click) => go.AddComponent<Button>().onClick.AddListener(() => click());

    /// <summary>
    /// The UIAnimation gets startPos y -300 and a straight curve from 0 to 1 over one unit of time.
    /// The element's own local position is y 40.
    /// </summary>
    static void Slide(GameObject go)
    {
        var slide = go.AddComponent<UIAnimation>();
        slide.startPos = new Vector3(0f, -300f, 0f);
        slide.posCurve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
        go.transform.localPosition = new Vector3(0f, 40f, 0f);
    }

    static void Login()
    {
        // Only IntroUI starts enabled. ErrorUI and the three account canvases made below start
        // disabled.
        var intro = Canvas("IntroUI");
        var error = Canvas("ErrorUI", false);
        var login = Go("Login").AddComponent<LoginHandler>();
        login.introUI = intro;
        login.errorUI = error;
        Wire(login, "IntroUI: loaderText LoadingBar; ErrorUI: errorText");

        // Splash sits on the same object as LoginHandler and uses IntroUI as its splash canvas.
        var splash = login.gameObject.AddComponent<Splash>();
        splash.splash = intro;
        splash.alreadyHaveUser = Canvas("AlreadyHaveUser", false);
        splash.login = Canvas("LoginUI", false);
        splash.createUser = Canvas("CreateUser", false);
        // The start button hangs under IntroUI. Clicking it calls Splash.StartButton, and its
        // ButtonClicker holds a blank click sound.
        var start = Ui("StartButton", intro);
        Button(start, splash.StartButton);
        start.AddComponent<ButtonClicker>().click = Blank<AudioClip>("click");
    }

    static void MainMenu()
    {
        var lobby = Go("Lobby");
        // Makes three lobby models, all inactive, so host commands can't name them while they are
        // hidden.
        lobby.AddComponent<LobbyCharacterDisplay>().displayModel = Enumerable.Range(1, 3).Select(i =>
        {
            var model = Go("Model " + i, lobby.transform);
            model.SetActive(false);
            return model;
        }).ToArray();

        var settings = Go("Settings");
        settings.AddComponent<AudioSource>();
        var menu = settings.AddComponent<Settings>();
        menu.lobby = lobby;
        menu.lobbyCam = Go("LobbyCamera");
        menu.mainCamera = Go("MainCamera");
        // The language is preset to pt-BR here, in the loading screen and in the pause menu.
        menu.languagePrefs = "pt-BR";
        menu.audioClick = Blank<AudioClip>("click");
        // Makes four placeholder textures, as many as the level names in the QualitySettings list.
        menu.resolutionButtons = Enumerable.Range(0, 4).Select(i => Blank<Texture>("quality " + i)).ToArray();
        // Settings gets its seven menus first. Each later group then names one of those menus as
        // the parent for its texts and buttons.
        Wire(menu, "Settings: mainMenu optionsMenu resolutionMenu languageMenu teamCategoryMenu teamSelectionMenu levelSelectionMenu;" +
            "mainMenu: startButtonText optionsButtonText userNameText userScoreText;" +
            "optionsMenu: optionsButtonBackText resolutionButtonText languageButtonText;" +
            "resolutionMenu: graphicsText saveNBackButtonText;" +
            "teamCategoryMenu: selectCategoryText boysNGirlsCategoryButton mixsCategoryButton boysNGirlsText mixText teamCategoryButtonBackText;" +
            "teamSelectionMenu: selectTeamText boysNGirlsTeamButton mixTeamButton teamSelectionButtonBackText;" +
            "levelSelectionMenu: selectLevelText imageLevel2Pt imageLevel2En levelLockedText levelSelectionButtonBackText");

        // SaveManager's ScoreWallet is the same element as the main menu's userScoreText.
        Go("SaveManager").AddComponent<SaveManager>().ScoreWallet = menu.userScoreText;
    }

    static void Loading()
    {
        var screen = Go("LoadingScreen").AddComponent<LoadingScreen>();
        screen.languagePrefs = "pt-BR";
        // Makes three splash canvases, all enabled. Each holds its own loading text, Portuguese
        // tip and English tip, matched by index.
        screen.loadImage = Enumerable.Range(1, 3).Select(i => Canvas("Splash " + i)).ToArray();
        screen.loadingText = screen.loadImage.Select((c, i) => Ui<Text>("LoadingText " + (i + 1), c)).ToArray();
        screen.tipTextPortuguese = screen.loadImage.Select((c, i) => Ui<Text>("Dica " + (i + 1), c)).ToArray();
        screen.tipTextEnglish = screen.loadImage.Select((c, i) => Ui<Text>("Tip " + (i + 1), c)).ToArray();
        // Numbers the six tips per language: indices 0 to 2 are the Portuguese Dica 1 to 3, and 3
        // to 5 are the English Tip 1 to 3, so index 4 gives Tip 2.
        foreach (var (tip, i) in screen.tipTextPortuguese.Concat(screen.tipTextEnglish).Select((t, i) => (t, i)))
            tip.text = (i < 3 ? "Dica " : "Tip ") + (i % 3 + 1);
    }

    /// <summary>
    /// Rio and Riolloween: the floor's centre line is z 0, the player's side z below it; eight
    /// teammates face +z, eight opponents face -z, and the ball lies on the player's side.
    /// </summary>
    static void Match()
    {
        var floor = Go("Floor");
        // A 20 × 0.2 × 30 box at the origin: x runs from -10 to 10, z from -15 to 15, and the top
        // is at y 0.1.
        floor.AddComponent<Collider>().size = new Vector3(20f, 0.2f, 30f);

        var ball = Go("Ball", tag: "Ball");
        // The ball's centre is level with the floor's top, at x -7, z -3, just in front of
        // Teammate 1 at z -4.
        ball.transform.position = new Vector3(-7f, 0.1f, -3f);
        ball.AddComponent<Collider>().size = new Vector3(0.3f, 0.3f, 0.3f);
        ball.AddComponent<AudioSource>();
        ball.AddComponent<ParticleSystem>();
        var ballController = ball.AddComponent<BallController>();
        ballController.RigidBodyBall = ball.AddComponent<Rigidbody>();
        ballController.Floor = floor;
        ballController.Force = 1000f;
        ballController.throwSpeed = 20f;
        ballController.audioSpecial = Blank<AudioClip>("special");
        ball.AddComponent<ScoreController>();
        ball.AddComponent<BonusScoreController>();
        var specialBar = ball.AddComponent<SpecialBar>();
        specialBar.curBar = 0f;

        var hud = Canvas("UI");
        var score = Ui("Score", hud);
        Slide(score);
        // Each of the three score texts is tagged with its own name.
        Ui<Text>("ScorePlayer", score, "ScorePlayer");
        Ui<Text>("ScoreOpponent", score, "ScoreOpponent");
        Ui<Text>("BonusScore", score, "BonusScore");
        // SpecialBar's display elements go under Score, beside the three score texts.
        Wire(specialBar, "Score: curSpecialBar barGlow specialValor");

        var joystick = Ui("Joystick", hud);
        Slide(joystick);
        joystick.AddComponent<MobileControlRig>();
        // Each control gets an axis name and the ball object.
        MobileController Control(string name, string axis, Component parent)
        {
            var control = Ui<MobileController>(name, parent);
            control.Name = axis;
            control.ballController = ball;
            return control;
        }
        // Horizontal and Vertical sit under Joystick, which slides as one piece. AButton (Jump)
        // and BButton (Fire2) sit directly under the HUD and slide on their own.
        Control("Horizontal", "Horizontal", joystick.transform);
        Control("Vertical", "Vertical", joystick.transform);
        var aButton = Control("AButton", "Jump", hud);
        var bButton = Control("BButton", "Fire2", hud);
        Slide(aButton.gameObject);
        Slide(bButton.gameObject);
        var pauseButton = Ui("PauseButton", hud);
        Slide(pauseButton);

        var mainCamera = Go("Main Camera");
        // Places the camera above and behind the player's side, 12 units back from the centre
        // line.
        mainCamera.transform.position = new Vector3(0f, 3f, -12f);
        var dumpCamera = mainCamera.AddComponent<SmoothDumpCamera>();
        var shake = mainCamera.AddComponent<CameraShake>();
        var blur = mainCamera.AddComponent<SuperBlurFast>();
        var specialCamera = Go("Special Camera");
        specialCamera.AddComponent<SpecialCamera>().offset = new Vector3(0f, 3f, -5f);
        var specialBlur = specialCamera.AddComponent<SuperBlurFast>();
        var music = Go("Music").AddComponent<AudioSpeedController>();
        music.audio = music.gameObject.AddComponent<AudioSource>();

        // Makes one hit canvas, disabled, shared by every teammate and opponent. Its four texts
        // are wired into MenuPause further down.
        var hit = Canvas("HitCanvas", false);
        var teammates = Go("PlayerGroup");
        var partners = teammates.AddComponent<PartnersGroupController>();
        partners.ballObject = ball;
        partners.playerCamera = mainCamera;
        partners.nameFrame = hud;
        partners.playerAnimatorController = Blank<RuntimeAnimatorController>("player");
        partners.partnerAnimatorController = Blank<RuntimeAnimatorController>("partner");
        partners.playerTeam = Ui<Text>("PlayerTeam", score);

        var opponents = Go("OpponentGroup");
        var rivals = opponents.AddComponent<OpponentsGroupController>();
        rivals.ballObject = ball;
        rivals.oppName = Ui<Text>("OpponentTeam", score);

        var spawning = Go("SpawningSystem").AddComponent<SpawningController>();
        var coins = Go("CoinSpawn").AddComponent<CoinSpawn>();
        spawning.coinSpawn = coins.gameObject;
        // Places four coin points at x = -6 + 4i, that is -6, -2, 2 and 6, all at z -8 on the
        // player's side.
        coins.spawnPoint = Enumerable.Range(0, 4).Select(i => Go("CoinPoint " + (i + 1), coins).transform).ToArray();
        for (int i = 0; i < 4; i++)
            coins.spawnPoint[i].position = new Vector3(-6f + 4f * i, 0.5f, -8f);
        var coin = Pickup<QueimaCoin>("Coin", "Destroy");
        coin.SomDamoeda = coin.GetComponent<AudioSource>();
        // All four entries are the same template object.
        coins.coins = Enumerable.Repeat(coin.gameObject, 4).ToArray();

        var superSpeed = Go("SuperSpeedSpawn").AddComponent<SuperSpeedSpawn>();
        superSpeed.spawnPoint = superSpeed.transform;
        var speedPickup = Pickup<SuperSpeed>("SuperSpeed", "Special");
        speedPickup.SomDoSpeed = speedPickup.GetComponent<AudioSource>();
        superSpeed.superSpeedObject = speedPickup.gameObject;
        var specialThrow = Go("SpecialThrowSpawn").AddComponent<SpecialThrowSpawn>();
        specialThrow.spawnPoint = specialThrow.transform;
        specialThrow.spawnObject = Pickup<SpecialThrow>("SpecialThrow", "Special").gameObject;
        var slowMo = Go("SlowMoSpawn").AddComponent<SlowMoSpawn>();
        slowMo.spawnPoint = slowMo.transform;
        var slowPickup = Pickup<SlowMo>("SlowMo", "Special");
        slowPickup.SomDoSlow = slowPickup.GetComponent<AudioSource>();
        slowPickup.rotationSpeed = 100f;
        slowMo.spawnObject = slowPickup.gameObject;
        // The spawn list order is super speed, special throw, slow motion.
        spawning.specialsSpawn = new Component[] { superSpeed, specialThrow, slowMo }
            .Select(s => new SpawningController.GameObjectSpawm { specialSpawn = s.gameObject }).ToArray();
        foreach (var spawn in spawning.specialsSpawn)
            spawn.specialSpawn.transform.position = new Vector3(0f, 0.5f, -6f);

        for (int i = 0; i < 8; i++)
        {
            var mate = Go("Teammate " + (i + 1), teammates, "Partner");
            // Teammate i, counted from 0, stands at x = -7 + 2i, so the eight span -7 to 7 at z
            // -4. The opponent made in the same pass stands at the same x at z 6.
            mate.transform.position = new Vector3(-7f + 2f * i, 0f, -4f);
            mate.AddComponent<Collider>().size = new Vector3(1f, 2f, 1f);
            mate.AddComponent<Animator>().runtimeAnimatorController = partners.partnerAnimatorController;
            mate.AddComponent<BulletTime>();
            var player = mate.AddComponent<PlayerController>();
            // PlayerController starts disabled on every teammate.
            player.enabled = false;
            player.audioSource = mate.AddComponent<AudioSource>();
            player.chargingAudio = player.audioSource;
            player.mainCamera = mainCamera;
            player.cameraShake = shake;
            player.ballObject = ball;
            player.mobileJoystick = joystick;
            player.canvasHit = hit;
            // The throw and hit sounds share one placeholder clip.
            player.audioThrowBall = player.audioCollider = Blank<AudioClip>("throw");
            player.HitParticle = Go("HitParticle", mate).AddComponent<ParticleSystem>();
            player.SpeedParticle = Go("SpeedParticle", mate).AddComponent<ParticleSystem>();
            player.specialParticle = Go("SpecialParticle", mate).AddComponent<ParticleSystem>();
            // The target point sits one unit up inside the teammate. The smooth-dump camera
            // follows Teammate 1's target point.
            player.targetPoint = Go("Target", mate);
            player.targetPoint.transform.localPosition = new Vector3(0f, 1f, 0f);
            player.Shooter = Go("Shooter", mate);
            player.Shooter.AddComponent<ShooterController>().ballObject = ball;
            player.emptyBall = Hand(mate, player.Shooter);
            mate.AddComponent<PartnerController>().ballObject = ball;
            var sensor = mate.AddComponent<SpecialSensor>();
            sensor.ballObj = ball;
            // Radius 40 reaches every opponent. The farthest teammate and opponent are 14 apart in
            // x and 10 in z, about 17.2 between positions.
            sensor.checkRadius = 40f;
            sensor.checkLayers = 1 << OpponentLayer;

            var rival = Go("Opponent " + (i + 1), opponents, "Opponent");
            rival.layer = OpponentLayer;
            rival.transform.position = new Vector3(-7f + 2f * i, 0f, 6f);
            // Turned 180° about y, so opponents face -z, towards the player's side.
            rival.transform.rotation = Quaternion.AngleAxis(180f, Vector3.up);
            rival.AddComponent<Collider>().size = new Vector3(1f, 2f, 1f);
            rival.AddComponent<Animator>();
            var back = rival.AddComponent<OpponentBackController>();
            back.audioSource = rival.AddComponent<AudioSource>();
            back.ballObject = ball;
            // Each opponent holds the spawning system's object, and shares the ball and hit canvas
            // with the teammates.
            back.spawningSystem = spawning.gameObject;
            back.canvasHit = hit;
            back.HitParticle = Go("HitParticle", rival).AddComponent<ParticleSystem>();
            var aim = Go("Shooter", rival);
            aim.AddComponent<ShooterLookAt>();
            // An opponent's hand uses its ShooterLookAt shooter. Opponents get no
            // ShooterController, unlike teammates.
            back.emptyBall = Hand(rival, aim);
        }
        // Runs after the loop so that the teammates exist. GetChild(0) is PlayerGroup's first
        // child.
        dumpCamera.SetTarget(teammates.transform.GetChild(0).Find("Target"));

        var manager = Go("GameManager");
        var timer = manager.AddComponent<CountdownTimer>();
        var ads = manager.AddComponent<GoogleAds>();
        timer.minutes = 0;
        // Must be the same name as scene 1 in Register.
        timer.sceneMainMenu = "MainMenu";
        timer.scoreObj = score;
        timer.aBtn = aButton.gameObject;
        timer.bBtn = bButton.gameObject;
        timer.pauseBtn = pauseButton;
        timer.joystickObj = joystick;
        timer.UI = hud.gameObject;
        timer.Camera = blur;
        timer.ballController = ball;
        timer.PlayerGroup = teammates;
        timer.OpponentGroup = opponents;
        timer.coinAudio = manager.AddComponent<AudioSource>();
        timer.countdownText = Ui<Text>("CountdownText", hud);
        var after = Canvas("AfterMatch", false);
        after.gameObject.AddComponent<UIParticleSystem>();
        timer.afterMatchScreen = after;
        // The after-match canvas starts disabled. Its message, coin and score texts and both
        // buttons are made inside it.
        Wire(timer, "AfterMatch: message moedasText finalScore RestartButton MainMenuButton");
        timer.finalScore.gameObject.tag = "FinalScore";
        // Both buttons start inactive, so the host's Find can't name them until something
        // activates them.
        timer.RestartButton.SetActive(false);
        timer.MainMenuButton.SetActive(false);
        Button(timer.RestartButton, timer.RestartGame);
        Button(timer.MainMenuButton, timer.Exit);
        ads.errorCanvas = Canvas("ErrorCanvas");
        Wire(ads, "ErrorCanvas: errorText errorButtonText");

        var pauseCanvas = Canvas("PauseMenu");
        // The pause canvas starts enabled and also serves as CountdownTimer's mainMenu.
        timer.mainMenu = pauseCanvas;
        var toggle = pauseCanvas.gameObject.AddComponent<MenuToggle>();
        var pause = pauseCanvas.gameObject.AddComponent<MenuPause>();
        // The chained assignments give MenuToggle and MenuPause the same canvases and blur
        // components.
        toggle.MainMenu = pause.MainMenu = pauseCanvas;
        toggle.UI = pause.UI = hud;
        toggle.Camera = pause.Camera = blur;
        toggle.CameraSpecial = pause.CameraSpecial = specialBlur;
        pause.languagePrefs = "pt-BR";
        // The Controls canvas is a disabled child of PauseMenu.
        pause.controls = Canvas("Controls", false, pauseCanvas);
        // The four buttons go under PauseMenu first, and each gets its label in a later group. The
        // Controls images and the HitCanvas texts are fields of MenuPause too.
        Wire(pause, "PauseMenu: resumeButton exitButton controlsButton backButton walletText balance;" +
            "resumeButton: TextResume; exitButton: TextExit; controlsButton: controlsText; backButton: backText;" +
            "Controls: imageTutorialPt imageTutorialEn; HitCanvas: HitText1 HitText2 HitText3 HitText4");
        // MenuPause.Text and MenuToggle.Balance get Text components added onto the walletText and
        // balance elements that Wire made.
        pause.Text = pause.walletText.AddComponent<Text>();
        toggle.Balance = pause.balance.AddComponent<Text>();
        // The back button starts inactive, and only the resume and exit buttons slide.
        pause.backButton.SetActive(false);
        toggle.resumeBtn = pause.resumeButton;
        toggle.exitBtn = pause.exitButton;
        Slide(pause.resumeButton);
        Slide(pause.exitButton);
        // The HUD's pause button calls MenuToggle.ToogleMainMenu. The other four buttons call
        // MenuPause methods.
        Button(pauseButton, toggle.ToogleMainMenu);
        Button(pause.resumeButton, pause.Resume);
        Button(pause.exitButton, pause.Quit);
        Button(pause.controlsButton, pause.ShowControls);
        Button(pause.backButton, pause.HideControls);

        // The options canvas starts disabled and points back at the pause canvas.
        var options = Canvas("OptionsMenu", false).gameObject.AddComponent<MenuOptions>();
        options.MenuPause = pauseCanvas;
        Wire(options, "OptionsMenu: SliderVolume Resolutions Qualities");
        // The caption Text is made under the Qualities element that Wire added.
        options.Qualities.captionText = Ui<Text>("QualityCaption", options.Qualities);

        var countdown = Canvas("StartCountdown").gameObject.AddComponent<StartCountdown>();
        countdown.countText = Ui<Text>("CountText", countdown);

        var follow = Go("Follow Camera").AddComponent<CameraFollow>();
        follow.head = Go("Head");
        follow.Player = teammates.transform.GetChild(0).gameObject;
        // Makes three camera spots: (0, 5, -15) behind the player's side, and (±10, 5, -10) to
        // either side.
        follow.positions = new[] { new Vector3(0f, 5f, -15f), new Vector3(10f, 5f, -10f), new Vector3(-10f, 5f, -10f) }.Select((p, i) =>
        {
            var spot = Go("Spot " + (i + 1));
            spot.transform.position = p;
            return spot;
        }).ToArray();
        var smooth = Go("Smooth Camera").AddComponent<SmoothCamera>();
        smooth.SetTarget(follow.Player.transform);
    }

    /// <summary>
    /// The hand that holds the ball in front of a player, and that a thrown ball leaves from the
    /// shooter's pose.
    /// </summary>
    static GameObject Hand(GameObject player, GameObject shooter)
    {
        // The shooter and the hand share the local point (0, 1, 0.6): one unit up and 0.6 ahead.
        shooter.transform.localPosition = new Vector3(0f, 1f, 0.6f);
        var hand = Go("EmptyBall", player);
        hand.transform.localPosition = new Vector3(0f, 1f, 0.6f);
        hand.AddComponent<EmptyBallController>().shooter = shooter;
        return hand;
    }

    /// <summary>
    /// A template for a pickup that spins in place: a trigger collider, a rigidbody and its sound.
    /// </summary>
    static T Pickup<T>(string name, string tag) where T : Component
    {
        var pickup = Go(name, tag: tag);
        pickup.AddComponent<Collider>();
        // The pickup's rigidbody has gravity off, and its collider keeps the default 1 × 1 × 1
        // size.
        pickup.AddComponent<Rigidbody>().useGravity = false;
        pickup.AddComponent<AudioSource>();
        var script = pickup.AddComponent<T>();
        // Hands the finished object to Engine.Template, then returns its script so callers can set
        // fields.
        Engine.Template(pickup);
        return script;
    }
}
