/*
 * Builds the whole game hierarchy in code and starts it. A GameInstance root carries UiManager,
 * GlobalObjects, sound and ads; a Canvas root carries the ContentsManager with the title and
 * in-play controllers, plus the WindowStack; inactive dialog templates are registered with
 * Resources. Every field is wired before its root is activated, and the GameInstance root is
 * activated before the Canvas. Main runs Build and then passes the console's input and output to
 * Player.RunConsole.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// The start: the Unity scene and prefabs can't be had here, so this builds in code the objects that they held,
// with the game's own classes and every inspector field that the scripts read, and hands them to the Player.
public static class MainScene
{
    /// <summary>
    /// Half of the 960x540 playground. Doors sit 30 units outside its edges, so north doors are at
    /// y = 270 + 30 = 300 and east doors at x = 480 + 30 = 510.
    /// </summary>
    private const float HalfWidth = 480f;
    private const float HalfHeight = 270f;

    /// <summary>
    /// The hierarchy is complete and active before Player.RunConsole reads any input.
    /// </summary>
    public static void Main()
    {
        Build();
        Player.RunConsole(Console.In, Console.Out);
    }

    // Built inactive, then activated with GameInstance first, as a scene load would.
    public static void Build()
    {
        Player.Reset();

        // Roots start inactive, so components added below stay dormant until the SetActive calls
        // at the end, by which time every field they read has been set.
        GameObject game = Root("GameInstance");
        GameInstance gameInstance = game.AddComponent<GameInstance>();
        // UiManager shares the GameInstance object, and GameInstance.uiManager is the path that
        // LayerNormalGameOver and UiWindow use to reach it.
        UiManager uiManager = game.AddComponent<UiManager>();
        gameInstance.uiManager = uiManager;
        gameInstance.GlobalObjects = game.AddComponent<GlobalObjects>();
        gameInstance.GlobalObjects.Sound = BuildSound(game);
        gameInstance.GlobalObjects.UnityAds = Make("UnityAds", game).AddComponent<UnityAdsController>();

        GameObject canvas = Root("Canvas");
        ContentsManager contents = canvas.AddComponent<ContentsManager>();
        // The title scene is the starting content; the title and in-play controllers are added in
        // that order.
        contents.StartContents = ContentsManager.MainContentsType.TitleScene;
        contents.ContentsControllers.Add(BuildTitle(canvas));
        ContentsControllerInPlay inPlay = BuildInPlay(canvas);
        contents.ContentsControllers.Add(inPlay);
        uiManager.Contents = contents;
        // The in-play controller is also kept on UiManager, where LayerNormalGameOver reads the
        // playerController's continue flags.
        uiManager.InPlayController = inPlay;
        // The WindowStack sits under the canvas, and Push clones each dialog template as its
        // child.
        uiManager.WindowStack = Make("WindowStack", canvas).AddComponent<WindowStack>();

        // Dialog templates are registered before activation, so WindowStack.Push can load them as
        // soon as anything opens a window.
        BuildDialogs();

        // GameInstance is activated first. Its Awake sets GameInstance.Instance and loads the
        // Account, and canvas scripts and dialogs reach both through Instance.
        game.SetActive(true);
        canvas.SetActive(true);
    }

    /// <summary>
    /// An inactive root with no parent. Everything Make attaches beneath it is inactive in the
    /// hierarchy until the root itself is activated.
    /// </summary>
    private static GameObject Root(string name)
    {
        var obj = new GameObject(name);
        obj.SetActive(false);
        return obj;
    }

    /// <summary>
    /// SetParent with worldPositionStays false keeps the transform local, so x and y are offsets in
    /// the parent's space and z is always 0.
    /// </summary>
    private static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f)
    {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent.transform, false);
        obj.transform.localPosition = new Vector3(x, y, 0f);
        return obj;
    }

    private static Image MakeImage(string name, GameObject parent, float x = 0f, float y = 0f)
    {
        return Make(name, parent, x, y).AddComponent<Image>();
    }

    private static Text MakeText(string name, GameObject parent, float x, float y, string text = "")
    {
        Text label = Make(name, parent, x, y).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each frame gets its own 64x64 texture, taken whole into a sprite with a centred pivot at
    /// SharedConstants.PPU pixels per unit.
    /// </summary>
    private static Sprite[] BlankSprites(int count)
    {
        var sprites = new Sprite[count];
        for (int i = 0; i < count; i++)
        {
            sprites[i] = Sprite.Create(new Texture2D(64, 64), new Rect(0, 0, 64, 64), new Vector2(0.5f, 0.5f), SharedConstants.PPU);
        }
        return sprites;
    }

    /// <summary>
    /// Adds the animator to obj, which may be a different object from the one holding target. It
    /// gets frames sprites at 0.1 s per frame, so 4 frames take 0.4 s.
    /// </summary>
    private static T Animator<T>(GameObject obj, Image target, int frames) where T : AnimControllerBase
    {
        T anim = obj.AddComponent<T>();
        anim.SpriteList = BlankSprites(frames);
        anim.TargetImage = target;
        anim.AnimIntervalInS = 0.1f;
        return anim;
    }

    /// <summary>
    /// Radii used in this build: player 30, lion probe 60, fire and ice streams 40, and moving
    /// traps and items 15 to 25.
    /// </summary>
    private static Collider2D AddCollider(GameObject obj, float radius)
    {
        Collider2D collider = obj.AddComponent<Collider2D>();
        collider.radius = radius;
        return collider;
    }

    /// <summary>
    /// Reflection finds every public AudioSource field of SoundHolder except ActiveBgm and gives
    /// each its own AudioSource on the Sound object. A new sound field is therefore filled without
    /// changing this method, and ActiveBgm is left as SoundHolder sets it.
    /// </summary>
    private static SoundHolder BuildSound(GameObject game)
    {
        GameObject obj = Make("Sound", game);
        SoundHolder sound = obj.AddComponent<SoundHolder>();
        sound.SoundInstanceBase = Make("SoundInstances", obj);
        foreach (FieldInfo field in typeof(SoundHolder).GetFields())
        {
            if (field.FieldType == typeof(AudioSource) && field.Name != "ActiveBgm")
            {
                field.SetValue(sound, obj.AddComponent<AudioSource>());
            }
        }
        return sound;
    }

    /// <summary>
    /// The upper and lower groups start at y 230 and y -150. UpperGroupFinalY and LowerGroupFinalY
    /// are 400 and -500, each further out on its own side.
    /// </summary>
    private static ContentsControllerTitle BuildTitle(GameObject canvas)
    {
        GameObject obj = Make("Title", canvas);
        ContentsControllerTitle title = obj.AddComponent<ContentsControllerTitle>();
        title.ContentsType = ContentsManager.MainContentsType.TitleScene;
        title.Contents = Make("TitleContents", obj);
        title.BackgroundImage = MakeImage("Background", title.Contents);

        title.UpperGroupBase = Make("UpperGroup", title.Contents, 0f, 230f);
        title.UpperGroupFinalY = 400f;
        // The top bar sits inside the upper group, with its skull, gem and best texts 300 units
        // apart.
        TopBarController topBar = Make("TopBar", title.UpperGroupBase).AddComponent<TopBarController>();
        topBar.SkullText = MakeText("Skulls", topBar.gameObject, -300f, 0f);
        topBar.GemText = MakeText("Gems", topBar.gameObject, 0f, 0f);
        topBar.BestText = MakeText("Best", topBar.gameObject, 300f, 0f);

        title.LowerGroupBase = Make("LowerGroup", title.Contents, 0f, -150f);
        title.LowerGroupFinalY = -500f;
        Image startButton = MakeImage("StartButton", title.LowerGroupBase);
        // The start button's animator sits on the button's own object and drives that same image.
        title.StartButtonAnimator = startButton.gameObject.AddComponent<StartButtonAnimator>();
        title.StartButtonAnimator.TargetImage = startButton;
        title.StartButtonAnimator.Angles = new List<float> { -5f, 0f, 5f, 0f };
        title.StartButtonTextImage = MakeImage("StartButtonText", title.LowerGroupBase);
        return title;
    }

    /// <summary>
    /// Traps are built before the player because BuildPlayer hands the same TrapsContainer to the
    /// PlayerController.
    /// </summary>
    private static ContentsControllerInPlay BuildInPlay(GameObject canvas)
    {
        GameObject obj = Make("InPlay", canvas);
        ContentsControllerInPlay inPlay = obj.AddComponent<ContentsControllerInPlay>();
        inPlay.ContentsType = ContentsManager.MainContentsType.InPlayScene;
        inPlay.Contents = Make("InPlayContents", obj);
        inPlay.DoorGroup = BuildDoors(inPlay.Contents);
        inPlay.TrapContainer = BuildTraps(inPlay.Contents);
        inPlay.playerController = BuildPlayer(inPlay.Contents, inPlay.TrapContainer);

        // The guard count-down and each HUD text get their updator on their own object, pointing
        // back at that text. Life, play time and gems run along the top at x -420, 0 and 420, y
        // 250.
        inPlay.CountDownText = MakeText("CountDown", inPlay.Contents, 0f, 60f);
        inPlay.GuardModeCountDownText = MakeText("GuardCountDown", inPlay.Contents, 0f, 200f);
        inPlay.GuardModeCountDownText.gameObject.AddComponent<GuardModeCountDownUpdator>().TimeText = inPlay.GuardModeCountDownText;
        Text life = MakeText("Life", inPlay.Contents, -420f, 250f);
        life.gameObject.AddComponent<LifeTextUpdator>().LifeText = life;
        Text playTime = MakeText("PlayTime", inPlay.Contents, 0f, 250f);
        playTime.gameObject.AddComponent<PlayTimeUpdator>().PlayTimeText = playTime;
        Text gems = MakeText("GemCount", inPlay.Contents, 420f, 250f);
        gems.gameObject.AddComponent<GemAcquisitionTextUpdator>().GemCountText = gems;

        // The debug button manager and the three status texts all sit under DebugObjectBase, the
        // one object the in-play controller holds for them.
        inPlay.DebugObjectBase = Make("DebugPanel", inPlay.Contents);
        inPlay.DebugObjectBase.AddComponent<DebugButtonManager>();
        Text doorStatus = MakeText("DoorStatus", inPlay.DebugObjectBase, -300f, 0f);
        doorStatus.gameObject.AddComponent<DebugDoorStatus>().TargetText = doorStatus;
        Text playerStatus = MakeText("PlayerStatus", inPlay.DebugObjectBase, 0f, 0f);
        playerStatus.gameObject.AddComponent<DebugPlayerStatus>().TargetText = playerStatus;
        Text spawnProb = MakeText("SpawnProb", inPlay.DebugObjectBase, 0f, -100f);
        spawnProb.gameObject.AddComponent<DebugSpawnProbStatus>().TargetText = spawnProb;
        return inPlay;
    }

    // Ten doors around the 960x540 playground in DoorPosType's order, each turned so that its local -y faces in.
    private static DoorGroup BuildDoors(GameObject contents)
    {
        // The three arrays are indexed by DoorPosType value. North doors are at y 300 with x -240,
        // 0 and 240; east doors at x 510 with y 90 and -90; south doors at y -300; west doors at x
        // -510. Angles of 0, -90, 180 and 90 turn each door's local -y inward.
        DoorGroup group = Make("DoorGroup", contents).AddComponent<DoorGroup>();
        float[] xs = { -240f, 0f, 240f, HalfWidth + 30f, HalfWidth + 30f, -240f, 0f, 240f, -HalfWidth - 30f, -HalfWidth - 30f };
        float[] ys = { HalfHeight + 30f, HalfHeight + 30f, HalfHeight + 30f, 90f, -90f, -HalfHeight - 30f, -HalfHeight - 30f, -HalfHeight - 30f, 90f, -90f };
        float[] angles = { 0f, 0f, 0f, -90f, -90f, 180f, 180f, 180f, 90f, 90f };
        for (int i = 0; i < xs.Length; i++)
        {
            DoorPosType pos = (DoorPosType)i;
            GameObject obj = Make("Door" + pos, group.gameObject, xs[i], ys[i]);
            obj.transform.localRotation = Quaternion.Euler(0f, 0f, angles[i]);
            Door door = obj.AddComponent<Door>();
            door.PosType = pos;
            door.CageBar = Make("CageBar", obj).AddComponent<CageBar>();
            door.CageBar.OpenPos = new Vector3(0f, 40f, 0f);
            door.RedLightImage = MakeImage("RedLight", obj);
            door.BlueLightImage = MakeImage("BlueLight", obj);
            door.ShadowImage = MakeImage("Shadow", obj);
            // For East1, the -90 degree turn maps FrontMarker's local (0, -60) to (-60, 0), which
            // puts it inside at (450, 90); RearMarker lands outside at (570, 90).
            door.FrontMarker = Make("FrontMarker", obj, 0f, -60f);
            door.RearMarker = Make("RearMarker", obj, 0f, 60f);
            // Doors are added in loop order, so Doors[i] is the door whose PosType is
            // (DoorPosType)i.
            group.Doors.Add(door);
        }
        return group;
    }

    /// <summary>
    /// The player carries a radius-30 collider and shares the TrapsContainer built before it.
    /// </summary>
    private static PlayerController BuildPlayer(GameObject contents, TrapsContainer traps)
    {
        GameObject obj = Make("Player", contents);
        PlayerController player = obj.AddComponent<PlayerController>();
        player.TrapContainer = traps;
        player.StatusController = obj.AddComponent<PlayerStatusController>();
        player.StatusController.GuardImage = MakeImage("Guard", obj);
        player.MoveController = obj.AddComponent<PlayerMoveController>();
        player.MoveController.PlayerController = player;
        AddCollider(obj, 30f);

        // All player animators go on the PlayerImage object and drive its single Image, with two
        // frames each.
        Image image = MakeImage("PlayerImage", obj);
        player.AnimController = obj.AddComponent<PlayerAnimController>();
        player.AnimController.PlayerController = player;
        // The cast below throws unless the entry at (int)PlayerStatus.Guard is the Guard animator,
        // so this order must be kept when entries change. The Invalid slot holds a Normal animator
        // tagged Invalid.
        player.AnimController.AnimControllers = new PlayerAnimControllerBase[]
        {
            PlayerAnimator<PlayerAnimControllerNormal>(image, PlayerStatus.Normal),
            PlayerAnimator<PlayerAnimControllerPickUpItem>(image, PlayerStatus.PickUpItem),
            PlayerAnimator<PlayerAnimControllerOnFire>(image, PlayerStatus.OnFire),
            PlayerAnimator<PlayerAnimControllerGuard>(image, PlayerStatus.Guard),
            PlayerAnimator<PlayerAnimControllerIced>(image, PlayerStatus.Iced),
            PlayerAnimator<PlayerAnimControllerLegDamaged>(image, PlayerStatus.Damaged),
            PlayerAnimator<PlayerAnimControllerMini>(image, PlayerStatus.Mini),
            PlayerAnimator<PlayerAnimControllerNormal>(image, PlayerStatus.Invalid),
            PlayerAnimator<PlayerAnimControllerDead>(image, PlayerStatus.Dead),
        };
        ((PlayerAnimControllerGuard)player.AnimController.AnimControllers[(int)PlayerStatus.Guard]).GuardImage = player.StatusController.GuardImage;
        return player;
    }

    private static PlayerAnimControllerBase PlayerAnimator<T>(Image image, PlayerStatus status) where T : PlayerAnimControllerBase
    {
        T anim = Animator<T>(image.gameObject, image, 2);
        anim.ControllerType = status;
        return anim;
    }

    private static TrapsContainer BuildTraps(GameObject contents)
    {
        GameObject obj = Make("Traps", contents);
        TrapsContainer traps = obj.AddComponent<TrapsContainer>();
        // One instance base is made for each TrapType below Invalid, in enum order, so
        // TrapInstanceBases[(int)type] is that type's base. That makes 14 bases, items and effects
        // included.
        for (TrapType type = TrapType.Arrow; type < TrapType.Invalid; type++)
        {
            traps.TrapInstanceBases.Add(Make(type + "Instances", obj));
        }
        traps.GoatDustEmitting = Make("GoatDust", obj);
        traps.HitEffectBase = Make("HitEffects", obj);
        // Every template below is a child of TrapTemplate, and the container's Template fields
        // point to them.
        traps.TrapTemplate = Make("TrapTemplate", obj);
        GameObject templates = traps.TrapTemplate;

        TrapFire fire = Make("TrapFire", templates).AddComponent<TrapFire>();
        // The out arguments write the stream's parts straight into the trap's fields. Fire
        // animates with 1 frame and ice with 4.
        BuildStream(fire.gameObject, 1, out fire.ActiveObject, out fire.RemainedObject, out fire.ActiveImages, out fire.RemainedImages);
        traps.TemplateTrapFire = fire.gameObject;
        TrapIce ice = Make("TrapIce", templates).AddComponent<TrapIce>();
        BuildStream(ice.gameObject, 4, out ice.ActiveObject, out ice.RemainedObject, out ice.ActiveImages, out ice.RemainedImages);
        // BuildStream put an AnimControllerBase on the active image's object, and GetComponent
        // finds that one here.
        ice.ActiveAnimControllers = new AnimControllerBase[] { ice.ActiveImages[0].GetComponent<AnimControllerBase>() };
        traps.TemplateTrapIce = ice.gameObject;

        // The lion's probe is a child at its centre with a larger collider, 60 against the lion's
        // 25, and a link back to its owner lion.
        TrapLion lion = Movable<TrapLion>("TrapLion", templates, 4, 25f);
        lion.pathProbe = Make("Probe", lion.gameObject, 0f, 0f).AddComponent<TrapLionProbe>();
        lion.pathProbe.OwnerLion = lion;
        AddCollider(lion.pathProbe.gameObject, 60f);
        traps.TemplateTrapLion = lion.gameObject;

        TrapGoat goat = Movable<TrapGoat>("TrapGoat", templates, 4, 25f);
        goat.runningSpeed = 10f;
        // The goat's dust point sits 30 units below its centre, in local space.
        goat.DustEmittingPos = Make("DustPos", goat.gameObject, 0f, -30f);
        traps.TemplateTrapGoat = goat.gameObject;
        // Dust has radius 0, so Movable gives it no collider.
        traps.TemplateDustParticle = Movable<TrapDust>("Dust", templates, 3, 0f).gameObject;
        TrapArrow arrow = Movable<TrapArrow>("TrapArrow", templates, 1, 15f);
        arrow.runningSpeed = 15f;
        traps.TemplateTrapArrow = arrow.gameObject;
        traps.TemplateTrapRat = Movable<TrapRat>("TrapRat", templates, 4, 20f).gameObject;
        traps.TemplateTrapRabbit = Movable<TrapRabbit>("TrapRabbit", templates, 8, 20f).gameObject;
        traps.TemplateTrapSkeleton = Movable<TrapSkeleton>("TrapSkeleton", templates, 7, 25f).gameObject;

        // The four items share one setup: one frame and a radius-20 collider.
        traps.TemplateTrapItemGem = Movable<TrapItemGem>("ItemGem", templates, 1, 20f).gameObject;
        traps.TemplateTrapItemRedApple = Movable<TrapItemRedApple>("ItemRedApple", templates, 1, 20f).gameObject;
        traps.TemplateTrapItemGreenApple = Movable<TrapItemGreenApple>("ItemGreenApple", templates, 1, 20f).gameObject;
        traps.TemplateTrapItemYellowApple = Movable<TrapItemYellowApple>("ItemYellowApple", templates, 1, 20f).gameObject;

        // Both effects get radius 0 and so no collider; the hit effect's LifeInS is 0.3 s.
        EffectHit hit = Movable<EffectHit>("EffectHit", templates, 1, 0f);
        hit.LifeInS = 0.3f;
        traps.TemplateEffectHit = hit.gameObject;
        // the number itself is the effect's face: its animation has no image
        EffectDamageCount damage = Movable<EffectDamageCount>("Damage", templates, 0, 0f);
        damage.DamageText = damage.gameObject.AddComponent<Text>();
        damage.AnimController.TargetImage = null;
        // DamageText sits on the effect's own object. DamageColor is mostly red and HealColor
        // mostly green.
        damage.DamageColor = new Color(1f, 0.2f, 0.2f);
        damage.HealColor = new Color(0.2f, 1f, 0.2f);
        traps.TemplateEffectDamageCount = damage.gameObject;
        return traps;
    }

    // A trap, item or effect that moves: its image, animation, movement and direction on one object, with a collider where it can touch.
    private static T Movable<T>(string name, GameObject parent, int frames, float radius) where T : TrapBaseMovable
    {
        GameObject obj = Make(name, parent);
        T trap = obj.AddComponent<T>();
        trap.TargetImage = obj.AddComponent<Image>();
        trap.AnimController = Animator<AnimControllerBase>(obj, trap.TargetImage, frames);
        trap.MoveController = obj.AddComponent<CharMoveController>();
        trap.DirectionController = obj.AddComponent<CharDirectionController>();
        // Image, animator, move and direction controllers all share obj. A radius of 0 or less
        // leaves the object without a collider, as for Dust and both effects.
        if (radius > 0f)
        {
            AddCollider(obj, radius);
        }
        return trap;
    }

    // Fire and ice: a stream from a door to the one across, with its active part and the part that remains.
    private static void BuildStream(GameObject obj, int frames, out GameObject active, out GameObject remained, out Image[] activeImages, out Image[] remainedImages)
    {
        // The collider sits on the stream's root, not on its active or remained part.
        AddCollider(obj, 40f);
        active = Make("Active", obj);
        activeImages = new Image[] { MakeImage("ActiveImage", active) };
        // Only the active image gets an animator; the remained image gets none here.
        Animator<AnimControllerBase>(activeImages[0].gameObject, activeImages[0], frames);
        remained = Make("Remained", obj);
        remainedImages = new Image[] { MakeImage("RemainedImage", remained) };
    }

    // The dialog prefabs, kept inactive under their PREFAB paths; the WindowStack clones them.
    private static void BuildDialogs()
    {
        // Each template is an inactive root, so nothing on it wakes. Push clones it and activates
        // only the clone.
        SimpleMessage message = Root("SimpleMessage").AddComponent<SimpleMessage>();
        message.TitleText = MakeText("MessageTitle", message.gameObject, 0f, 60f);
        message.MessageText = MakeText("Message", message.gameObject, 0f, 0f);
        Resources.Register(SimpleMessage.PREFAB_SimpleMessage, message.gameObject);

        SimpleNotiBox notiBox = Root("SimpleNotiBox").AddComponent<SimpleNotiBox>();
        notiBox.Icon = MakeImage("Icon", notiBox.gameObject, -150f, 0f);
        notiBox.TitleText = MakeText("NotiTitle", notiBox.gameObject, 0f, 30f);
        notiBox.MessageText = MakeText("NotiMessage", notiBox.gameObject, 0f, 0f);
        Resources.Register(SimpleNotiBox.PREFAB_SimpleNotiBox, notiBox.gameObject);

        // The click shield template is just its component, with no children.
        Resources.Register(SimpleClickShield.PREFAB_SimpleClickShield, Root("SimpleClickShield").AddComponent<SimpleClickShield>().gameObject);

        CloseByBackWindow exitWindow = Root("CloseByBackWindow").AddComponent<CloseByBackWindow>();
        // The exit window's only child is this fixed text.
        MakeText("ExitMessage", exitWindow.gameObject, 0f, 0f, "Press back again to exit");
        Resources.Register(CloseByBackWindow.PREFAB_Path, exitWindow.gameObject);

        LayerNormalGameOver gameOver = Root("LayerNormalGameOver").AddComponent<LayerNormalGameOver>();
        // Both panels point back to the dialog through Owner, and Create shows one of them
        // according to IsBestRecord.
        gameOver.BestPanel = Make("BestPanel", gameOver.gameObject).AddComponent<ControllerBestPanel>();
        gameOver.BestPanel.Owner = gameOver;
        gameOver.BestPanel.MyRecordText = MakeText("NewBestRecord", gameOver.BestPanel.gameObject, 0f, 0f);
        ControllerNormalPanel normal = Make("NormalPanel", gameOver.gameObject).AddComponent<ControllerNormalPanel>();
        normal.Owner = gameOver;
        // The normal panel's four texts stack downward 30 units apart, from y 60 to y -30.
        normal.MyRecordText = MakeText("MyRecord", normal.gameObject, 0f, 60f);
        normal.BestRecordText = MakeText("BestRecord", normal.gameObject, 0f, 30f);
        normal.SkullCountText = MakeText("SkullCount", normal.gameObject, 0f, 0f);
        normal.GemCountText = MakeText("GemCount", normal.gameObject, 0f, -30f);
        gameOver.NormalPanel = normal;
        // The gem button is a Text whose label includes RequiredGemToContinue. The dialog toggles
        // this object, so the GemTextUpdator child below hides along with it.
        gameOver.ContinueByGemButton = MakeText("ContinueByGem", gameOver.gameObject, -100f, -120f, "Continue: " + SharedConstants.RequiredGemToContinue + " gems").gameObject;
        Text gemCount = MakeText("Gems", gameOver.ContinueByGemButton, 0f, -30f);
        gemCount.gameObject.AddComponent<GemTextUpdator>().GemCountText = gemCount;
        gameOver.ContinueByAdsButton = MakeText("ContinueByAds", gameOver.gameObject, 100f, -120f, "Continue: watch an ad").gameObject;
        // Registered last, after every field the dialog reads has been set.
        Resources.Register(LayerNormalGameOver.PREFAB_Path, gameOver.gameObject);
    }
}
