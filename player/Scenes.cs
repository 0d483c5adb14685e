// The host's part that Unity's scene files would play: each of the game's six scenes built from
// its scripts, with just the objects they reference or look up. Objects held by a script's field
// are named after that field; clips and images are blank placeholders named after their field.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        // These names are what Application.LoadLevel and SceneManager.LoadScene are matched
        // against, and MenuInicial is the one Player opens first.
        Host.RegisterScene("MenuInicial", MenuInicial);
        Host.RegisterScene("Mapa", Mapa);
        Host.RegisterScene("GameScene", GameScene);
        Host.RegisterScene("ChallengeScene", ChallengeScene);
        Host.RegisterScene("TimeAttackShop", TimeAttackShop);
        Host.RegisterScene("Shop", Shop);
    }

    static void MenuInicial()
    {
        Musica();
        AdMobScript admob = AdMob();
        MenuManager menu = Script<MenuManager>("MenuManager");
        // The loading screen is wired before it is hidden; Hidden gives back the GameObject, so
        // the menu's field holds the inactive object and not the script.
        menu.cameraLoading = Hidden(Wire(Script<controladorLoading>("cameraLoading")));
        Escapebuttoncredits credits = Script<Escapebuttoncredits>("cameraCredits");
        // The credits script and the menu share one hidden object.
        credits.cameraCredits = menu.cameraCredits = Hidden(credits);
        // Wire comes after the hand-set fields because it fills only fields that are still null.
        Wire(menu, admob);
        // This must follow Wire, since textoMusica is the Text that Wire has just created as a
        // child.
        menu.textoMusica.text = "Music on";
    }

    static void Mapa()
    {
        Musica();
        MapManager map = Script<MapManager>("MapManager");
        map.gameObject.AddComponent<AudioSource>();
        // The level-select dialog reuses the win dialog's layout, with its three Text children,
        // and starts hidden.
        map.cameraSelect = Hidden(Dialog<CameraWinScript>("cameraSelect"));
        map.cameraTutorial = Hidden(new GameObject("cameraTutorial"));
        Wire(map);
        // The 120 tiles are built after Wire as top-level objects, numbered 1 to 120 through
        // numCasilla, so "tap CasillaMapa numCasilla=5" picks one.
        for (int n = 1; n <= 120; n++)
        {
            GameObject tile = new GameObject("CasillaMapa");
            tile.AddComponent<Image>();
            tile.AddComponent<Animator>();
            tile.AddComponent<CasillaMapa>().numCasilla = n;
        }
        Wire(Script<PosScrollScript>("PosScrollScript"));
        Script<EcapeButtonMapScript>("EcapeButtonMapScript");
    }

    static void GameScene()
    {
        // An orthographic camera of size 5 and aspect 9:16 is the only camera in this scene.
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.orthographicSize = 5f;
        camera.aspect = 9f / 16f;
        AdMobScript admob = AdMob();
        GridScript grid = Script<GridScript>("Grid");
        grid.gameObject.AddComponent<AudioSource>();
        // One label prefab with a TextMesh serves all four cell prefabs through
        // CasillaScript.texto.
        GameObject label = Host.MakePrefab(new GameObject("texto"));
        label.AddComponent<TextMesh>();
        grid.cellVerde = Cell("CasillaVerde", label);
        grid.cellAzul = Cell("CasillaAzul", label);
        grid.cellRosa = Cell("CasillaRosa", label);
        grid.cellRojo = Cell("CasillaRojo", label);
        grid.fichasVerdes = Ficha("FichaVerde");
        grid.fichasAzules = Ficha("FichaAzul");
        grid.fichasRosa = Ficha("FichaRosa");
        grid.fichasRojas = Ficha("FichaRoja");
        grid.casillaPista = Host.MakePrefab(new GameObject("Pista"));
        grid.casillaPista.AddComponent<Animator>();
        grid.casillaPista.AddComponent<Pista>();
        // The score and the clue indicator start hidden, and the score text starts at "0".
        grid.puntos = Hidden(new GameObject("puntos"));
        grid.puntos.AddComponent<TextMesh>().text = "0";
        grid.pistaRec = Hidden(new GameObject("pistaRec"));

        GameManager manager = Script<GameManager>("GameManager");
        manager.admob = admob;
        Cabecera header = Script<Cabecera>("Cabecera");
        header.gameObject.AddComponent<Animator>();
        // The header's numFicha is a child holding a TextMesh, like the one each piece prefab
        // carries.
        header.numFicha = header.gameObject.AddChild("numFicha");
        header.numFicha.AddComponent<TextMesh>();

        // The grid holds the buttons' GameObjects; each button also gets an Animation, so what it
        // plays shows up in show output.
        grid.botonReset = Button<BotonReset>("botonReset").gameObject;
        grid.botonUndo = Button<BotonBack>("botonUndo").gameObject;
        BotonPista hint = Button<BotonPista>("botonPista");
        grid.botonPista = hint.gameObject;
        BotonExitGame exit = Button<BotonExitGame>("BotonExitGame");
        Script<BotonNextScript>("BotonNextScript");

        // The grid and the manager share one hidden win dialog.
        grid.cameraWin = manager.cameraWin = Hidden(Dialog<CameraWinScript>("cameraWin"));
        ContadorPistaScript counter = Script<ContadorPistaScript>("cameraPista");
        counter.numPistas = counter.gameObject.AddChild("numPistas");
        counter.numPistas.AddComponent<Text>();
        // The clue counter is wired by hand rather than by Wire, and its hidden object is shared
        // by the grid, the manager and the clue button.
        grid.cameraPista = manager.cameraPista = hint.cameraPista = Hidden(counter);
        exit.CameraExit = manager.cameraExit = Hidden(new GameObject("cameraExit"));
        manager.cameraLoadingVerde = Hidden(new GameObject("cameraLoadingVerde"));
        manager.cameraLoadingAzul = Hidden(new GameObject("cameraLoadingAzul"));
        manager.cameraLoadingRosa = Hidden(new GameObject("cameraLoadingRosa"));
        manager.cameraLoadingRoja = Hidden(new GameObject("cameraLoadingRoja"));
        // The array index is tipo minus 1, and cameraWin appears twice, so the win dialog gets two
        // BotonDialog children, tipo 1 and tipo 4; for example, tipo 3 lands on cameraExit.
        GameObject[] dialogs = { manager.cameraWin, manager.cameraPista, manager.cameraExit, manager.cameraWin };
        for (int tipo = 1; tipo <= 4; tipo++)
        {
            GameObject button = dialogs[tipo - 1].AddChild("BotonDialog");
            button.AddComponent<Image>();
            button.AddComponent<BotonDialog>().tipo = tipo;
        }
        Script<EscapeButtonScriptGameScene>("EscapeButtonScriptGameScene").cameraExit = manager.cameraExit;
        // The grid is wired last so that every field set above is kept, and only its remaining
        // empty fields get fresh children.
        Wire(grid);
    }

    static void ChallengeScene()
    {
        Musica();
        AdMobScript admob = AdMob();
        Wire(Script<SpecialManager>("SpecialManager"), admob);
        for (int k = 1; k <= 40; k++)
        {
            GameObject tile = new GameObject("Ch" + k);
            tile.AddComponent<Animator>();
            tile.AddComponent<Image>();
            new GameObject("I" + k).AddComponent<RectTransform>();
            new GameObject("T" + k).AddComponent<RectTransform>();
        }
        ChallengesManager challenges = Script<ChallengesManager>("ChallengesManager");
        challenges.admob = admob;
        // The twelve challenge labels are children of the manager, numbered 1 to 12 through
        // numChallenge.
        for (int n = 1; n <= 12; n++)
        {
            GameObject label = challenges.gameObject.AddChild("BotonChallenges");
            label.AddComponent<Text>();
            label.AddComponent<BotonChallenges>().numChallenge = n;
        }
        Script<EcapeButtonMapScript>("EcapeButtonMapScript");
    }

    static void TimeAttackShop()
    {
        Musica();
        AdMobScript admob = AdMob();
        TimeAttackManager manager = Script<TimeAttackManager>("TimeAttackManager");
        Wire(manager, admob);
        // This runs after Wire, so every public field that now holds a GameObject, including the
        // children Wire made, gets an Animator; fields that are still null are skipped by the
        // pattern.
        foreach (FieldInfo field in typeof(TimeAttackManager).GetFields())
            if (field.GetValue(manager) is GameObject button) button.AddComponent<Animator>();
    }

    static void Shop()
    {
        ShopManagerScript shop = Script<ShopManagerScript>("ShopManagerScript");
        Wire(shop);
        // The shop is wired before hiding, since Wire is what fills cameraError and cameraHave on
        // the fresh script.
        Hidden(shop.cameraError);
        Hidden(shop.cameraHave);
        Script<EcapeButtonMapScript>("EcapeButtonMapScript");
    }

    static void Musica()
    {
        GameObject musica = new GameObject("Musica");
        musica.AddComponent<AudioSource>();
        musica.AddComponent<MusicScript>();
    }

    static AdMobScript AdMob() => Script<AdMobScript>("AdMob");

    /// <summary>
    /// Each script gets a fresh top-level GameObject named as given, and that name is what show
    /// lists.
    /// </summary>
    static T Script<T>(string name) where T : MonoBehaviour, new() => new GameObject(name).AddComponent<T>();

    static T Button<T>(string name) where T : MonoBehaviour, new()
    {
        T button = Script<T>(name);
        button.gameObject.AddComponent<Animation>();
        return button;
    }

    /// <summary>The result dialog: CameraWinScript and its six children.</summary>
    static T Dialog<T>(string name) where T : CameraWinScript, new()
    {
        // Wiring first creates numPantalla, movs1 and time1 as children, so the Text components
        // can be added to them.
        T dialog = Wire(Script<T>(name));
        dialog.numPantalla.AddComponent<Text>();
        dialog.movs1.AddComponent<Text>();
        dialog.time1.AddComponent<Text>();
        return dialog;
    }

    static GameObject Cell(string name, GameObject label)
    {
        GameObject cell = Host.MakePrefab(new GameObject(name));
        cell.AddComponent<Animator>();
        cell.AddComponent<CasillaScript>().texto = label;
        return cell;
    }

    static GameObject Ficha(string name)
    {
        GameObject ficha = new GameObject(name);
        ficha.AddComponent<Animator>();
        FichaScript script = ficha.AddComponent<FichaScript>();
        script.numFicha = ficha.AddChild("numFicha");
        script.numFicha.AddComponent<TextMesh>();
        // The piece is made a prefab only after its numFicha child exists.
        return Host.MakePrefab(ficha);
    }

    static GameObject Hidden(Component component) => Hidden(component.gameObject);

    /// <summary>
    /// Deactivation never calls Host.Activate, so hiding while a scene is built has no side
    /// effects.
    /// </summary>
    static GameObject Hidden(GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Gives every empty public field of the script an object of its own, named after the field:
    /// children of the script's object, placeholder clips, and the scene's AdMob.
    /// </summary>
    static T Wire<T>(T script, AdMobScript admob = null) where T : MonoBehaviour
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            // A field that already holds a value is kept. A value-type field never gives null
            // here, so it is skipped as well.
            if (field.GetValue(script) != null) continue;
            Type type = field.FieldType;
            object value = null;
            // For any other field type, value stays null and the field stays empty; an AdMobScript
            // field also stays null when no admob is passed.
            if (type == typeof(GameObject)) value = script.gameObject.AddChild(field.Name);
            else if (type == typeof(Text)) value = script.gameObject.AddChild(field.Name).AddComponent<Text>();
            else if (type == typeof(RectTransform)) value = script.gameObject.AddChild(field.Name).AddComponent<RectTransform>();
            else if (type == typeof(AudioClip)) value = new AudioClip(field.Name);
            else if (type == typeof(AdMobScript)) value = admob;
            field.SetValue(script, value);
        }
        return script;
    }
}
