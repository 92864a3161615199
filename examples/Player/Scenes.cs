// The scenes of the build list, laid out as a Unity scene would hold them, with blank art. Every
// serialized reference that a script is left without gets a placeholder named after its field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build lays out one scene in three steps: it resets the per-scene state, creates that scene's
/// objects (each script through Add), then runs Fill on every recorded script. The static fields
/// hold only the scene being built.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// A name's position here is its build index. Runner.Start loads index 0, "ScenesLoading", and
    /// SceneManager.LoadScene(int) looks names up through Host.buildList, which Runner sets to this
    /// array.
    /// </summary>
    public static readonly string[] buildList =
    {
        "ScenesLoading", "ScenesMenu", "ScenesIntro", "ScenesSpa", "ScenesMakeUp", "ScenesDressUp", "ScenesFilmStudio", "SceneThank"
    };

    // Overlays, popups and worn items that a scene holds hidden until the game shows them.
    static readonly string[] overlays =
    {
        "popupShadow", "popupLoading", "popupReWardVideo", "DialogQC", "DialogReciveKC", "effect", "btNext", "btPrev", "popupItem13"
    };
    /// <summary>
    /// Names whose placeholder starts inactive. Placeholder reads this set only when it first makes
    /// an object, so every Hide must come before Fill.
    /// </summary>
    static readonly HashSet<string> hidden = new HashSet<string>();

    static readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
    /// <summary>
    /// Keyed by name, so scripts with a GameObject field of the same name, or the same array entry
    /// such as "listBodyParts[3]", receive one shared object within a scene.
    /// </summary>
    static readonly Dictionary<string, GameObject> placeholders = new Dictionary<string, GameObject>();

    public static void Build(string name)
    {
        // Tests search the output for this line to see which scenes loaded.
        Console.WriteLine("scene " + name);
        scripts.Clear();
        placeholders.Clear();
        hidden.Clear();
        // Refilled from overlays every time, because Hide and the dress-up case add scene-specific
        // names to the same set.
        hidden.UnionWith(overlays);
        switch (name)
        {
            case "ScenesLoading":
                MainCamera();
                GameObject probar = Make("probar");
                // Fill 0 starts the bar empty. Since probar is assigned before Fill runs, it gets
                // no placeholder.
                probar.AddComponent<Image>().fillAmount = 0;
                Add<LoadingManager>(Make("LoadingManager")).probar = probar;
                break;
            case "ScenesMenu":
                // The number goes to ControllerSound.idScenes for this scene.
                Common(0);
                Menu();
                break;
            case "ScenesIntro":
                Common(2);
                Intro();
                break;
            case "ScenesSpa":
                Common(3);
                Spa();
                break;
            case "ScenesMakeUp":
                Common(4);
                MakeUp();
                // listBodyParts[2] to [9] start hidden; [0], [1] and [10] to [29] start shown.
                Hide("listBodyParts", 2, 3, 4, 5, 6, 7, 8, 9);
                break;
            case "ScenesDressUp":
                Common(5);
                // Effects hands back the DressUpManager itself, so popupFinish can be assigned in
                // the same statement.
                Effects(Add<DressUpManager>(Make("DressUpManager"))).popupFinish = PopupFinish(5);
                Hide("listBodyParts", 3, 4, 5, 6);
                // These names are single fields, so the matching character pieces start hidden
                // until worn.
                hidden.UnionWith(new[] { "characterGlass", "characterCollar", "characterLongDress", "characterBagRight", "characterBagLeft" });
                break;
            case "ScenesFilmStudio":
                Common(11);
                Add<FilmStudioManager>(Make("FilmStudioManager")).popupFinish = PopupFinish(5);
                Hide("listBodyParts", 3, 4, 5, 6, 7, 8, 13, 14);
                break;
            case "SceneThank":
                MainCamera();
                Add<ExitThank>(Make("ExitThank"));
                break;
            default:
                throw new ArgumentException("no scene " + name + " in the build list");
        }
        // Runs last, so every field set during layout is non-null and kept; placeholders go only
        // to fields that are still empty.
        foreach (MonoBehaviour script in scripts)
        {
            Fill(script);
        }
    }

    // Body parts that the character doesn't wear until the game puts them on.
    static void Hide(string list, params int[] indexes) => hidden.UnionWith(indexes.Select(i => list + "[" + i + "]"));

    // The camera, exit popup, sound and settings that every scene but loading and thanks holds.
    static void Common(int music)
    {
        GameObject popupExit = Make("popupExit");
        // The popup is scaled to zero and made inactive. ExitManager sits on it and CameraManager
        // gets the same object, so both see one popup.
        popupExit.transform.localScale = new Vector3(0, 0, 0);
        Add<ExitManager>(popupExit).popupExit = popupExit;
        popupExit.SetActive(false);
        Add<CameraManager>(MainCamera()).popupExit = popupExit;
        Add<ControllerSound>(Make("ControllerSound")).idScenes = music;
        GameObject setting = Make("Setting");
        Add<SettingController>(setting);
        // The settings object carries a real Animator beside the controller, not one reached
        // through a field.
        setting.AddComponent<Animator>();
    }

    static void Menu()
    {
        Add<MenuManager>(Make("MenuManager"));
        ManagerQC managerQC = Add<ManagerQC>(Make("ManagerQC"));
        // Set needs private instance fields with these names; with no such field, GetField returns
        // null and the call throws NullReferenceException.
        Set(managerQC, "numberQCDay", 3);
        Set(managerQC, "numberQC", 0);
        Set(managerQC, "timeWait", 5);
    }

    static void Intro()
    {
        Add<IntroManager>(Make("IntroManager"));
        // Intro targets stand at x = -3, -1, 1, 3 on y = 0. The tests tap (1, 0) to reach dress up
        // and (3, 0) to reach the film studio.
        Tagged("spa", -3, 0, typeof(Animator));
        Tagged("makeup", -1, 0, typeof(Animator));
        Tagged("dressup", 1, 0, typeof(Animator));
        Tagged("filmstudio", 3, 0, typeof(Animator));
    }

    static void Spa()
    {
        SpaManager spa = Effects(Add<SpaManager>(Make("SpaManager", 0, -5)));
        // Eighteen tools, itemInstance[0] to [17], each with a sprite, an ItemController and a
        // 0.5x0.5 trigger.
        spa.itemInstance = Enumerable.Range(0, 18)
            .Select(i => Prefab("itemInstance[" + i + "]", typeof(SpriteRenderer), typeof(ItemController))).ToArray();
        spa.hair = Tagged("hair", 0, 3, typeof(SpriteRenderer));
        // Drops lie on y = -1 at x, x+1 and x+2: water at -4 to -2, water1 at 2 to 4.
        spa.water = Drops("water", -4);
        spa.water1 = Drops("water1", 2);
        Tagged("bot0", -4, 3, target);
        Tagged("waterhair", -2, 3, target);
        Tagged("bot1", 2, 3, target);
        Tagged("mun", 4, 3, target);
        Tagged("matna", -4, 1, target);
        // Only these two targets get an idObj; the others keep ObjController's default.
        Tagged("matqua", -2, 1, target).GetComponent<ObjController>().idObj = 13;
        Tagged("mat", 0, 1, target).GetComponent<ObjController>().idObj = 15;
        Tagged("longmay", 2, 1, target).GetComponent<Animator>().enabled = false;
        // Releasing tool 17 opens the finish popup, and all seventeen steps show btnFinish.
        spa.popupFinish = PopupFinish(4);
        // The spa popup is hidden as well as scaled to zero; this happens in the spa only.
        spa.popupFinish.SetActive(false);
        // Made through the shared map before Fill, so any other script's btnFinish field gets this
        // same, already inactive object.
        spa.btnFinish = Placeholder("btnFinish");
        spa.btnFinish.SetActive(false);
    }

    // What each spa target holds beside its trigger.
    static readonly Type[] target = { typeof(SpriteRenderer), typeof(Animator), typeof(ObjController) };

    // A hidden group of three drops that one tool brings and the next clears.
    static GameObject Drops(string tag, float x)
    {
        // The group carries the tag's name but not the tag itself; only its three drops are
        // tagged.
        GameObject group = Make(tag);
        for (int i = 0; i < 3; i++)
        {
            // Transform.parent keeps world position, so each drop stays at (x + i, -1), with its
            // position now relative to the group.
            Tagged(tag, x + i, -1, target).transform.parent = group.transform;
        }
        // Deactivating the group hides its drops with it, while each drop's own activeSelf stays
        // true.
        group.SetActive(false);
        return group;
    }

    static void MakeUp()
    {
        MakeUpManager makeUp = Effects(Add<MakeUpManager>(Make("MakeUpManager", 0, -5)));
        // Brush i gets the id at index i; for example, listBtnBrush[2] gets idItem 10.
        int[] brushItems = { 4, 8, 10, 12, 14 };
        makeUp.listBtnBrush = brushItems.Select((idItem, i) =>
        {
            GameObject brush = Prefab("listBtnBrush[" + i + "]", typeof(SpriteRenderer), typeof(ItemControllerMakeUp));
            brush.GetComponent<ItemControllerMakeUp>().idItem = idItem;
            return brush;
        }).ToArray();
        // Two anchors, at (0, 0) and (0, -10).
        makeUp.listPosPopupItems = new[] { Make("listPosPopupItems[0]").transform, Make("listPosPopupItems[1]", 0, -10).transform };
        makeUp.popupFinish = PopupFinish(5);
        Tagged("makeup_linemat", -3, 2, typeof(SpriteRenderer));
        Tagged("makeup_phanmat", -1, 2, typeof(SpriteRenderer));
        Tagged("makeup_mi", 1, 2, typeof(SpriteRenderer));
        Tagged("makeup_vemat", 3, 2, typeof(SpriteRenderer));
        Tagged("makeup_mahong", -2, 0, typeof(SpriteRenderer));
        Tagged("makeup_lip", 0, 0, typeof(SpriteRenderer));
    }

    // The finish popup: scaled to 0, with its dialog hidden.
    static GameObject PopupFinish(int idLevel)
    {
        // Not made through the placeholder map, so each call makes a new popup that no filled
        // field shares.
        GameObject popup = Make("popupFinish");
        popup.transform.localScale = new Vector3(0, 0, 0);
        Add<PopupFinishManager>(popup).idLevel = idLevel;
        // The tests read this child's active state to see that the finish dialog opened.
        GameObject dialog = Make("popupFinish.child");
        dialog.transform.parent = popup.transform;
        dialog.SetActive(false);
        return popup;
    }

    static GameObject MainCamera()
    {
        GameObject camera = Make("Main Camera");
        // Tagged "MainCamera" by hand, since Make sets no tag.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        return camera;
    }

    static GameObject Make(string name, float x = 0, float y = 0)
    {
        var obj = new GameObject(name);
        // Set before any parent is assigned, so this is also the local position.
        obj.transform.position = new Vector3(x, y, 0);
        return obj;
    }

    // A target named after its tag, with a 1x1 trigger.
    static GameObject Tagged(string tag, float x, float y, params Type[] components)
    {
        GameObject obj = Make(tag, x, y);
        // Name and tag are the same, so a lookup by either finds this object.
        obj.tag = tag;
        Trigger(obj, components);
        return obj;
    }

    // A tool: an asset with a 0.5x0.5 trigger, outside the scene until instantiated.
    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = Make(name);
        // Trigger returns the collider, so tools can be shrunk from 1x1 to 0.5x0.5.
        Trigger(prefab, components).size = new Vector2(0.5f, 0.5f);
        Host.MakePrefab(prefab);
        return prefab;
    }

    // Adds the components, then a box trigger (1x1 unless resized).
    static Collider2D Trigger(GameObject obj, Type[] components)
    {
        // Components are added in the order given, with the collider always last.
        foreach (Type type in components)
        {
            obj.AddComponent(type);
        }
        return obj.AddComponent<Collider2D>();
    }

    // Every effect... field of the script gets an effect asset that removes itself.
    static T Effects<T>(T script) where T : MonoBehaviour
    {
        // Reads the public fields of the static type T, so Effects(Add<SpaManager>(...)) fills
        // SpaManager's fields; since they are set here, Fill skips them.
        foreach (FieldInfo field in typeof(T).GetFields().Where(f => f.Name.StartsWith("effect") && f.FieldType == typeof(GameObject)))
        {
            GameObject effect = Make(field.Name);
            effect.AddComponent<EffectDestroy>();
            Host.MakePrefab(effect);
            field.SetValue(script, effect);
        }
        return script;
    }

    /// <summary>
    /// Only scripts added here are recorded and filled. Components added with AddComponent directly
    /// (ItemController, ObjController, EffectDestroy) keep their unset fields.
    /// </summary>
    static T Add<T>(GameObject obj) where T : MonoBehaviour
    {
        T script = obj.AddComponent<T>();
        scripts.Add(script);
        return script;
    }

    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    // Each unset serialized reference (public, or private with [SerializeField]) gets a placeholder;
    // an array gets 30 of them.
    static void Fill(MonoBehaviour script)
    {
        // GetFields on the script's own type does not list private fields declared in a base
        // class, so those are never filled.
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Value-type fields box to non-null and are skipped here too.
            if ((!field.IsPublic && !field.IsDefined(typeof(SerializeField))) || field.GetValue(script) != null)
            {
                continue;
            }
            Type type = field.FieldType;
            // An array of references gets 30 entries named after the field, such as
            // listBodyParts[0] to [29]. Arrays of other element types and List fields stay null.
            if (type.IsArray && IsReference(type.GetElementType()))
            {
                Array list = Array.CreateInstance(type.GetElementType(), 30);
                for (int i = 0; i < list.Length; i++)
                {
                    // GameObject entries go through the shared map, so a hidden name such as
                    // "listBodyParts[3]" starts inactive.
                    list.SetValue(Placeholder(type.GetElementType(), field.Name + "[" + i + "]"), i);
                }
                field.SetValue(script, list);
            }
            else if (IsReference(type))
            {
                field.SetValue(script, Placeholder(type, field.Name));
            }
        }
    }

    /// <summary>
    /// Any Component type counts, Transform and game scripts included.
    /// </summary>
    static bool IsReference(Type type) =>
        type == typeof(GameObject) || type == typeof(Sprite) || type == typeof(AudioClip) || typeof(Component).IsAssignableFrom(type);

    // A blank asset, an object with the component asked for, or a game object with SpriteRenderer,
    // Image, Animator and one child; scripts that name the same game object share it.
    static object Placeholder(Type type, string name)
    {
        // Sprites and clips are new on every call and never shared.
        if (type == typeof(Sprite))
        {
            return new Sprite { name = name };
        }
        if (type == typeof(AudioClip))
        {
            return new AudioClip { name = name };
        }
        // Each component field gets its own fresh holder, never shared and never hidden.
        if (type != typeof(GameObject))
        {
            GameObject holder = Make(name);
            // Every GameObject already has a Transform, so the holder's own one is returned.
            return type == typeof(Transform) ? holder.transform : holder.AddComponent(type);
        }
        return Placeholder(name);
    }

    static GameObject Placeholder(string name)
    {
        // A second request for the same name returns the first object in its current state, active
        // or not.
        if (!placeholders.TryGetValue(name, out GameObject obj))
        {
            obj = Make(name);
            obj.AddComponent<SpriteRenderer>();
            obj.AddComponent<Image>();
            obj.AddComponent<Animator>();
            // The ".child" object is what the tests check for lock icons and dialogs, as in
            // "listBtnItemGlass[2].child".
            GameObject child = Make(name + ".child");
            child.AddComponent<SpriteRenderer>();
            child.AddComponent<Image>();
            child.transform.parent = obj.transform;
            // Starts inactive if its name is in hidden at creation time, such as "popupShadow", or
            // "listBodyParts[4]" in make-up.
            obj.SetActive(!hidden.Contains(name));
            placeholders[name] = obj;
        }
        return obj;
    }
}
