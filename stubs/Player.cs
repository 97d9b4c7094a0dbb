// Stand-in for the Unity player (the start). It builds the two scenes in code, as the scene files
// would: one object per inspector field of the scripts, blank sprites for the art. Then it takes
// typed clicks from standard input: `<handler> [number]`, `type <text>`, `wait <seconds>`,
// `show [field]`. Paid grants are refused: only the store's purchase gives them.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    const int entries = 41;
    // The paid grants: the game gives them only from ProcessPurchase, after the store's receipt.
    static readonly string[] paid = { "TEST_ITEM_IN", "TEST_ITEM_IN2", "TEST_ITEM_IN3", "TEST_SHOP_3BATTLE_PERCHASE", "On_Add_Remove_Ctrl" };

    public static void Main()
    {
        RegisterScenes();
        Engine.Load("01. LoginScene");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                string output = line.Trim().Length > 0 ? Command(line.Trim()) : "";
                if (output != "")
                {
                    Console.WriteLine(output);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("명령을 실행할 수 없습니다: " + e.Message);
            }
        }
    }

    public static void RegisterScenes()
    {
        Engine.builders["01. LoginScene"] = () =>
        {
            J_LoginManager login = new GameObject("LoginManager").AddComponent<J_LoginManager>();
            Fill(login, 2);
        };
        Engine.builders["02. GameScene"] = () =>
        {
            new GameObject("Main Camera").AddComponent<RFX4_CameraShake>();
            GameObject admob = new GameObject("AdMob");
            admob.AddComponent<J_Add_RewardCtrl>();
            admob.AddComponent<J_Add_bannerCtrl>();
            J_GameManager game = new GameObject("GameManager").AddComponent<J_GameManager>();
            Fill(game, entries);
            game.item_sel = new int[21];
            game.item_option_sel = new int[21];
            game.item_option_lv = new int[21];
            game.dogam_info = Enumerable.Repeat("", entries).ToArray();
            game.dogam_boksa_check = new bool[entries];
            game.dogam_on = new bool[40];
            game.skill_sel_on = new bool[24];
            game.skill_sel_on_lv = new int[24];
        };
    }

    /// <summary>The scene's script: the game once its scene is up, else the title.</summary>
    public static MonoBehaviour Script()
    {
        GameObject game = GameObject.Find("GameManager");
        return game != null ? game.GetComponent<J_GameManager>() : GameObject.Find("LoginManager").GetComponent<J_LoginManager>();
    }

    /// <summary>Gives every engine-type field of the script a fresh object of its type.</summary>
    static void Fill(MonoBehaviour script, int size)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (type.IsArray && IsPart(type.GetElementType()))
            {
                Array array = Array.CreateInstance(type.GetElementType(), size);
                for (int i = 0; i < size; i++)
                {
                    array.SetValue(Part(type.GetElementType(), field.Name + "[" + i + "]"), i);
                }
                field.SetValue(script, array);
            }
            else if (IsPart(type))
            {
                field.SetValue(script, Part(type, field.Name));
            }
        }
    }

    static bool IsPart(Type type)
    {
        return type == typeof(Sprite) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type);
    }

    static object Part(Type type, string name)
    {
        if (type == typeof(Sprite))
        {
            // Sprites here are blank and named after their field, where Unity gives each field the
            // art set in the inspector.
            return new Sprite { name = name };
        }
        if (type == typeof(GameObject))
        {
            // Panels start hidden until the code shows them.
            GameObject obj = new GameObject(name);
            // Every GameObject field starts inactive here, whereas Unity takes each object's
            // active state from the scene file.
            obj.SetActive(false);
            if (name.StartsWith("player_weapone_effect_Obj"))
            {
                obj.AddComponent<PSMeshRendererUpdater>();
            }
            return obj;
        }
        GameObject owner = new GameObject(name);
        if (type == typeof(MakeScene))
        {
            owner.AddComponent<SkeletonAnimation>();
        }
        return typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(owner, null);
    }

    /// <summary>Runs one typed command and returns what it prints.</summary>
    public static string Command(string line)
    {
        string[] words = line.Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : null;
        MonoBehaviour script = Script();
        switch (words[0])
        {
            case "type":
                ((J_GameManager)script).name_InputField.text = rest ?? "";
                return "";
            case "wait":
                Engine.Run(float.Parse(rest, CultureInfo.InvariantCulture));
                return "";
            case "show":
                return Show(script, rest);
        }
        int number = 0;
        bool hasNumber = rest != null && int.TryParse(rest, out number);
        // Paid grants and a nonzero cash shot are refused here, while in Unity a button's handler
        // runs on every click.
        if (paid.Contains(words[0]) || (words[0] == "TEST_SHOT_CASH" && number != 0))
        {
            return "유료 상품은 스토어 결제로만 받을 수 있습니다: OnBtnPurchaseClicked 0~7";
        }
        MethodInfo method = script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
            .FirstOrDefault(m => m.Name == words[0] && m.GetParameters().Length == (hasNumber ? 1 : 0)
                && (!hasNumber || m.GetParameters()[0].ParameterType == typeof(int)));
        if (method == null)
        {
            return "알 수 없는 명령이거나 인자가 맞지 않습니다: " + line;
        }
        try
        {
            method.Invoke(script, hasNumber ? new object[] { number } : null);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
        return "";
    }

    static string Show(MonoBehaviour script, string name)
    {
        FieldInfo[] fields = script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
        if (name == null)
        {
            return string.Join("\n", fields.Where(f => f.FieldType == typeof(Text) && ((Text)f.GetValue(script)).text != "")
                .Select(f => f.Name + ": " + f.GetValue(script)));
        }
        FieldInfo field = fields.FirstOrDefault(f => f.Name == name);
        if (field == null)
        {
            return "알 수 없는 필드: " + name;
        }
        object value = field.GetValue(script);
        if (value is MakeScene scene)
        {
            value = scene.GetComponent<SkeletonAnimation>();
        }
        if (value is IEnumerable list && !(value is string))
        {
            return string.Join("\n", list.Cast<object>().Select((v, i) => name + "[" + i + "]: " + v));
        }
        return name + ": " + value;
    }
}
