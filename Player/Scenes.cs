// What the scene files of the Unity build would hold: the root objects of each SceneIndex scene,
// named and nested as the game's code finds them. The game's scripts are created by class name
// from the Game assembly, so a class not yet in the build is left out with a note on stderr.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Player
{
    public static class Scenes
    {
        static Assembly s_Game;

        // Builds scene `index` (Application.sceneBuilder). Awake runs once the whole scene exists,
        // in the order the objects are made here: AppConfig and AppController before LoginView.
        public static void Build(int index, Settings settings)
        {
            switch (index)
            {
                case 0:
                    GameObject app = Create("AppInitialize", null, "AppConfig", "AppController");
                    Component config = app.GetComponent("AppConfig");
                    if (config != null) settings.ApplyTo(config);

                    GameObject res = Create("OutResourse", null, "OutResourse");
                    Component outRes = res.GetComponent("OutResourse");
                    if (outRes != null)
                    {
                        SetAsset(outRes, "ResLevelConfig", "LevelConfig");
                        SetAsset(outRes, "ResStandAloneConfig", "StandAloneConfig");
                    }

                    Create("ExtendCallback", null, "ExtendCallback");
                    Create("SoundEffect", null, "SoundEffect");

                    GameObject login = Create("LoginView", UIRoot(), "LoginView");
                    // The stand-alone button calls LoginView.onStandAlone.
                    Button(Field(login, "LoginView", "ObjStandAlone") as GameObject, login, "onStandAlone");
                    break;
                case 1:
                    Transform hall = UIRoot();
                    GameObject hallBase = Create("HallBaseView", hall, "HallBaseView");
                    AddTo(Field(hallBase, "HallBaseView", "ObjLight1"), "UIRotation");
                    Tiles(Create("HallGameView", hall, "HallGameView"), "HallGameView", "playOnlineGame", "onClickMatch", "onClickSingle");
                    // The chat line template (with the collider its copies resize) and the line
                    // menu are hidden until used.
                    GameObject chat = Create("HallChatView", hall, "HallChatView");
                    GameObject chatItem = ObjectOf(Field(chat, "HallChatView", "ChatItem"));
                    if (chatItem != null)
                    {
                        chatItem.AddComponent<BoxCollider>();
                        chatItem.SetActive(false);
                    }
                    GameObject chatMenu = ObjectOf(Field(chat, "HallChatView", "ChatMenu"));
                    if (chatMenu != null) chatMenu.SetActive(false);
                    Create("BoardcastView", hall, "BoardcastView");
                    GameObject award = Create("OfflineAwardView", hall, "OfflineAwardView");
                    AddTo(Field(award, "OfflineAwardView", "ImgSprite"), "TweenScale");
                    break;
                case 2:
                    UIRoot();
                    // The table and the room's controls (UIControl scales itself to the screen)
                    // hang under a plain root: the cue works in world units, one a table unit.
                    Create("GameControl", Create("GameRoot", null).transform, "GameControl");
                    break;
                case 3:
                    Transform offline = UIRoot();
                    Create("OffLineHallBaseView", offline, "OffLineHallBaseView");
                    Tiles(Create("OffLineHallGameView", offline, "OffLineHallGameView"), "OffLineHallGameView", null, null, "onClickSingle");
                    break;
                default:
                    Console.Error.WriteLine("[player] no scene " + index);
                    break;
            }
        }

        // The NGUI root every scene has: /UILayer (UIRoot, the UIManager's UIContainer) with its
        // UI camera /UILayer/Camera, the main camera.
        static Transform UIRoot()
        {
            GameObject root = GameObject.CreateWith("UILayer", null, typeof(UIRoot));
            GameObject camera = GameObject.CreateWith("Camera", root.transform, typeof(Camera), typeof(UICamera));
            camera.tag = "MainCamera";
            camera.GetComponent<Camera>().orthographic = true;
            return root.transform;
        }

        static GameObject Create(string name, Transform parent, params string[] typeNames)
        {
            List<Type> types = new List<Type>();
            foreach (string typeName in typeNames)
            {
                Type type = FindType(typeName);
                if (type == null) Console.Error.WriteLine("[player] " + typeName + " is not in the build: " + name + " goes without it");
                else types.Add(type);
            }
            return GameObject.CreateWith(name, parent, types.ToArray());
        }

        static Type FindType(string name)
        {
            if (s_Game == null) s_Game = Assembly.Load("Game");
            return s_Game.GetType(name) ?? typeof(UIRoot).Assembly.GetType(name);
        }

        // The value of a script's field (null when the script is not in the build).
        static object Field(GameObject go, string script, string name)
        {
            Component c = go.GetComponent(script);
            FieldInfo f = c == null ? null : c.GetType().GetField(name);
            return f == null ? null : f.GetValue(c);
        }

        // A script the view finds on the object of one of its fields.
        static void AddTo(object field, string typeName)
        {
            GameObject go = ObjectOf(field);
            Type type = FindType(typeName);
            if (go != null && type != null) go.AddComponent(type);
        }

        // The object of a GameObject or component field.
        static GameObject ObjectOf(object field)
        {
            Component c = field as Component;
            return c != null ? c.gameObject : field as GameObject;
        }

        // A button: a click on it sends function to target.
        static void Button(GameObject go, GameObject target, string function)
        {
            if (go == null) return;
            UIButtonMessage message = go.AddComponent<UIButtonMessage>();
            message.target = target;
            message.functionName = function;
        }

        // The three mode tiles of a hall (ObjItems): online, match and single play, each a button
        // calling the view's method for it (none where the view has none); the tutorial's guide
        // finds the online one by its name.
        static void Tiles(GameObject view, string script, params string[] functions)
        {
            Component c = view.GetComponent(script);
            if (c == null) return;
            string[] names = { "aBtnOnline", "Match", "Single" };
            GameObject[] items = new GameObject[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                items[i] = new GameObject(names[i]);
                items[i].transform.parent = view.transform;
                if (functions[i] != null) Button(items[i], view, functions[i]);
            }
            c.GetType().GetField("ObjItems").SetValue(c, items);
        }

        static void SetAsset(Component c, string field, string resource)
        {
            TextAsset asset = Resources.Load(resource) as TextAsset;
            if (asset == null) Console.Error.WriteLine("[player] no Resources/" + resource + ": " + c.GetType().Name + "." + field + " stays empty");
            FieldInfo f = c.GetType().GetField(field);
            if (f != null && asset != null) f.SetValue(c, asset);
        }
    }
}
