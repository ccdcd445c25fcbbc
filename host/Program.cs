// The host, in the editor's place: builds the scenes with the real src/ components, runs the
// frames and plays from typed commands.
using System;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program {

    /// <summary>
    /// These four are shared by Run, Drive, Tell and Screen and are only set by BuildGame. After a
    /// scene change they still refer to the old objects. Destroyed objects compare equal to null,
    /// so in the garage drive is refused and the arrow and camera lines drop out of the screen.
    /// </summary>
    static GameObject zone, arrow;
    static Collider truck;
    static RCC_Camera cam;

    public static void Main()
    {
        // Each command's screen is printed until input ends or the line is quit.
        Console.WriteLine(Start());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            Console.WriteLine(Run(line));
    }

    public static string Start()
    {
        // The builders must be registered before LoadScene, because loading looks the scene name
        // up in this dictionary. The one frame that follows runs every Start and a first Update
        // before the first screen is printed.
        Engine.scenes["garage"] = BuildGarage;
        Engine.scenes["game"] = BuildGame;
        SceneManager.LoadScene("garage");
        Engine.Frame();
        return Screen();
    }

    // click NAME, drive NAME (road only leaves the zone), wait SECONDS: each shows the screen.
    public static string Run(string line)
    {
        // The limit of 2 keeps a name that holds spaces whole. A bare command gets the empty name.
        var words = line.Trim().Split(' ', 2);
        string name = words.Length > 1 ? words[1] : "";
        // A click needs a shown object that has a Button; drive and wait need one with a Collider.
        // The cast gives both branches of the conditional the common type Component.
        var target = Engine.objects.FirstOrDefault(g => g.name == name && Shown(g)
            && (words[0] == "click" ? (Component)g.GetComponent<Button>() : g.GetComponent<Collider>()) != null);
        // This defaults to one frame. While targetFrameRate is still -1, seconds is -1 and
        // Math.Round(-1 * -1) gives 1; at 60 it gives round(1/60 * 60) = 1. A wait of 0.2 while
        // the rate is still -1 rounds to -0.2 and runs no frames.
        float seconds = 1f / Application.targetFrameRate;
        // Only one branch acts. An unknown command, a missing target, driving before the truck
        // exists, or a wait whose seconds do not parse all return "no ..." without running any
        // frame.
        if (words[0] == "click" && target != null)
            target.GetComponent<Button>().onClick.Invoke();
        else if (words[0] == "drive" && (target != null || name == "road") && truck != null)
            Drive(target);
        else if (words[0] != "wait" || !float.TryParse(name, out seconds))
            return "no " + line;
        // Every frame first tells the current zone that the truck is still inside, then advances
        // the engine. For example, wait 3.1 at 60 frames a second gives 186 stays.
        for (int i = 0; i < Math.Round(seconds * Application.targetFrameRate); i++)
        {
            Tell("OnTriggerStay");
            Engine.Frame();
        }
        return Screen();
    }

    /// <summary>
    /// The old zone always hears the exit first. The name road gives a null target, so the truck
    /// only leaves its zone and stays where it is.
    /// </summary>
    static void Drive(GameObject target)
    {
        Tell("OnTriggerExit");
        // The target becomes the new zone here. For road it is cleared, so later stays go nowhere.
        if ((zone = target) == null)
            return;
        truck.transform.position = target.transform.position;
        // The arrow is kept three units above the truck, the same height it is built at.
        arrow.transform.position = target.transform.position + new Vector3(0, 3, 0);
        Tell("OnTriggerEnter");
    }

    static void Tell(string message)
    {
        // Zones under an inactive parent, or inactive themselves, get no message. The truck's
        // collider goes along as the message's argument.
        if (zone != null && zone.activeInHierarchy)
            zone.SendMessage(message, truck);
    }

    /// <summary>
    /// An object without a Canvas passes the middle test, because null is not equal to false. Every
    /// ancestor must pass too, so a button on a disabled pause canvas counts as hidden.
    /// </summary>
    static bool Shown(GameObject g) => g.activeSelf && g.GetComponent<Canvas>()?.enabled != false
        && (g.transform.parent == null || Shown(g.transform.parent.gameObject));

    /// <summary>
    /// One line is written per shown canvas, in creation order. The arrow's heading and the
    /// camera's distance/height follow; TrimEnd drops the last newline.
    /// </summary>
    static string Screen()
    {
        var screen = new StringBuilder();
        foreach (var canvas in Engine.objects.Where(g => g.GetComponent<Canvas>() != null && Shown(g)))
        {
            screen.Append(canvas.name + ":");
            List(canvas.transform, screen);
            screen.AppendLine();
        }
        if (arrow != null && arrow.activeSelf)
            screen.AppendLine($"arrow {arrow.transform.rotation.eulerAngles.y:0}");
        if (cam != null)
            screen.AppendLine($"camera {cam.distance}/{cam.height}");
        return screen.ToString().TrimEnd();
    }

    /// <summary>
    /// This walks depth first over active children only, since the caller has already checked the
    /// parent. Buttons print as [name] with their x scale when it is not 1. Texts print as
    /// name="text" with alpha when it is below 1. Children of either kind are still listed.
    /// </summary>
    static void List(Transform parent, StringBuilder screen)
    {
        foreach (var t in parent.children.Where(t => t.gameObject.activeSelf))
        {
            var text = t.GetComponent<Text>();
            if (t.GetComponent<Button>() != null)
                screen.Append($" [{t.gameObject.name}]" + (t.localScale.x != 1 ? $" x{t.localScale.x:0.00}" : ""));
            else if (text != null)
                screen.Append($" {t.gameObject.name}=\"{text.text}\"" + (text.color.a < 1 ? $" a={text.color.a:0.00}" : ""));
            List(t, screen);
        }
    }

    /// <summary>
    /// With a parent, the at argument is ignored and the object starts at the parent's position.
    /// SetActive comes last, so an inactive object is switched off before any component is added.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, Vector3 at = default)
    {
        var g = new GameObject(name);
        g.transform.parent = parent?.transform;
        g.transform.position = parent?.transform.position ?? at;
        g.SetActive(active);
        return g;
    }

    /// <summary>
    /// This makes a new object that carries just this one component and returns the component.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() => Obj(name, parent, active).AddComponent<T>();

    static GameObject Btn(string name, GameObject parent, Action click, bool active = true)
    {
        var g = Obj(name, parent, active);
        g.AddComponent<Button>().onClick.AddListener(click);
        return g;
    }

    static GameObject Ui(string name) => Add<Canvas>(name).gameObject;

    /// <summary>
    /// This runs inside scene loading, so no Awake or OnEnable fires until the whole garage exists.
    /// </summary>
    static void BuildGarage()
    {
        var ui = Ui("garage");
        var garage = Add<Garage>("Garage", ui);
        garage.moneyTxt = Add<Text>("money", Obj("moneyPanel", ui));
        string[] stats = { "speed", "power", "control" };
        garage.charTxt = stats.Select(s => Add<Text>(s + "Stat", ui)).ToArray();
        garage.charImg = stats.Select(s => Add<Image>(s + "Bar", ui)).ToArray();
        // The index comes from Select, so each lambda keeps its own i. The speed, power and
        // control buttons each upgrade their own stat.
        garage.btns = stats.Select((s, i) => Btn(s, ui, () => garage.AddChar(i))).ToArray();
        for (int i = 0; i < 3; i++)
        {
            // The order 0, 1, 2 is given to the stat buttons in the same order as the stats array.
            garage.btns[i].AddComponent<BtnShake>();
            garage.btns[i].AddComponent<BtnShowTween>().order = i;
        }
        garage.panelReward = Obj("reward", ui, false);
        Btn("watch", garage.panelReward, garage.AddCharReward);
        var menu = Add<MenuController>("MenuController", ui);
        menu.txtLoad = Add<Text>("loading", ui, false);
        Btn("play", ui, () => menu.StartGame("game"));
    }

    /// <summary>
    /// Game objects are built in a fixed order that the screen keeps. The main canvas is listed
    /// first, then pause, win and lose.
    /// </summary>
    static void BuildGame()
    {
        truck = Add<Collider>("truck");
        truck.gameObject.tag = "Player";
        truck.gameObject.AddComponent<Rigidbody>();
        // Any zone from an earlier game belongs to a destroyed scene, so the truck starts outside
        // every zone.
        zone = null;
        cam = Add<RCC_Camera>("RCC_Camera");
        (cam.distance, cam.height) = (10, 6);
        GameObject main = Ui("main"), pause = Ui("pause"), win = Ui("win"), lose = Ui("lose");
        var gm = Add<GameManager>("GameManager");
        var cargo = gm.cargo = Add<CargoController>("CargoController");
        var arrows = gm.arrow = Add<ArrowIndicator>("ArrowIndicator");
        gm.timeMng = Add<TimeManager>("TimeManager");
        gm.moneyScr = Add<Money>("Money");
        gm.save = Add<SaveCargo>("SaveCargo");
        var ui = Add<UIController>("UIController");
        Add<Messager>("Messager").txtMsg = Add<Text>("message", main, false);
        (ui.main, ui.pause, gm.winC, gm.loseC) = (main.GetComponent<Canvas>(), pause.GetComponent<Canvas>(), win.GetComponent<Canvas>(), lose.GetComponent<Canvas>());
        // Only the main canvas starts shown. Pause, win and lose are present but disabled, so they
        // are hidden from click and from Screen.
        ui.pause.enabled = gm.winC.enabled = gm.loseC.enabled = false;
        gm.player = cargo.player = truck.transform;
        cargo.camConf = cam;
        gm.moneyScr.moneyTxt = Add<Text>("money", Obj("moneyPanel", main));
        gm.timeMng.timeTxt = Add<Text>("time", main, false);
        gm.infoPanel = Obj("info", main, false);
        (gm.numCity, gm.money, gm.descrTxt) = (Add<Text>("city", gm.infoPanel), Add<Text>("reward", gm.infoPanel), Add<Text>("cargo", gm.infoPanel));
        Btn("close", gm.infoPanel, gm.OffInfoPanel);
        cargo.btnUnhook = Btn("unhook", main, gm.UnhookCargo, false);
        Btn("pause", main, ui.Pause);
        Btn("ad", main, gm.RewardMoney);
        Btn("resume", pause, ui.Resume);
        Btn("garage", pause, ui.ExitGame);
        Btn("reset", pause, gm.save.DeletePrefs);
        gm.winMoney = Add<Text>("money", win);
        Btn("garage", win, ui.ExitGame);
        Add<Text>("lost", lose).text = "Time is up!";
        Btn("garage", lose, ui.ExitGame);
        // The arrow starts inactive, three units above the origin, and Screen only reports it once
        // it is active.
        arrow = Obj("arrow", null, false, new Vector3(0, 3, 0));
        arrows.arrow = arrow.transform;
        // The three cities stand 500 units north, east and west. Each holds one inactive drop
        // collider with PointUnhook; pointsUnhook below depends on that drop being the city's
        // first child.
        arrows.cities = new[] { new Vector3(0, 0, 500), new Vector3(500, 0, 0), new Vector3(-500, 0, 0) }.Select((at, i) =>
        {
            var city = Obj("city" + (i + 1), null, true, at);
            Add<Collider>("drop" + (i + 1), city, false).gameObject.AddComponent<PointUnhook>();
            return city;
        }).ToArray();
        cargo.pointsUnhook = arrows.cities.Select(c => c.transform.children[0].gameObject).ToArray();
        // Each tuple fills numCity, money, time and cargoName in that order. The trailers are
        // placed at x = -20, 0 and 20, all at z = 20.
        gm.save.trailers = new[] { (2, 100, 90f, "Bricks"), (3, 150, 120f, "Timber"), (1, 200, 60f, "Furniture") }.Select((load, i) =>
        {
            var g = Obj("trailer" + (i + 1), null, true, new Vector3(20 * i - 20, 0, 20));
            var trailer = g.AddComponent<RCC_TruckTrailer>();
            (trailer.numCity, trailer.money, trailer.time, trailer.cargoName) = load;
            var point = Add<Collider>("cargo" + (i + 1), g).gameObject.AddComponent<PointCargo>();
            (point.trailer, point.joint) = (trailer, g.AddComponent<ConfigurableJoint>());
            return g;
        }).ToArray();
        // The first child of each trailer is its cargo collider, so this lines up with the
        // trailers' order.
        cargo.pointsCagro = gm.save.trailers.Select(t => t.transform.children[0].gameObject).ToArray();
    }
}
