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
                    Component view = login.GetComponent("LoginView");
                    if (view != null)
                    {
                        // The stand-alone button calls LoginView.onStandAlone.
                        GameObject button = Field(view, "ObjStandAlone") as GameObject;
                        if (button != null)
                        {
                            UIButtonMessage message = button.AddComponent<UIButtonMessage>();
                            message.target = login;
                            message.functionName = "onStandAlone";
                        }
                    }
                    break;
                case 1:
                    Transform hall = UIRoot();
                    Create("HallBaseView", hall, "HallBaseView");
                    Create("HallGameView", hall, "HallGameView");
                    Create("HallChatView", hall, "HallChatView");
                    Create("BoardcastView", hall, "BoardcastView");
                    Create("OfflineAwardView", hall, "OfflineAwardView");
                    break;
                case 2:
                    Create("GameControl", UIRoot(), "GameControl");
                    break;
                case 3:
                    Transform offline = UIRoot();
                    Create("OffLineHallBaseView", offline, "OffLineHallBaseView");
                    Create("OffLineHallGameView", offline, "OffLineHallGameView");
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
            if (s_Game == null) s_Game = Assembly.Load("Game");
            List<Type> types = new List<Type>();
            foreach (string typeName in typeNames)
            {
                Type type = s_Game.GetType(typeName);
                if (type == null) Console.Error.WriteLine("[player] " + typeName + " is not in the build: " + name + " goes without it");
                else types.Add(type);
            }
            return GameObject.CreateWith(name, parent, types.ToArray());
        }

        static object Field(Component c, string name)
        {
            FieldInfo f = c.GetType().GetField(name);
            return f == null ? null : f.GetValue(c);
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
