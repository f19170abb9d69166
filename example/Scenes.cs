// The scenes, built when they load as Unity loads a scene: the objects the scripts look up, under
// the names and tags they use, with the scripts' public fields wired as a scene would.
// The UI camera sits at the origin, so a UI object's x and y are its screen point; the site lies
// at x < 0, out of the UI's rays.
using UnityEngine;

static class Scenes
{
    /// <summary>
    /// Level fills these before it calls Vehicle, which copies them into each CarController, so
    /// every pad must be built before either vehicle; until then they still hold the objects of the
    /// scene loaded before.
    /// </summary>
    static Camera ui;
    static GameObject gas, brake, gear, horn, steeringWheel;

    /// <summary>
    /// Scene indexes follow the build order Game.Open fills: 0 is MainMenu, 1 is Levels, and 2 to
    /// 11 are Level1 to Level10.
    /// </summary>
    public static void Build(int scene)
    {
        if (scene == 0) Menu();
        else if (scene == 1) LevelSelect();
        else Level(scene);
    }

    /// <summary>
    /// The object starts active and gets its Transform in its constructor; SetActive runs before
    /// the caller adds any script, so scripts added to an inactive object get no Awake from
    /// AddComponent.
    /// </summary>
    static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        GameObject o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        o.SetActive(active);
        return o;
    }

    static BoxCollider Box(GameObject o, float width, float height, float depth)
    {
        BoxCollider box = o.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, depth);
        return box;
    }

    /// <summary>
    /// Each label sits on its own new object at the origin.
    /// </summary>
    static UILabel Label(string name) { return Obj(name).AddComponent<UILabel>(); }

    /// <summary>
    /// The menu scenes tag this camera "uiCam" and the level scenes leave it "Untagged".
    /// </summary>
    static Camera UiCamera(string tag)
    {
        GameObject camera = Obj("UI Camera");
        camera.tag = tag;
        return camera.AddComponent<Camera>();
    }

    static void Music()
    {
        GameObject music = Obj("Music");
        music.AddComponent<AudioSource>();
        music.AddComponent<Forever>();
    }

    static void Menu()
    {
        UiCamera("uiCam");
        Music();
        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.loading = Obj("Loading", active: false);
        menu.audioScr = menu.gameObject.AddComponent<AudioSource>();
        menu.exitDia = Obj("ExitDialog");
        menu.exitDia.AddComponent<Animation>();
        menu.hideThemAll = new[] { Obj("Play"), Obj("Feedback"), Obj("More") };
    }

    // Ten level buttons, five a row; locked ones have their collider off and their lock sprite on.
    static void LevelSelect()
    {
        Levels levels = Obj("Levels").AddComponent<Levels>();
        levels.cam = UiCamera("uiCam");
        Music();
        levels.loading = Obj("Loading", active: false);
        levels.levels1 = Obj("Levels1");
        levels.level2 = Obj("Levels2");
        levels.back = Obj("BackButton");
        levels.audioSrc = levels.gameObject.AddComponent<AudioSource>();
        // This gives null unless a Resources/Sounds/clicksound file of any extension lies beside
        // the program.
        levels.ac = Resources.Load<AudioClip>("Sounds/clicksound");
        levels.levels = new BoxCollider[10];
        for (int i = 0; i < 10; i++)
        {
            // Five to a row, 150 apart: button i = 7 gets x = 100 + 150 * 2 = 400 and y = 300 -
            // 150 * 1 = 150. The first row lies at y 300 and the second at y 150, all at z 10 in
            // front of the UI camera.
            GameObject button = Obj("Level" + (i + 1), 100 + 150 * (i % 5), 300 - 150 * (i / 5), 10);
            levels.levels[i] = Box(button, 100, 100, 1);
            // Every button starts with its collider off here; turning some back on is left to the
            // Levels script.
            levels.levels[i].enabled = false;
            button.AddComponent<UISprite>();
        }
        Box(Obj("Back", 50, 50, 10), 60, 60, 1);
        // A second MainMenu runs in this scene; it shares the Loading object with Levels and hides
        // the three level-select groups.
        MainMenu menu = Obj("MainMenu").AddComponent<MainMenu>();
        menu.loading = levels.loading;
        menu.hideThemAll = new[] { levels.levels1, levels.level2, levels.back };
    }

    static GameObject Pad(string name, float x, float y, float size)
    {
        // At z 10 in front of the UI camera at the origin, the pad's x and y are its screen point,
        // and its square collider is size wide and tall.
        GameObject pad = Obj(name, x, y, 10);
        Box(pad, size, size, 1);
        return pad;
    }

    // A vehicle: body, box and four wheels tied to it (0 and 1 in front), with its controls off.
    static CarController Vehicle(string name, float x, float z, float heading, Vector3 size)
    {
        GameObject body = Obj(name, x, 0, z);
        body.transform.rotation = Quaternion.Euler(0, heading, 0);
        Rigidbody rigidbody = body.AddComponent<Rigidbody>();
        rigidbody.mass = 20;
        Box(body, size.x, size.y, size.z);
        body.AddComponent<Animation>();
        CarController car = body.AddComponent<CarController>();
        // Player.Runs skips disabled scripts, so the controller gets neither Start nor Update
        // until something enables it.
        car.enabled = false;
        car.wheels = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            WheelCollider wheel = Obj(name + " Wheel" + i, x, 0, z).AddComponent<WheelCollider>();
            wheel.attachedRigidbody = rigidbody;
            car.wheels[i] = wheel.transform;
        }
        car.frdisks = new[] { Obj(name + " Disk0", x, 0, z).transform, Obj(name + " Disk1", x, 0, z).transform };
        // Tyres and wheels are the same array object, not a copy.
        car.tyre = car.wheels;
        car.enginePower = 20;
        // Rotation casts its rays and finds the steering wheel's screen centre through hcamera, so
        // ui must already be set.
        car.hcamera = ui;
        car.GasPad = gas;
        car.BreakPad = brake;
        car.GearPad = gear;
        // This needs the SpriteRenderer added to gear in Level; without it GetComponent gives null
        // and this line throws.
        car.gearForward = gear.GetComponent<SpriteRenderer>().sprite;
        car.gearReverse = new Sprite { name = "gearReverse" };
        car.hornButton = horn;
        car.hornSound = new AudioClip { name = "horn" };
        Rotation rotation = body.AddComponent<Rotation>();
        rotation.enabled = false;
        rotation.steeringWheel = steeringWheel.transform;
        return car;
    }

    // Sand levels (scenes 2, 5, 8, 11), bricks levels (4, 7, 10) and final levels (3, 6, 9).
    // The excavator drives in along +z toward the sand, bricks or PFinal; the truck stands to the
    // right of the pile facing +x, its parking end straight ahead of it.
    static void Level(int scene)
    {
        // The kind comes from scene % 3: scene 6 gives 0 and a final level, scene 4 gives 1 and
        // bricks, and scene 5 gives 2 and sand.
        bool final = scene % 3 == 0, bricks = scene % 3 == 1;
        GameObject mainCamera = Obj("Main Camera", -50, 5, -10);
        mainCamera.tag = "MainCamera";
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<AudioSource>();
        SmoothFollow follow = mainCamera.AddComponent<SmoothFollow>();

        ui = UiCamera("Untagged");
        // Final levels turn the UI camera object off; the pads are still built and wired.
        ui.gameObject.SetActive(!final);
        gas = Pad("GasPad", 0, 100, 100);
        brake = Pad("BreakPad", 0, 100, 100);
        gear = Pad("GearPad", 0, 250, 60);
        gear.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "gearForward" };
        horn = Pad("HornButton", 400, 400, 60);
        // Rotation measures the pointer's angle around this point: a drag from (250, 120) to (150,
        // 220) sweeps +90 degrees, and car.steer becomes -90 / divider, clamped to maxSteer.
        steeringWheel = Pad("SteeringWheel", 150, 120, 200);

        // Heading 0 faces +z, so the 3 by 2 by 6 box is long along the drive-in; final levels
        // start it 10 further in.
        CarController excavator = Vehicle("Excavator", -50, final ? 10 : 0, 0, new Vector3(3, 2, 6));
        // Only final levels hand the excavator to the player at once; the other levels give it to
        // MaxMove below.
        excavator.enabled = final;
        excavator.GetComponent<Rotation>().enabled = final;
        excavator.animation["Digg"].length = 1;
        excavator.animation["Throw"].length = 1;
        // Heading 90 faces +x, so this box is 6 long along x; the truck stands 12 to the right of
        // the pile at the pile's z.
        CarController truck = Vehicle("ExcavatorTruck", -38, 29, 90, new Vector3(6, 2, 3));
        truck.gameObject.tag = "dumper";
        truck.rigidbody.isKinematic = true;
        // The parking end lies 14 straight ahead of the truck as a 2 by 2 by 4 trigger.
        GameObject parkingEnd = Obj("ParkingEnd", -24, 0, 29);
        Box(parkingEnd, 2, 2, 4).isTrigger = true;
        // The pile lies 30 ahead of the excavator's start along +z, and its name and tag follow
        // the level's kind; the final pile stays untagged.
        GameObject pile = Obj(final ? "PFinal" : bricks ? "Bricks" : "Sand", -50, 1, 30);
        pile.tag = final ? "Untagged" : bricks ? "bricks" : "sand";
        Box(pile, 4, 3, 2);
        // The camera starts on the excavator; ChangeCameraFollow swaps it onto the truck and back.
        follow.target = excavator.transform;
        follow.otherTarget = truck.transform;

        GameDialogs dialogs = Obj("GameDialogs").AddComponent<GameDialogs>();
        // All three dialogs start hidden.
        dialogs.dia_Pass = Obj("PassDialog", active: false);
        dialogs.dia_Fail = Obj("FailDialog", active: false);
        dialogs.dia_Pause = Obj("PauseDialog", active: false);
        dialogs.hideThemAll = new[] { Obj("HUD") };
        dialogs.isGameStartInStart = final;
        dialogs.timebar = Obj("TimeBar");
        // The time bar starts at a tenth of its full width.
        dialogs.timebar.transform.localScale = new Vector3(0.1f, 1, 1);
        dialogs.timeSpeed = 1;
        // The order of these four labels matters to GameDialogs: fail time, pass time, fail score,
        // pass score.
        dialogs.timeEnd = new[] { Label("FailTime"), Label("PassTime"), Label("FailScore"), Label("PassScore") };
        // Help shows at load only in final levels.
        dialogs.help = Obj("Help", active: final);
        dialogs.uiCamera = ui.gameObject;
        dialogs.loading = Obj("Loading", active: false);

        Timer timer = Obj("Timer").AddComponent<Timer>();
        timer.text = Label("TimeLabel");
        timer.gamePlayScript = dialogs;
        FuelScript fuel = Obj("Fuel").AddComponent<FuelScript>();
        fuel.fuelBar = Obj("FuelBar").transform;
        fuel.barLength = 1;
        fuel.gamesDialogs = dialogs;

        // SmoothLookAt points the arrow at the pile, and ChangeTarget moves it on to the truck;
        // GoFollow keeps it with the excavator.
        GameObject arrow = Obj("Arrow", -50, 4, 0);
        arrow.tag = "excavatorArrow";
        SmoothLookAt look = arrow.AddComponent<SmoothLookAt>();
        look.target = pile.transform;
        look.nextTarget = truck.transform;
        arrow.AddComponent<GoFollow>().target = excavator.transform;
        Obj("Minimap Camera", -50, 40, 0).AddComponent<CameraUpView>().target = excavator.transform;

        ExcavatorForward work = excavator.gameObject.AddComponent<ExcavatorForward>();
        work.carControllerExc = excavator;
        work.carControllerTruck = truck;
        work.rotExc = excavator.GetComponent<Rotation>();
        work.rotTruck = truck.GetComponent<Rotation>();
        // The bucket and truck loads start hidden and the bricks stack starts shown.
        work.sand = new[] { Obj("BucketLoad", active: false), Obj("TruckLoad", active: false), Obj("BricksStack") };
        work.parkingTruck = parkingEnd.transform;
        work.excFollowObject = Obj("ExcavatorFollow").transform;
        work.score = Label("Score");
        work.arrowExcavator = arrow;
        work.gameDialogs = dialogs;
        // Only scenes 10 and 11, Level9 and Level10, get an overhead camera, and it starts off.
        if (scene >= 10)
        {
            work.upCamera = Obj("Overhead Camera", -40, 30, 20, active: false);
            work.upCamera.AddComponent<UperCamera>().target = truck.transform;
        }
        DumperDetection parking = truck.gameObject.AddComponent<DumperDetection>();
        parking.parkingEnd = parkingEnd;
        parking.gameDialogs = dialogs;

        // Non-final levels put a MaxTarget 14 along the drive-in and end the drive-in at z 20, at
        // speed 0.3.
        if (!final)
        {
            GameObject maxTarget = Obj("MaxTarget", -50, 0.5f, 14);
            maxTarget.tag = "maxTarget";
            Box(maxTarget, 4, 2, 1);
            MaxMove driveIn = excavator.gameObject.AddComponent<MaxMove>();
            driveIn.target = Obj("DriveInEnd", -50, 0, 20).transform;
            driveIn.speed = 0.3f;
            driveIn.hideAll = new[] { maxTarget.transform };
            driveIn.carControllerExcavator = excavator;
            driveIn.rotExcavator = excavator.GetComponent<Rotation>();
        }
    }
}
