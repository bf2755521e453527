// The console player's scene table: builds the objects of each scene, wires the game's
// components as the scenes would, and sets their starting states.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build runs once for each scene load, with the scene's name. Every scene starts with a Main
/// Camera and a MusicBox, then adds its own objects, and Wire fills the empty public fields of
/// those objects.
/// </summary>
public static class Scenes
{
    public static readonly string[] Names = { "Menu", "Bonus", "Mini1", "Mini2", "Mini3", "Mini4", "Mini5", "Mini6" };

    public static void Build(string scene)
    {
        var camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var musicBox = new GameObject("MusicBox");
        // The MusicBox carries a named clip and a Destroyal in every scene, and Wire hands this
        // same object to each musicBox field.
        musicBox.AddComponent<AudioSource>().clip = new AudioClip { name = "MusicBox.music" };
        musicBox.AddComponent<Destroyal>();

        switch (scene)
        {
            case "Menu":
                var menuObject = new GameObject("Menu");
                var menu = menuObject.AddComponent<mainMenu>();
                var social = menuObject.AddComponent<FBSocial>();
                var mission = menuObject.AddComponent<Mission>();
                var shop = new GameObject("shopMenu").AddComponent<Shop>();
                Wire(menu, musicBox);
                Wire(social, musicBox);
                Wire(mission, musicBox);
                Wire(shop, musicBox);
                // Wire has filled the canvas array with canvases that start off, so only the first
                // one is switched on here.
                menu.canvas[0].enabled = true;
                mission.Missions.enabled = true;
                // The loop starts at 1, so entry 0 of appea and appea1 stays active and the rest
                // are hidden. appea1 must be at least as long as appea.
                for (int a = 1; a < mission.appea.Length; a++)
                {
                    mission.appea[a].SetActive(false);
                    mission.appea1[a].SetActive(false);
                }
                // These buttons start locked, and Show prints each one as locked or unlocked.
                foreach (Button locked in new[] { menu.miniButton, menu.secretButton, menu.mini2Button, menu.mini3Button,
                    menu.mini4Button, menu.mini5Button, menu.mini6Button, menu.secret0Button })
                    locked.interactable = false;
                break;
            case "Bonus":
                var bonusObject = new GameObject("Bonus");
                bonusObject.AddComponent<AudioSource>();
                var bonus = bonusObject.AddComponent<Bonus>();
                Wire(bonus, musicBox);
                bonus.playCanvas.enabled = true;
                break;
            case "Mini1":
            case "Mini2":
            case "Mini3":
            case "Mini4":
            case "Mini5":
                var gameObject = new GameObject(scene);
                gameObject.AddComponent<AudioSource>();
                // Type.GetType with a bare name finds a global-namespace class in this assembly,
                // so the scene name must equal the game's class name.
                var game = (MonoBehaviour)gameObject.AddComponent(Type.GetType(scene));
                Wire(game, musicBox);
                // A canvas is turned on only for scenes whose class has a public mainCanvas field
                // holding a Canvas; for other scenes the null-conditional leaves things alone.
                if (game.GetType().GetField("mainCanvas")?.GetValue(game) is Canvas main)
                    main.enabled = true;
                if (game is Mini5 mini5)
                {
                    mini5.g = 10;
                    mini5.h = 9;
                    mini5.i = 9;
                    mini5.j = 3;
                }
                break;
            case "Mini6":
                BuildMini6(camera, musicBox);
                break;
            default:
                throw new ArgumentException("no scene " + scene + "; the scenes are " + string.Join(", ", Names));
        }
    }

    /// <summary>Mini6 sits on the camera. Its labels n0-n2 sit under one panel, its slots s0-s2 apart
    /// from them, every one more than twice DragNDrop.offset from the others.</summary>
    static void BuildMini6(GameObject camera, GameObject musicBox)
    {
        var mini6 = camera.AddComponent<Mini6>();
        var panel = new GameObject("panel");
        var labels = new GameObject[3];
        var slots = new GameObject[3];
        string[] places = { "1st", "2nd", "3rd" };
        mini6.n = new Text[3];
        mini6.s = new Text[3];
        for (int a = 0; a < 3; a++)
        {
            labels[a] = new GameObject("n" + a);
            labels[a].transform.parent = panel.transform;
            // Labels sit at x 200, 500 and 800 on y 100, and slots sit at the same x values on y
            // 500, so any two of them are at least 300 apart.
            labels[a].transform.position = new Vector3(200 + 300 * a, 100, 0);
            mini6.n[a] = labels[a].AddComponent<Text>();
            slots[a] = new GameObject("s" + a);
            slots[a].transform.position = new Vector3(200 + 300 * a, 500, 0);
            mini6.s[a] = slots[a].AddComponent<Text>();
            mini6.s[a].text = places[a];
        }
        for (int a = 0; a < 3; a++)
        {
            var drag = labels[a].AddComponent<DragNDrop>();
            drag.a0 = slots[0];
            drag.a1 = slots[1];
            drag.a2 = slots[2];
            // a3 and a4 are the other two labels: label n1 gets n2 and n0.
            drag.a3 = labels[(a + 1) % 3];
            drag.a4 = labels[(a + 2) % 3];
        }
        // Wire runs after n and s are filled, so it leaves those arrays as they are. It creates
        // only the remaining fields, among them restartButton, which is hidden next.
        Wire(mini6, musicBox);
        mini6.restartButton.SetActive(false);
    }

    /// <summary>The music box goes into the musicBox / MusicBox field; every other public field of
    /// an engine object type left empty gets a new object of its own (an array, 12 of them), named
    /// after the field.</summary>
    static void Wire(MonoBehaviour component, GameObject musicBox)
    {
        string owner = component.GetType().Name;
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // The name matches musicBox in any letter case, and the shared MusicBox replaces
            // whatever the field held.
            if (type == typeof(GameObject) && field.Name.Equals("musicBox", StringComparison.OrdinalIgnoreCase))
                field.SetValue(component, musicBox);
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type) && field.GetValue(component) == null)
                field.SetValue(component, Make(type, owner + "." + field.Name));
            else if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
            {
                // An existing array keeps its length and only its null slots are filled. A missing
                // array becomes 12 new objects; the array is stored back in case it was just
                // created.
                var array = (Array)field.GetValue(component) ?? Array.CreateInstance(type.GetElementType(), 12);
                for (int a = 0; a < array.Length; a++)
                    if (array.GetValue(a) == null)
                        array.SetValue(Make(type.GetElementType(), owner + "." + field.Name + "[" + a + "]"), a);
                field.SetValue(component, array);
            }
        }
    }

    /// <summary>A GameObject is a button with a child Text; a component sits on an object of its
    /// own (a Canvas, off, with a CanvasScaler); an asset is just named.</summary>
    static UnityEngine.Object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
        {
            // A GameObject field becomes a Button with a child Text, so Show can print the text of
            // the first Text it finds under the object.
            var button = new GameObject(name);
            button.AddComponent<Button>();
            var label = new GameObject(name + " label");
            label.transform.parent = button.transform;
            label.AddComponent<Text>();
            return button;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            var holder = new GameObject(name);
            var component = holder.AddComponent(type);
            // New canvases start off, leaving it to the scene setup or to game code to turn one
            // on.
            if (component is Canvas canvas)
            {
                canvas.enabled = false;
                holder.AddComponent<CanvasScaler>();
            }
            return component;
        }
        // Assets such as AudioClip need a public parameterless constructor; Activator throws
        // otherwise.
        var asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
