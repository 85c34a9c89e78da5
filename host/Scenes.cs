// The scenes, built in code as Unity's scene files would hold them: the scripts each scene's code relies on, with the
// inspector wiring it indexes or instantiates. Fields left null get blank objects from the Unity stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Registers each scene builder under its scene name; n is copied on each pass, so each of
    /// FightScene-001 to FightScene-007 keeps its own number instead of the shared loop variable.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("LoadScene", LoadScene);
        Engine.RegisterScene("MainScene", MainScene);
        Engine.RegisterScene("EntranceScene", EntranceScene);
        for (int i = 1; i <= 7; i++) { int n = i; Engine.RegisterScene("FightScene-00" + n, () => FightScene(n)); }
    }

    /// <summary>
    /// The parent is set before the active flag, so an inactive object is already in place under
    /// its parent.
    /// </summary>
    static GameObject Go(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Creates a named object and returns the single component of type T added to it.
    /// </summary>
    static T Make<T>(string name, Transform parent = null, bool active = true) where T : Component => Go(name, parent, active).AddComponent<T>();

    static T Make<T>(Component owner, string name) where T : Component => Make<T>(name, owner.transform);

    /// <summary>
    /// Children are named with their index; Many&lt;Text&gt;(3, "Label") gives Label0, Label1 and
    /// Label2.
    /// </summary>
    static T[] Many<T>(int count, string name, Transform parent = null) where T : Component =>
        Enumerable.Range(0, count).Select(i => Make<T>(name + i, parent)).ToArray();

    /// <summary>
    /// Returns a List of new blank objects; callers that need an array call ToArray.
    /// </summary>
    static List<T> Blanks<T>(int count) where T : UnityEngine.Object, new() => Enumerable.Range(0, count).Select(i => new T()).ToList();

    static T Prefab<T>(string name) where T : Component => Engine.Prefab(name).AddComponent<T>();

    /// <summary>
    /// Loads the text asset at Xml/&lt;name&gt; from Resources.
    /// </summary>
    static TextAsset Xml(string name) => (TextAsset)Resources.Load("Xml/" + name);

    /// <summary>
    /// Counts the root's rows, or only the rows whose type attribute equals type when one is given;
    /// a null type counts all of them.
    /// </summary>
    static int Count(string file, string type = null) =>
        XDocument.Parse(Xml(file).text).Root.Elements().Count(e => type == null || (string)e.Attribute("type") == type);

    static void LoadScene()
    {
        var reader = Make<GameDataReader>("GameDataReader");
        reader.RoleInfoXmlText = Xml("RoleInfoXml");
        reader.ItemInfoXmlText = Xml("ItemInfoXml");
        reader.SkillInfoXmlText = Xml("SkillInfoXml");
        reader.CaeerXmlText = Xml("CareerXml");
        // Each texture array has one slot per ItemInfoXml row of that item type, and each icon
        // list below is sized to match its texture array.
        reader.hairtexture = Blanks<Texture>(Count("ItemInfoXml", "Hair")).ToArray();
        reader.tattootexture = Blanks<Texture>(Count("ItemInfoXml", "Tattoo")).ToArray();
        reader.glovetexture = Blanks<Texture>(Count("ItemInfoXml", "Glove")).ToArray();
        reader.shortstexture = Blanks<Texture>(Count("ItemInfoXml", "Shorts")).ToArray();
        reader.shoetexture = Blanks<Texture>(Count("ItemInfoXml", "Shoe")).ToArray();
        reader.bodytexture = Blanks<Texture>(3).ToArray();
        reader.country_sprite_list = Blanks<Sprite>(12);
        reader.hair_icon_list = Blanks<Sprite>(reader.hairtexture.Length);
        reader.tattoo_icon_list = Blanks<Sprite>(reader.tattootexture.Length);
        reader.glove_icon_list = Blanks<Sprite>(reader.glovetexture.Length);
        reader.short_icon_list = Blanks<Sprite>(reader.shortstexture.Length);
        reader.shoe_icon_list = Blanks<Sprite>(reader.shoetexture.Length);
        reader.skillIconList = Blanks<Sprite>(Count("SkillInfoXml"));
        Make<DOTweenAnimation>("Glitter", reader.transform).id = "LoadSceneGlitter";

        // These four prefabs are handed to the reader together in dontdestory_prefablist.
        var timer = Prefab<GameTimer>("GameTimer");
        var bgm = Prefab<BgmAudioController>("BgmAudioController");
        bgm.bgmaudiosource = bgm.gameObject.AddComponent<AudioSource>();
        bgm.clips = Blanks<AudioClip>(3).ToArray();
        var sfx = Prefab<SoundEffectAudioController>("SoundEffectAudioController");
        sfx.audiosource = sfx.gameObject.AddComponent<AudioSource>();
        sfx.clips = Blanks<AudioClip>(10).ToArray();
        var ads = Prefab<Advertisement>("Advertisement");
        reader.dontdestory_prefablist = new List<GameObject> { timer.gameObject, bgm.gameObject, sfx.gameObject, ads.gameObject };

        var quality = Make<QualitySelect>("QualitySelect");
        quality.gamedatareader = reader;
        (quality.materials, quality.rolematerials) = (Blanks<Material>(2), Blanks<Material>(2));
        Make<LoadSceneUIController>("LoadSceneUIController");
    }

    static void EntranceScene()
    {
        var entrance = Make<EntranceSceneController>("EntranceSceneController");
        entrance.director = Make<PlayableDirector>(entrance, "Timeline");
        entrance.da = Make<DOTweenAnimation>(entrance, "Logo");
    }
}
